/*
 * Runs the popup that links the player's social account. The connect button starts a login. The
 * login manager's success or fail events drive the rest, and they are subscribed only while the
 * popup is active. On success the player's ID is fetched and the server is asked whether a backup
 * exists. The player then goes either to the backup popup or through an account link that saves
 * the ID and name and adds two batteries.
 */
using UnityEngine;

public class FacebookPopupForGameScene : MonoBehaviour 
{
	public GameObject popupWindowObj;
	public GameObject connectButtonOBJ;
	public GameObject loadingLoginOBJ;

	/// <summary>
	/// Public, but Start replaces it with the component on the object tagged HttpsManager.
	/// </summary>
	public HttpsManager cp_httpsManager;

	BBActionManager cp_ActionManager;
	PopupManageForGameScene cp_popupManager;
	MyFaceBookManager cp_facebookManager;
	SoundManager cp_soundManager;

	// 로그인작업이 진행중이냐?
	bool isLoginWorking = false;

	/// <summary>
	/// Fires with pause false when the app comes back to the foreground, for example after the
	/// login screen. Only a login still marked as working arms the timeout.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if(pause == false)
		{
			BBDebug.Log("페이스북 로그인작업중 포그라운드로옴");
			if(isLoginWorking == true)
			{
				BBDebug.Log("5초안에 페이스북의 로그인성공여부가 반환이안될경우 페이스북로그인실패로간주");
				// 5초안에 페이스북의 로그인성공여부가 반환이안될경우 페이스북로그인실패로간주
				Invoke("_Invoke_NoResponseIn5Sec", 5.0f);
			}
		}
	}
	
	/// <summary>
	/// Called by name through Invoke, so renaming it means changing the string here and in both
	/// CancelInvoke calls.
	/// </summary>
	void _Invoke_NoResponseIn5Sec()
	{
		Event_LoginFail();
	}

	/// <summary>
	/// Awake fills cp_facebookManager before OnEnable runs. Because Hide deactivates the object,
	/// OnDisable then drops both handlers, so a login result that arrives while the popup is hidden
	/// is not handled here.
	/// </summary>
	void OnEnable()
	{
		cp_facebookManager.LoginSuccess += Event_LoginSuccess;
		cp_facebookManager.LoginFail += Event_LoginFail;
	}
	
	void OnDisable()
	{
		cp_facebookManager.LoginSuccess -= Event_LoginSuccess;
		cp_facebookManager.LoginFail -= Event_LoginFail;
	}

	void Awake()
	{
		cp_ActionManager = BBActionManager.shared();
		cp_popupManager = GameObject.FindWithTag("PopupManageForGameScene").GetComponent<PopupManageForGameScene>();
		cp_facebookManager = GameObject.FindWithTag("MyFaceBookManager").GetComponent<MyFaceBookManager>();
		cp_soundManager = (SoundManager)GameObject.FindWithTag("SoundManager").GetComponent("SoundManager");
	}

	void Start () 
	{
		cp_httpsManager = GameObject.FindGameObjectWithTag("HttpsManager").GetComponent<HttpsManager>();
		connectButtonOBJ.SetActive( true );
	}

	void Update () 
	{
		
	}

	public void Show()
	{
		gameObject.SetActive(true);
		cp_soundManager.effectPopupOpen();
		// Reset to half scale on every opening, so each opening replays the same grow animation
		// with an EaseOutBack overshoot.
		popupWindowObj.transform.localScale = new Vector3(0.5f,0.5f, 1f);
		BBActionForTime action = cp_ActionManager.BBAction_ScaleTo(popupWindowObj, 0.4f, 0f, new Vector3(1f,1f, 1f), Holoville.HOTween.EaseType.EaseOutBack);
		action.RunAction();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}


	public void PushedConnect()
	{
		// Set before Login so that returning to the foreground during the login arms the
		// five-second timeout.
		isLoginWorking = true;
		cp_soundManager.effectButtonClick();
		BBUtilManager.StartLoadingBlocking( TextLocalManager.GetText("DoingLoginFacebook") );
		cp_facebookManager.Login();
		BBDebug.Log(" 페이스북에 로그인 시도하기");
		loadingLoginOBJ.SetActive(true);
		connectButtonOBJ.SetActive(false);
	}
	

	public void PushedCloseButton()
	{
		cp_soundManager.effectButtonClick();
		Hide();
	}


	public void Event_LoginSuccess()
	{
		// Stops a pending timeout so it cannot also report a failure after this success.
		CancelInvoke("_Invoke_NoResponseIn5Sec");

		isLoginWorking = false;

		BBDebug.Log("FacebookPopup> Facebook Login Success!");

		// Ends the block opened in PushedConnect; a new one starts only once the ID is known.
		BBUtilManager.EndLoadingBlocking();
		
		cp_facebookManager.GetMyIDAndNameFromFacebookServer( delegate(string myID, string myName) 
	   	{
			// An empty ID means the fetch failed. The buttons are restored so the player can try
			// again.
			if(myID == string.Empty)
			{
				BBDebug.Log("페이스북서버로부터 자신의 아이디를 얻어오기실패함");
				loadingLoginOBJ.SetActive(false);
				connectButtonOBJ.SetActive(true);

				// 디버깅
				BBUtilManager.ShowDebugMessage("페이스북서버로부터 자신의 아이디를 얻어오기실패함");
				BBUtilManager.ShowToastMessage(TextLocalManager.GetText("ServerWorkFail"));
				return;	   		
			}

			BBDebug.Log("복원가능한 사용자인지 서버에 물어보는 과정!");

			BBUtilManager.StartLoadingBlocking(TextLocalManager.GetText("WaitingServerResponse"));
			
			cp_httpsManager.BackupAvailableCheck( myID , delegate(bool _backupAvailable, bool _isSuccess) 
			{
				// 통신성공하였다면!
				if( _isSuccess == true )
				{
					// A stored backup sends the player to the backup popup with the ID and name
					// instead of linking the account.
					if( _backupAvailable == true )
					{
						BBDebug.Log("복원가능한 사용자");
						cp_popupManager.ShowBackupPopup(myID, myName);
					}
					else
					{
						BBDebug.Log("복원불가능한 사용자, 자신의 페북계정을 코니서버와 연결해준다");
						cp_httpsManager.FacebookConnect
						(
							myID, myName, 
							delegate(int remainBatteryCount, bool isSuccess)
							{
								if(isSuccess == true)
								{
									BBDebug.Log("페이스북계정을 Cony서버로 연결 성공");
									
									BBDebug.Log("페이스북과 최초연동하였고 자신의 아이디와 닉네임을얻었다");
									loadingLoginOBJ.SetActive(false);
									connectButtonOBJ.SetActive(false);
			
									// The ID and name are written into the saved player data
									// before the two-battery reward is added.
									PlayerInfoData playerInfo = FileDataManager.GetPlayerUserInfoData();
									playerInfo.facebookAccount = myID;
									playerInfo.nickName = myName;
									FileDataManager.SetPlayerUserInfoData(playerInfo);
									
									// 페이스북연결보상
									FileDataManager.AddBatteryCount(2);
									
									BBUtilManager.ShowToastMessage( TextLocalManager.GetText("GetBatteryx2FbConnect") );
								}
								else
								{
									BBDebug.Log("코니서버와 페이스북 계정을 연결하기가 실패");
									
									// 디버깅
									BBUtilManager.ShowDebugMessage("코니서버와 페이스북 계정을 연결하기가 실패");
									
									loadingLoginOBJ.SetActive(false);
									connectButtonOBJ.SetActive(true);
									
									BBUtilManager.ShowToastMessage(TextLocalManager.GetText("ServerWorkFail"));
								}
							}
						);
					}
					
					// Reached on any successful check, right after the link request is sent,
					// without waiting for its answer.
					Hide();
				}
				else
				{
					BBDebug.Log("복원가능한 사용자인지 묻는작업이 실패");
					
					loadingLoginOBJ.SetActive(false);
					connectButtonOBJ.SetActive(true);

					// 디버깅
					BBUtilManager.ShowToastMessage(TextLocalManager.GetText("ServerWorkFail"));
					BBUtilManager.ShowDebugMessage("복원가능한 사용자인지 묻는작업이 실패");
				}
				// Runs for both outcomes of the check and closes the block opened before it.
				BBUtilManager.EndLoadingBlocking();
			});
	   	});
	}


	public void Event_LoginFail()
	{
		// Needed when the login manager reports the failure; when the timeout itself called this,
		// nothing is left to cancel.
		CancelInvoke("_Invoke_NoResponseIn5Sec");

		isLoginWorking = false;

		BBDebug.Log("FacebookPopup> Facebook Login Fail!");
		
		loadingLoginOBJ.SetActive(false);
		connectButtonOBJ.SetActive(true);

		BBUtilManager.ShowToastMessage( TextLocalManager.GetText("ServerWorkFail") );

		BBUtilManager.EndLoadingBlocking();
	}

}
