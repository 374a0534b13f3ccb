/*
 * Runs the title screen's startup work as a chain. Start plays music and calls StartLoadWork,
 * which animates the loading notice and resets the bar; the file-copy callback then leads to the
 * account step, the user-info step and CompletedLoadingWork, each adding its weight to the
 * progress bar. CompletedLoadingWork calls PushedStart itself, so a successful load moves on to
 * the lobby without a press. A failed file copy shows a popup whose retry reloads the scene.
 */
using UnityEngine;

public class TitleSceneManager : MonoBehaviour {
	/// <summary>
	/// The weights are percentages that sum to 100, and each step adds weight/100, so the bar reads
	/// 0.2, then 0.7, then 1.0.
	/// </summary>
	private	const int	LOADING_PROGRESS_WEIGHT_FILECOPY		= 20;
	private	const int	LOADING_PROGRESS_WEIGHT_ACCOUNT_CHECK	= 50;
	private	const int	LOADING_PROGRESS_WEIGHT_GET_USERINFO	= 30;
	
	public	HttpsManager			cp_httpsManager;
	public 	UISlider				cp_workingProgressBar;
	/// <summary>
	/// Blocks PushedStart until loading ends, and is raised again once a transition starts, so
	/// repeated presses cannot start a second one.
	/// </summary>
	public 	bool					isLoading						= true;
	public	GameObject				workFailPopupOBJ;
	public	GameObject				continueOBJ;
	public	GameObject				loadingOBJ;
	
	public	GameObject				backgroundImageOBJ;
	public 	GameObject				backgroundImageOBJ_iPhone5;

	private	BBActionManager			cp_actionManager;
	
	public GameObject					firstUserRewardPanelOBJ;

	public bool isFirstUser = false;
	public SoundManager	cp_soundManager;
	
	// Use this for initialization
	void Awake () {
		cp_actionManager		= BBActionManager.shared();
		
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 100;
	
        if(MyShared.shared().is_iPhone5)
        {   
            backgroundImageOBJ.SetActive(false);
            backgroundImageOBJ_iPhone5.SetActive(true);
        }
	
		cp_soundManager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
	}
	
	void Start ()
	{
		cp_soundManager.backMusicMainPlay();
		
		StartLoadWork();
	}
	
	// Update is called once per frame
	void Update () {
    }
	
	public void StartLoadWork ()
	{
		// continue 버튼이 보이지 않게 꺼주도록 한다
		loadingOBJ.SetActive(true);
		continueOBJ.SetActive(false);
		
		cp_actionManager.StopAction(loadingOBJ);
		BBActionForTime _firstFade = cp_actionManager.BBAction_FadeTo(loadingOBJ,0.3f,0.0f,0.0f,BBActionManager.BBActionGraphicType.NGUI);
		BBActionForTime _secondFade = cp_actionManager.BBAction_FadeTo(loadingOBJ,0.3f,0.0f,1.0f,BBActionManager.BBActionGraphicType.NGUI);
		
		BBActionSequence _seqLoadingNotice = cp_actionManager.BBAction_Sequence(new BBActionForTime[2] {_firstFade, _secondFade});
		
		_seqLoadingNotice.SetLoopCount(-1);
		_seqLoadingNotice.RunAction();
		
		// 로딩바를 초기화 시켜준다..
		cp_workingProgressBar.sliderValue = 0f;
		
		// 서버 미점검상태이기 때문에 -> 파일카피->어카운트 체크또는 생성->유저정보 다운로드 순으로 진행한다
		WorkForFileCopy();
	}
	
	public void WorkForFileCopy ()
	{
		StartCoroutine(SchemaFileManager.CopyFileAsyncFromResourcepathToPersistent(
				delegate(bool _isSuccess){
					// On failure the chain stops here, with the popup showing and the bar left at
					// 0; PushedRetryLoadFromPopup is the way out.
					if ( _isSuccess == false )
					{
						workFailPopupOBJ.SetActive(true);
						return;
					}
					
					cp_workingProgressBar.sliderValue += LOADING_PROGRESS_WEIGHT_FILECOPY/100f;
					
					BBDebug.Log("파일작업을 완료함");
					
					WorkForAccountCheckOrNotCreate();
				}
			)
		);
	}
	
