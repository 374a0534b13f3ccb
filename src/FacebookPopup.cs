/*
 * Drives the lobby popup that links a Facebook account. The connect button starts a login behind a
 * blocking loader, and the manager's success or fail event finishes it. On success the popup
 * fetches the player's id and name, writes them into the saved player record, grants two
 * batteries, hides the lobby's connect button and closes. isLoginWorking marks a login in flight,
 * so that returning from the background can arm a five-second fallback that counts as a failure.
 */
using System;
using UnityEngine;

public class FacebookPopup : MonoBehaviour
{
	//Instance Variable

	//Unity Resouorce Area
	public GameObject prefab_toastMessage;

	//Connect Modular
	public GameObject popupWindowObj;
	public MyFaceBookManager cp_facebookManager;
	public GameObject connectButtonOBJ;
	public GameObject loadingLoginOBJ;

	public HttpsManager cp_httpsManager;
	public PopupLayer cp_popupLayer;
	/// <summary>
	/// Taken from the shared BBActionManager in Awake and used only by Show for the opening tween.
	/// </summary>
	private BBActionManager cp_ActionManager;

	//Instance Delegate Area
	public event Action<PopupLayer.KindOfPopupWindow> WhenPopupWindowClose;

	//Instance Property Area
	private bool isLoginWorking;

	//Event Method
	private void OnApplicationPause(bool pause)
	{
		// Only the resume edge matters; pausing schedules nothing.
		if (pause == true)
		{
			return;
		}
		else
		{
			BBDebug.Log("페이스북 로그인작업중 포그라운드로옴");
			if (this.isLoginWorking == true)
			{
				//페이스북로그인작업을 하면서 게임이 백그라운드로 갔다가 다시 오게될경우
				//FB.Init()시에 resultcallbackmethod가 호출되지않음.
				//포그라운드로 다시올경우 5초기다려봤는데도 반환안될경우 FB로그인실패간주
				//핸드폰의 인터넷이 끊어졌을때도 마찬가지임
				BBDebug.Log("5초안에 페이스북의 로그인성공여부가 반환이안될경우 페이스북로그인실패로간주");
				// Both login handlers cancel this call by name, so the string must keep matching
				// the method name; each resume during a login arms another call, and CancelInvoke
				// clears them all.
				Invoke("_Invoke_NoResponseIn5Sec", 5);//5.0f
			}
		}
	}

	private void _Invoke_NoResponseIn5Sec()
	{
		this.Event_LoginFail();
	}

	private void OnEnable()
	{
		// Subscribing here and removing in OnDisable keeps one pair of handlers per activation, so
		// results that arrive after Hide deactivates the object are not handled.
		this.cp_facebookManager.LoginSuccess += this.Event_LoginSuccess;
		this.cp_facebookManager.LoginFail += this.Event_LoginFail;
	}

	private void OnDisable()
	{
		this.cp_facebookManager.LoginSuccess -= this.Event_LoginSuccess;
		this.cp_facebookManager.LoginFail -= this.Event_LoginFail;
	}

	//Instance Function Area
	//Instance LifeCycle
	private void Awake()
	{
		this.cp_ActionManager = BBActionManager.shared();
	}
	
	// Use this for initialization
	private void Start()
	{
		// Looked up by tag at Start, replacing any value set in the Inspector; this throws if no
		// object carries the HttpsManager tag.
		this.cp_httpsManager = GameObject.FindGameObjectWithTag("HttpsManager").GetComponent<HttpsManager>();

		// 페이스북 로그인 버튼을 보여준다.
		this.connectButtonOBJ.SetActive(true);
	}
	
	//Update is called once per frame
	private void Update()
	{
	}

	//popup window showing
	public void Show()
	{
		//Prevent Event Miss
		this.gameObject.SetActive(true);
		
		this.cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen();
		// Starting at half scale lets the 0.4f tween to full size play with EaseOutBounce each
		// time the popup opens.
		this.popupWindowObj.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		BBActionForTime scaleTo = this.cp_ActionManager.BBAction_ScaleTo(this.popupWindowObj, 0.4f, 0.0f, new Vector3(1f, 1f, 1), Holoville.HOTween.EaseType.EaseOutBounce);
		scaleTo.RunAction();
	}

