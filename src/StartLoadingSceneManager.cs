/*
 * Drives the first loading screen. Start reads the saved player data, waits, copies schema files,
 * then makes sure an account exists, asking the server for one when no key is saved. Progress goes
 * into a slider. When Callback_LoadingBarValueChange sees a full bar, a touch opens the lobby;
 * after a failed account request, a touch reloads this scene to retry.
 */
using UnityEngine;
using System.Collections;

public class StartLoadingSceneManager : MonoBehaviour
{
	//로딩진행 물
	public UILabel cp_labelOfLoading;
	public UILabel cp_labelOfStateDescript;
	public UISlider cp_sliderOfLoadProgress;
	public HttpsManager cp_httpsManager;
	public LoadingLobbyScene cp_loadingLobbyScene;
	/// <summary>
	/// Worth a full bar on its own, so a saved or newly created account alone takes the slider from
	/// the 0 set in Start to 1.
	/// </summary>
	private const float ADD_LOADINGBAR_AMOUNT_FOR_CREATE_ACCOUNT = 1f;

	private PlayerInfoData playerInfo;
	
	
	public bool isLoading = true;
	private bool isFailed = false;

	void OnEnable ()
	{
		// EasyTouch's event is static, so the handler is removed in OnDestroy to stop a destroyed
		// screen from receiving touches.
		EasyTouch.On_TouchStart += On_TouchStart_NextScene;
	}

	void OnDestroy ()
	{
		EasyTouch.On_TouchStart -= On_TouchStart_NextScene;
	}

	private IEnumerator Start ()
	{

		playerInfo = FileDataManager.GetPlayerUserInfoData ();
		cp_sliderOfLoadProgress.sliderValue = 0f;
		cp_labelOfStateDescript.text = "Getting Account..."; 
		yield return new WaitForSeconds (1.5f);
		yield return StartCoroutine (SchemaFileManager.CopyFileAsyncFromResourcepathToPersistent (null));
		CheckExistAccountAndCreateAccount ();
	}

	public void CheckExistAccountAndCreateAccount ()
	{
		
		//keystring이 있는 지 없는지 확인한다. 
		//없다면 케이스를 만들어라
		
		if (playerInfo.usr_key == string.Empty) {
			BBDebug.Log ("계정생성을 요청함");
			cp_httpsManager.CreateAccount (
				(string key,string token,bool isSuccess)=>{
					
					if(isSuccess){
						BBDebug.Log("계정받기를 성공했다");
						
						playerInfo.usr_key = key;
						playerInfo.usr_token = token;
						
						FileDataManager.SetPlayerUserInfoData(playerInfo);
						cp_sliderOfLoadProgress.sliderValue += ADD_LOADINGBAR_AMOUNT_FOR_CREATE_ACCOUNT;
					}else{
						BBDebug.Log("계정받기를 실패했다");
						// On failure the bar never fills, so isLoading stays true and a touch
						// takes the isFailed branch.
						isFailed = true;
						cp_labelOfLoading.text = "TOUCH SCREEN...";
						cp_labelOfStateDescript.text = TextLocalManager.GetText("ServerWorkFail");
					}
				}
			);
		} else { 
			BBDebug.Log ("계정이 이미있음 ");
			cp_sliderOfLoadProgress.sliderValue += ADD_LOADINGBAR_AMOUNT_FOR_CREATE_ACCOUNT;
		}
	
	}





	public void Callback_LoadingBarValueChange (float _value)
	{
		if (_value >= 1f) {
			isLoading = false;
			cp_labelOfLoading.text = "TOUCH SCREEN...";
			cp_labelOfStateDescript.text = "Finish loading";
		}
	}

	#region EasyTouch 컨트롤
	public void On_TouchStart_NextScene (Gesture gesture)
	{
		// A finished load takes priority over a failure; a touch while still loading and not
		// failed does nothing.
		if (isLoading == false) {
			cp_loadingLobbyScene.StartLoadScene ();
		} else if (isFailed == true) {
			Application.LoadLevel ("StartLoadingScene");
		}
	}
	#endregion
}