	public void WorkForAccountCheckOrNotCreate ()
	{
		PlayerInfoData _userinfo = FileDataManager.GetPlayerUserInfoData();
		
		// Only an exact empty string counts as no account; a null usr_key takes the
		// existing-account branch.
		if ( _userinfo.usr_key != string.Empty )
		{
			isFirstUser = false;
			// 이미 계정이 있는경우이다. ~ 유저 정보만 가져오면 된다
			BBDebug.Log("계정이 이미 있는경우");
			cp_workingProgressBar.sliderValue += LOADING_PROGRESS_WEIGHT_ACCOUNT_CHECK / 100f;
			
			WorkGetUserInfoFromServer();
		}
		else
		{
			isFirstUser = true;
			// 계정이 없는 경우이다 ~ 계정을 생성해준다
			BBDebug.Log("계정이 없는경우~ 계정생성을 서버로 요청한다");
			
			// A new account gets fresh GUID strings for its key and token and starts with 5 oil.
			// The record is saved before WorkGetUserInfoFromServer reads it again.
			_userinfo.usr_key			= System.Guid.NewGuid().ToString();
			_userinfo.usr_token			= System.Guid.NewGuid().ToString();
			
			FileDataManager.SetPlayerUserInfoData(_userinfo);
			
			// 시작 오일 개수를 다섯개로 줄임
			BBDebug.Log("새계정을 받고서 오일을 5개채워준다");
			FileDataManager.SetOilCount(5);
			
			cp_workingProgressBar.sliderValue += LOADING_PROGRESS_WEIGHT_ACCOUNT_CHECK / 100f;
				
			WorkGetUserInfoFromServer();
		}
	}
	
	public void WorkGetUserInfoFromServer ()
	{
		// isFirstUser, set by the account step, decides whether the starting gold and battery and
		// the mission progress of group 1, mission 0 are written.
		if ( isFirstUser == true )
		{
			BBDebug.Log("처음게임을하는유저이기때문에 배터리와 골드를  세팅시켜준다");
			// 최초 배터리 골드를 핸들링 해준다
			FileDataManager.SetGoldCount(DF.FIRSTUSER_GIVE_GOLD);
			FileDataManager.SetBatteryCount(DF.FIRSTUSER_GIVE_BATTERY);
			
			PlayerInfoData _userinfo = FileDataManager.GetPlayerUserInfoData();
			
			_userinfo.progressMissionGroupNumber = 1;
			_userinfo.progressMissionNumber = 0;
			
			FileDataManager.SetPlayerUserInfoData(_userinfo);
		}

		cp_workingProgressBar.sliderValue += LOADING_PROGRESS_WEIGHT_GET_USERINFO / 100f;
		CompletedLoadingWork ();
	}
	
	public void CompletedLoadingWork ()
	{
		// Clearing isLoading here is what lets the following PushedStart call go through.
		isLoading = false;

		loadingOBJ.SetActive(false);
		continueOBJ.SetActive(true);

		BBActionForTime _firstFade = cp_actionManager.BBAction_FadeTo(continueOBJ,0.3f,0.0f,0.0f,BBActionManager.BBActionGraphicType.NGUI);
		BBActionForTime _secondFade = cp_actionManager.BBAction_FadeTo(continueOBJ,0.3f,0.0f,1.0f,BBActionManager.BBActionGraphicType.NGUI);

		BBActionSequence _seqLoadingNotice = cp_actionManager.BBAction_Sequence(new BBActionForTime[2] {_firstFade, _secondFade});

		_seqLoadingNotice.SetLoopCount(-1);
		_seqLoadingNotice.RunAction();
		
		PushedStart();
	}
	
	public void PushedRetryLoadFromPopup ()
	{
		cp_soundManager.effectButtonClick();
		
		Application.LoadLevel("TitleScene");
	}
	
	public void PushedStart ()
	{
		if ( isLoading == false )
		{
			cp_soundManager.effectButtonClick();
			
			TransitionSceneShared _sharedTransition = TransitionSceneShared.shared();
			
			// Skips the transition while TransitionSceneShared is already loading a scene;
			// isLoading is raised only when the transition actually starts.
			if ( _sharedTransition.isLoading == false )
			{
				isLoading = true;
				
				_sharedTransition.NextSceneGo(
					GlobalConfig.SceneKindOf.TitleScene,
					GlobalConfig.SceneKindOf.LobbyScene,
					TransitionSceneShared.SceneTraceKindOf.FromTitleToLobby_Normal
				);
			}
		}
	}

}
