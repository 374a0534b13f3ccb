/*
 * Either rebuilds the local save from a server backup or links the player's social ID and name to
 * the game server. Show stores the ID and name and plays a bounce-open animation. PushedRestore
 * fetches the backup and, on success, starts the StartRestore coroutine. That coroutine wipes the
 * file data, rewrites profile, currencies, units, team slots and unlocked rewards while stepping a
 * progress slider, then loads LogoScene. PushedCloseButton sends the ID and name instead and, on
 * success, saves them and grants two battery in the lobby. Both paths wrap the server call in a
 * blocking loading overlay that the reply callback ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BackupPopup : MonoBehaviour
{

	/// <summary>
	/// Set by Show and read by both button handlers and by StartRestore, so Show must run before
	/// either button is pressed; while still empty, the server calls receive an empty ID.
	/// </summary>
	public string myID = string.Empty;
	public string myName = string.Empty;

	/// <summary>
	/// Set true once restoring begins and never reset in this class.
	/// </summary>
	public bool isNowRestoring = false;

	public GameObject popupWindowObj;
	public GameObject loadingBarPivotOBJ;
	public UISlider cp_sliderLoadingProgressBar;
	public PopupLayer cp_popupLayer;

	// my class
	BBActionManager cp_ActionManager = null;
	HttpsManager cp_httpsManager = null;
	SoundManager cp_soundManager;

	/// <summary>
	/// Caches the shared services once; GetComponent is called on the FindWithTag result, so a
	/// missing HttpsManager or SoundManager tagged object makes Awake throw.
	/// </summary>
	private void Awake ()
	{
		cp_ActionManager = BBActionManager.shared();
		cp_httpsManager = GameObject.FindWithTag ("HttpsManager").GetComponent<HttpsManager> ();
		cp_soundManager = GameObject.FindWithTag ("SoundManager").GetComponent<SoundManager> ();
	}

	private void Start ()
	{
		
	}// Use this for initialization ends here

	private void Update ()
	{
	}// Update function ends here

	public void Show (string _myID, string _myName)
	{
		this.myID = _myID;
		this.myName = _myName;
	
		gameObject.SetActive (true);

		cp_soundManager.effectPopupOpen ();
		
		// Starting at half size lets the 0.4-second bounce ease grow it to full size; without this
		// reset a reopened popup would already be at scale 1 and show no animation.
		popupWindowObj.transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);
		BBActionForTime openPopupAction = cp_ActionManager.BBAction_ScaleTo (popupWindowObj, 0.4f, 0.0f, new Vector3 (1.0f, 1.0f, 1.0f), Holoville.HOTween.EaseType.EaseOutBounce);
		openPopupAction.RunAction ();
	}//Show function ends here

	public void Hide ()
	{
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Runs as a coroutine so the short waits between steps let the slider redraw; it moves 0, 0.1,
	/// 0.2, 0.5, 0.8, 1.0 as stages finish.
	/// </summary>
	IEnumerator StartRestore (HttpsReturnValue_RestoreData restoreData)
	{
		//버튼 비활성화
		UIButtonMessage[] btnMsgList = gameObject.GetComponentsInChildren<UIButtonMessage> ();
		// Buttons are disabled first so no second restore or link request can start while local
		// data is half rewritten; they are never re-enabled, since the routine ends by loading
		// another scene.
		foreach (UIButtonMessage btnMsg in btnMsgList) {
			btnMsg.enabled = false;
		}//foreach


		yield return new WaitForSeconds (0.01f);

		// 네트워크 로딩 관문을 실행
		BBUtilManager.StartLoadingBlocking (TextLocalManager.GetText ("Restoring"));
		isNowRestoring = true;

		loadingBarPivotOBJ.SetActive (true);

		BBDebug.Log ("데이터 복원작업을 시작해준다");
		cp_sliderLoadingProgressBar.sliderValue = 0.0f;

		//1. 파일에 저장되어 있는 모든 사용자 데이터 리셋시킨다.
		FileDataManager.ClearAllPlayerUserInfoData ();

		yield return new WaitForSeconds (0.1f);
		cp_sliderLoadingProgressBar.sliderValue = 0.1f;

		//2. 플레이어 데이터 변경
		PlayerInfoData playerInfo = FileDataManager.GetPlayerUserInfoData ();

		yield return new WaitForSeconds (0.1f);
		cp_sliderLoadingProgressBar.sliderValue = 0.2f;

		playerInfo.usr_key = restoreData.usr_key;
		playerInfo.usr_token = restoreData.usr_token;
		playerInfo.facebookAccount = myID;
		playerInfo.nickName = myName;

		playerInfo.progressMissionNumber = restoreData.missionNumber;
		// The mission group is stored as its integer enum value.
		playerInfo.progressMissionGroupNumber = (int)restoreData.missionGroupKindOf;
		FileDataManager.SetPlayerUserInfoData (playerInfo);
	

		//3. 배터리게이지와 골드 세팅
		FileDataManager.SetBatteryCount (restoreData.battery);
		FileDataManager.SetGoldCount (restoreData.gold);
		FileDataManager.SetArtifactCount (restoreData.artifact);



		//4. 보유중인 드론 리스트 만들기
		//내부적으로 일반 드론, 리더드론 구분해서 만든다	
		yield return new WaitForSeconds (0.1f);
		cp_sliderLoadingProgressBar.sliderValue = 0.5f;

		// All ordinary units are added before any team assignment, because the equip calls below
		// refer to them by uuid.
		for (int i = 0; i < restoreData.arrayOfDroneInfos.Count; i++) {
			DroneInfoData droneinfo = restoreData.arrayOfDroneInfos [i] as DroneInfoData;
			FileDataManager.AddNewHaveDrone (droneinfo);
		}//for

		yield return new WaitForSeconds (0.2f);
		cp_sliderLoadingProgressBar.sliderValue = 0.8f;

		// Tracks the strictly highest leader level: a tie keeps the first one listed, a level-0
		// leader is never picked, and with no leaders the uuid stays empty. Example: levels 3, 5,
		// 5 select the second leader.
		string leaderUuidForHighLevel = string.Empty;
		int checkLevelNumber = 0;

		//리더 드론목록 세팅. 추가해준다.
		for (int i = 0; i < restoreData.arrayOfLeaderDroneInfo.Count; i++) {
			DroneInfoData droneinfo = restoreData.arrayOfLeaderDroneInfo [i] as DroneInfoData;
			//레벨검사
			if (droneinfo.droneLevel > checkLevelNumber) {
				leaderUuidForHighLevel = droneinfo.uuid;
				checkLevelNumber = droneinfo.droneLevel;
			}//if ends here
			FileDataManager.AddNewHaveLeaderDrone (droneinfo);
		}//for


		//리더는 최고 레벨로 세팅하고 공,방 팀에 다 세팅해준다
		FileDataManager.AttackTeamEdit_EquipLeaderDrone (leaderUuidForHighLevel, false);
		// The same top leader goes into both teams; only the defense call passes true.
		FileDataManager.DefenseTeamEdit_EquipLeaderDrone (leaderUuidForHighLevel, true);


		//일반드론 공격팀 상황 깐다
		for (int i = 0; i < restoreData.arrayOfDroneInfos.Count; i++) {
			DroneInfoData droneinfo = restoreData.arrayOfDroneInfos [i] as DroneInfoData;
			// Indices 0 to 5 put the first six ordinary units into attack slots 1 to 6; any
			// further units are owned but not equipped.
			if (i <= 5) {
				//장착
				FileDataManager.AttackTeamEdit_EquipDrone (droneinfo.uuid, i + 1, false);
			}
		}//for


		//보너스 드론 리스트 만들기
		//###### 1. 해금으로 얻는 보스 클리어 보상 ######
		if ((int)restoreData.missionGroupKindOf > (int)GlobalConfig.MissionZoneKindOf.Photon) {
			FileDataManager.SetMissionZoneClearRewardReceived (GlobalConfig.MissionZoneKindOf.Photon);
		}
		if ((int)restoreData.missionGroupKindOf > (int)GlobalConfig.MissionZoneKindOf.Graviton) {
			FileDataManager.SetMissionZoneClearRewardReceived (GlobalConfig.MissionZoneKindOf.Graviton);
		}
		if ((int)restoreData.missionGroupKindOf > (int)GlobalConfig.MissionZoneKindOf.Boson) {
			FileDataManager.SetMissionZoneClearRewardReceived (GlobalConfig.MissionZoneKindOf.Boson);
		}
		if ((int)restoreData.missionGroupKindOf > (int)GlobalConfig.MissionZoneKindOf.Gluon) {
			FileDataManager.SetMissionZoneClearRewardReceived (GlobalConfig.MissionZoneKindOf.Gluon);
		}

		// BonkHemmaer is granted on every restore; the grants below depend on the saved group's
		// integer value.
		FileDataManager.GotSpecialWeapon (GlobalConfig.SpecialWeaponKindOf.BonkHemmaer);
		if ((int)restoreData.missionGroupKindOf > (int)GlobalConfig.MissionZoneKindOf.Photon) {
			FileDataManager.GotBatteryMan (BatteryMan.KindOfBatteryMan.Gold);
			FileDataManager.GotBatteryMan (BatteryMan.KindOfBatteryMan.Attack);
			FileDataManager.GotSpecialWeapon (GlobalConfig.SpecialWeaponKindOf.TheNeedle);
			FileDataManager.GotSpecialWeapon (GlobalConfig.SpecialWeaponKindOf.Achoo);
		}
		if ((int)restoreData.missionGroupKindOf > (int)GlobalConfig.MissionZoneKindOf.Graviton) {
			FileDataManager.GotSpecialWeapon (GlobalConfig.SpecialWeaponKindOf.AtomicBang);
		}


		//###### 2. 현재까지 진행한 미션 스테이지 레벨에 따른 보상 ######
		if (restoreData.missionGroupKindOf == GlobalConfig.MissionZoneKindOf.Photon) {
			//배터리맨
			if (restoreData.missionNumber >= 6) {
				FileDataManager.GotBatteryMan (BatteryMan.KindOfBatteryMan.Gold);//돼지배터리맨 획득
			}//if
			if (restoreData.missionNumber >= 7) {
				FileDataManager.GotSpecialWeapon (GlobalConfig.SpecialWeaponKindOf.Achoo);
			}//if
			if (restoreData.missionNumber >= 7) {
				FileDataManager.GotBatteryMan (BatteryMan.KindOfBatteryMan.Attack);//양배추배터리맨 획득
			}//if
			if (restoreData.missionNumber >= 21) {
				FileDataManager.GotSpecialWeapon (GlobalConfig.SpecialWeaponKindOf.TheNeedle);
			}//if
		}//if
		if (restoreData.missionGroupKindOf == GlobalConfig.MissionZoneKindOf.Graviton && restoreData.missionNumber >= 26) {
			FileDataManager.GotSpecialWeapon (GlobalConfig.SpecialWeaponKindOf.AtomicBang);
		}//if

		yield return new WaitForSeconds (0.2f);
		cp_sliderLoadingProgressBar.sliderValue = 1.0f;

		BBDebug.Log ("Restore Wok Floaw Finish");
		// The overlay is ended before the final wait and the scene load.
		BBUtilManager.EndLoadingBlocking ();

		yield return new WaitForSeconds (0.2f);

		Application.LoadLevel ("LogoScene");
	}

	public void PushedRestore ()
	{
		cp_soundManager.effectButtonClick ();

		//서버에서 복원정보를 얻는다
		BBUtilManager.StartLoadingBlocking (TextLocalManager.GetText ("ReceiveRestoreData"));

		// EndLoadingBlocking below runs on both outcomes; on success StartRestore opens its own
		// overlay with the Restoring text after a 0.01-second wait.
		cp_httpsManager.GetRestoreDatas (myID, (_restoreData, isSuccess) => {
			//복원함수
			HttpsReturnValue_RestoreData restoreData = _restoreData as HttpsReturnValue_RestoreData;
			if (isSuccess) {
				//파일에 저장되어 있던 데이터 지워버림.
				StartCoroutine (StartRestore (restoreData));
			} else {
				BBDebug.Log ("서버로부터 복원데이터얻기 실패");
				BBUtilManager.ShowToastMessage (TextLocalManager.GetText ("RestoreDataFromServerFail"));
			}//if ends here

			BBUtilManager.EndLoadingBlocking ();
		});

	}//PushedRestore function ends here

	public void PushedCloseButton ()
	{
		// This handler links the account rather than only closing; Hide at the end runs right
		// after the request is issued, without waiting for the reply.
		BBUtilManager.StartLoadingBlocking (TextLocalManager.GetText ("SendingFbAccountToDallanoServer"));
		//게임서버에 페이스북 아이디와 닉네임을 보내주어 연결하고 서버로 부터 수정된 배터리 값을 받는다.
		cp_httpsManager.FacebookConnect (myID, myName, (remainBatteryCount, isSuccess) => {
			if (isSuccess) {
				BBDebug.Log ("페이스북계정을 Cony서버로 연결 성공");

				BBDebug.Log ("페이스북과 최초연동하였고 자신의 아이디와 닉네임을얻었다");
				//추가보상을 얻어간다. 배터리를 지급한다
				PlayerInfoData playerInfo = FileDataManager.GetPlayerUserInfoData ();
				playerInfo.facebookAccount = myID;
				playerInfo.nickName = myName;
				FileDataManager.SetPlayerUserInfoData (playerInfo);
				//로비씬 FB프로필 비활성화, 배터리 2개 
				if (cp_popupLayer != null) {
					cp_popupLayer.cp_lobbySceneManager.cp_topInterfaceLayer.ProfileImageLoadingForFacebook ();
					cp_popupLayer.cp_lobbySceneManager.cp_topInterfaceLayer.AddBattery (2);
					cp_popupLayer.cp_lobbySceneManager.cp_topInterfaceLayer.buttonOfFacebookOBJ.SetActive (false);
				}//if ends here
				BBUtilManager.ShowToastMessage (TextLocalManager.GetText ("GetBatteryx2FbConnect"));

			} else {
				BBDebug.Log ("Cony서버와 페이스북 계정을 연결하기가 실패");
				BBUtilManager.ShowDebugMessage ("Cony서버와 페이스북 계정을 연결하기가 실패");
				BBUtilManager.ShowToastMessage (TextLocalManager.GetText ("FbConnectFail"));
			}//if-else ends here
			BBUtilManager.EndLoadingBlocking ();
		});

		cp_soundManager.effectButtonClick ();

		Hide ();
	
	}//PushedCloseButton function ends here

}//class ends here
