/*
 * Wrapper for Facebook login. Login waits one frame and then calls FacebookService.Login; on
 * success it stores the id and name and raises LoginSuccess, and on error it raises LoginFail.
 * GetMyIDAndNameFromFacebookServer hands back the stored values, or empty strings while the
 * service reports that nobody is logged in.
 */
using System;
using System.Collections;
using UnityEngine;

// 페이스북 로그인을 맡는다. 결과는 LoginSuccess, LoginFail 이벤트로 알려준다
public class MyFaceBookManager : MonoBehaviour
{
	public event Action LoginSuccess;
	public event Action LoginFail;

	string myID = string.Empty;
	string myName = string.Empty;

	public void Login()
	{
		StartCoroutine(_Coroutine_Login());
	}

	// 로그인 결과는 다음 프레임에 돌려준다
	IEnumerator _Coroutine_Login()
	{
		yield return null;
		FacebookService.Login((string _id, string _name) => {
			BBDebug.Log("페이스북 로그인 성공 : " + _id);
			myID = _id;
			myName = _name;
			if (LoginSuccess != null) {
				LoginSuccess();
			}
		}, (string _error) => {
			BBDebug.Log("페이스북 로그인 실패 : " + _error);
			if (LoginFail != null) {
				LoginFail();
			}
		});
	}

	public void GetMyIDAndNameFromFacebookServer(Action<string, string> _callback)
	{
		if (FacebookService.IsLoggedIn == false) {
			_callback(string.Empty, string.Empty);
			return;
		}
		// The stored values stay empty until a login succeeds on this instance.
		_callback(myID, myName);
	}
}