	//popup window hiding
	public void Hide()
	{
		// Listeners are told before deactivation, which also detaches the login handlers through
		// OnDisable.
		if (this.WhenPopupWindowClose != null)
		{
			this.WhenPopupWindowClose(PopupLayer.KindOfPopupWindow.FacebookPopup);
		}
		
		this.gameObject.SetActive(false);
	}

	//Event LoginButton
	public void PushedConnect()
	{
		// Set before Login so that a background trip during the login dialog is caught in
		// OnApplicationPause.
		this.isLoginWorking = true;
		this.cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		// Either login handler ends this loader.
		BBUtilManager.StartLoadingBlocking(TextLocalManager.GetText("DoingLoginFacebook"));

		BBDebug.Log(" 페이스북에 로그인 시도하기");
		this.cp_facebookManager.Login();
		this.loadingLoginOBJ.SetActive(true);
		// The button stays hidden until a failure path shows it again.
		this.connectButtonOBJ.SetActive(false);
	}

	//Event Close Button
	public void PushedCloseButton()
	{
		this.cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		this.Hide();
	}

	//when Login Success Event
	public void Event_LoginSuccess()
	{
		// Stops any fallback timer armed on resume and clears the flag, so a timed-out failure
		// cannot later override this success.
		this.CancelInvoke("_Invoke_NoResponseIn5Sec");
		this.isLoginWorking = false;

		BBDebug.Log("FacebookPopup> Facebook Login Success!");
		// The loader ends before the id request, so that request runs without blocking.
		BBUtilManager.EndLoadingBlocking();

		this.cp_facebookManager.GetMyIDAndNameFromFacebookServer(delegate(string myID, string myName)
		{
			// An empty id counts as a failure: the connect button comes back for another try and
			// the saved record is left as it was.
			if (myID == string.Empty)
			{
				BBDebug.Log("페이스북서버로부터 자신의 아이디를 얻어오기실패함");
				this.loadingLoginOBJ.SetActive(false);
				this.connectButtonOBJ.SetActive(true);
				BBUtilManager.ShowDebugMessage("페이스북서버로부터 자신의 아이디를 얻어오기실패함");
				BBUtilManager.ShowToastMessage(TextLocalManager.GetText("ServerWorkFail"));
			}
			else
			{
				//서버archieve로부터 받은이후에 로컬데이터를 archieve형식으로 바꾸고 로컬데이터를 업데이트해준다.
				var playerInfo_Local = FileDataManager.GetPlayerUserInfoData();
				// Read-modify-write of the saved record: only facebookAccount and nickName change,
				// and every other field keeps the value just loaded.
				playerInfo_Local.facebookAccount = myID;
				playerInfo_Local.nickName = myName;
				FileDataManager.SetPlayerUserInfoData(playerInfo_Local);

				//성공후 처리해줄사항이 있다면 적는다.
				this.cp_popupLayer.cp_lobbySceneManager.cp_topInterfaceLayer.ProfileImageLoadingForFacebook();
				// Grants the two-battery connect reward that the toast below announces.
				this.cp_popupLayer.cp_lobbySceneManager.cp_topInterfaceLayer.AddBattery(2);

				if (this.cp_popupLayer != null)
				{
					this.cp_popupLayer.cp_lobbySceneManager.cp_topInterfaceLayer.buttonOfFacebookOBJ.SetActive(false);
				}
				BBUtilManager.ShowToastMessage(TextLocalManager.GetText("GetBatteryx2FbConnect"));

				//성공후 팝업끄기

				this.Hide();
			}
		});
	}

	//when Login fail Event
	public void Event_LoginFail()
	{
		// Reached from the manager's fail event or from the five-second fallback; both routes
		// restore the connect button and end the loader.
		this.CancelInvoke("_Invoke_NoResponseIn5Sec");
		this.isLoginWorking = false;

		BBDebug.Log("FacebookPopup> Facebook Login Fail!");
		this.loadingLoginOBJ.SetActive(false);
		this.connectButtonOBJ.SetActive(true);
		BBUtilManager.ShowToastMessage(TextLocalManager.GetText("ServerWorkFail"));
		BBUtilManager.EndLoadingBlocking();
	}
}
