/*
 * Developer test panel that slides in and offers buttons that edit saved data or trigger server
 * calls, plus a scrolling log fed through AddMessage. Like the info layer, it destroys itself in
 * Awake when DF.IS_TEST_LAYER_USE is off, after first looking up the HttpsManager by tag. Most
 * handlers call FileDataManager directly to clear, grant or change stored data; a few go through
 * the lobby's top interface layer or the HttpsManager. The mission label is refreshed on Open and
 * after the mission-increase button.
 */
using UnityEngine;
using System.Collections.Generic;

public class DevelopTestLayer : MonoBehaviour {

	public GameObject panelOfTestOBJ;
	public UILabel    cp_debugMessage;
	public LobbySceneManager     cp_lobbySceneManager;
	public TopInterfaceLayer     cp_topInterface;
	public GameObject            debugPanelLeftOBJ;
	public GameObject            debugPAnelGameSceneOBJ;
	public UILabel               cp_labelOfProgressMission;

	[HideInInspector]
	public bool isOpenCurrent    = false; 

	private BBActionManager      cp_actionManager;
	private List<string>         arrayOfMessages = new List<string>();
	/// <summary>
	/// This flag flips on every AddMessage call, so consecutive log lines alternate between the two
	/// NGUI color tags.
	/// </summary>
	private bool                 textColor;

	private HttpsManager         cp_httpsManager;

	void Awake() {
		cp_actionManager = BBActionManager.shared ();
		// An object tagged HttpsManager with that component must exist in the scene, because this
		// lookup runs before the flag check.
		cp_httpsManager = GameObject.FindWithTag ("HttpsManager").GetComponent<HttpsManager> ();

		if (!DF.IS_TEST_LAYER_USE) {
			Destroy( gameObject );
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Open() {
		isOpenCurrent = true;
		
		// This panel moves the opposite way to the info layer: -640 to open and +640 in Close.
		BBActionForTime action = cp_actionManager.BBAction_MoveBy( panelOfTestOBJ, 0.2f, 0, new Vector3( -640, 0, 0 ), Holoville.HOTween.EaseType.EaseOutBounce );
		action.RunAction ();

		// Update Infos
		DisplayCurrentProgressingMissionInfo ();
	}
	
	public void Close() {
		isOpenCurrent = false;
		BBActionForTime action = cp_actionManager.BBAction_MoveBy( panelOfTestOBJ, 0.2f, 0, new Vector3( 640, 0, 0 ), Holoville.HOTween.EaseType.EaseOutBounce );
		action.RunAction ();
	}

	public void DisplayCurrentProgressingMissionInfo() {
		PlayerInfoData playerData = FileDataManager.GetPlayerUserInfoData ();
		// Group and mission numbers are joined by a dash; for example, group 2 and mission 0 give
		// "PROGRESS MISSION : 2 - 0".
		cp_labelOfProgressMission.text = "PROGRESS MISSION : " + playerData.progressMissionGroupNumber + " - " + playerData.progressMissionNumber;
	}

	/// <summary>
	/// Each call appends one line and rewrites the whole label by joining every kept line, so the
	/// work grows with the log length.
	/// </summary>
	public void AddMessage(string message) {
		textColor = !textColor;
		if( !textColor )
		{
			message = "\n[FFFFFF]" + message;
		}else{
			message = "\n[FFFF33]" + message;
		}

		arrayOfMessages.Add (message);
		
		// The check runs after adding, so when the list reaches 300 the oldest line is dropped and
		// at most 299 lines remain after each call.
		if (arrayOfMessages.Count == 300) {
			arrayOfMessages.RemoveAt(0);
		}
		
		string tempMessage = string.Empty;
		foreach (string messagesInList in arrayOfMessages) {
			tempMessage += messagesInList;
		}
		cp_debugMessage.text = tempMessage;
	}


	// Pushed Action =================
	public void PushedTestOpen() {
		Open ();
	}

	public void PushedTestClose() {
		Close ();
	}

	public void PushedAllHaveDroneClear() {
		FileDataManager.ClearHaveDroneInfoAll ();
	}

	public void PushedAllHaveLeaderDroneClear() {
		FileDataManager.ClearHaveLeaderDroneInfoAll ();
	}

	public void PushedPlayerInfoClear() {
		FileDataManager.ClearAllPlayerUserInfoData ();
	}

	public void PushedAddBattery() {
		cp_lobbySceneManager.cp_topInterfaceLayer.AddBattery (10);
	}

	public void PushedToLogoSceneGo() {
		Application.LoadLevel ("LogoScene");
	}

	public void PushedSpendOil() {
		// Without a top interface layer, oil is changed directly in storage; a stored zero is left
		// unchanged instead of being decremented.
		if (cp_topInterface != null) {
			cp_topInterface.SpendOil();
		}
		else {
			int tempOil = FileDataManager.GetOilCount ();
			if (tempOil != 0) {
				FileDataManager.SetOilCount (tempOil - 1);
			}
		}
	}

	public void PushedUpLeaderDronesExp() {

			BBDebug.Log("드론의 30%경험치부스트");
			List<DroneInfoData> tempListOfHaveLeaderDrones = FileDataManager.GetHaveLeaderDroneInfoAll_FormLeaderDroneData ();
			
			foreach (DroneInfoData selDroneInfo in tempListOfHaveLeaderDrones) {
				// The integer cast truncates, so a lvup_exp of 100 adds 33 experience to each
				// leader drone; the loop below does the same for regular drones.
				FileDataManager.AddExpValueForLeaderDroneProcess ( selDroneInfo , ( int )( selDroneInfo.lvup_exp / 3.0f ) );
			}

	}

	public void PushedUpDronesExp() {

			BBDebug.Log("드론의 30%경험치부스트");
			List<DroneInfoData> tempListOfHaveDrones = FileDataManager.GetHaveDroneInfoAll_FormDroneData ();
			
			foreach (DroneInfoData selDroneInfo in tempListOfHaveDrones) {
				FileDataManager.AddExpValueForDroneProcess ( selDroneInfo , ( int )( selDroneInfo.lvup_exp / 3.0f ) );
			}

	}

	public void PushedAddGold() {
		if (cp_topInterface != null) {
			cp_topInterface.AddGolds( 100000 );
		}
	}

	public void PushedMission20Clear() {
		FileDataManager.SetMissionCleared ( GlobalConfig.MissionZoneKindOf.DarkSpace , 10 );
	}

	public void PushedUp() {
		cp_debugMessage.gameObject.transform.Translate ( new Vector3( 0, 50.0f, 0 ) );
	}

	public void PushedDown() {
		cp_debugMessage.gameObject.transform.Translate ( new Vector3( 0, -50.0f, 0 ) );
	}

	public void PushedOriginal() {
		// Restores a fixed local position after the Up and Down buttons have shifted the log by 50
		// units per press.
		cp_debugMessage.gameObject.transform.localPosition = new Vector3 ( 37, 45.0f, -1.0f );
	}

	public void PushedDisplayDroneInfos() {
		FileDataManager.DisplayHaveDronesInfo ();
	}

	public void PushedGetAllBatteryMan() {
		FileDataManager.GotBatteryMan (BatteryMan.KindOfBatteryMan.Attack);
		FileDataManager.GotBatteryMan (BatteryMan.KindOfBatteryMan.Gold);
		FileDataManager.GotBatteryMan (BatteryMan.KindOfBatteryMan.Medic);
	}

	public void PushedGetAllSpecialWeapon() {
		FileDataManager.GotSpecialWeapon ( GlobalConfig.SpecialWeaponKindOf.Achoo );
		FileDataManager.GotSpecialWeapon ( GlobalConfig.SpecialWeaponKindOf.AtomicBang );
		FileDataManager.GotSpecialWeapon ( GlobalConfig.SpecialWeaponKindOf.BonkHemmaer );
		FileDataManager.GotSpecialWeapon ( GlobalConfig.SpecialWeaponKindOf.TheNeedle );
	}

	public void PushedExitDebugMode() {
		// Both debug flags are cleared before destroying, so any layer whose Awake runs later also
		// removes itself; the two extra panels are optional and are skipped when unassigned.
		DF.IsDebugMode = false;
		DF.IS_TEST_LAYER_USE = false;
		Destroy (this.gameObject);
		if (debugPAnelGameSceneOBJ != null) {
			Destroy( debugPAnelGameSceneOBJ);
		}
		if (debugPanelLeftOBJ != null) {
			Destroy( debugPanelLeftOBJ );
		}
	}

	public void PushedFacebookConnect() {
		// Stores a fixed test account and a one-entry friends list parsed from a JSON array,
		// starts the profile image load, saves again, then asks the server whether a backup exists
		// for that account.
		PlayerInfoData tempPlayerInfo = FileDataManager.GetPlayerUserInfoData ();
		tempPlayerInfo.facebookAccount = "100000000000001";
		FileDataManager.SetPlayerUserInfoData(tempPlayerInfo);
		
		string friendsJson = "[ { \"name\": \"Alex Sample\", \"id\": \"100000000000002\" }]";
		List<object> tempList = (List<object>)BBJson.Deserialize(friendsJson);
		FileDataManager.SetFacebookFriendsInfos(tempList);
		
		cp_lobbySceneManager.cp_topInterfaceLayer.ProfileImageLoadingForFacebook ();
		FileDataManager.SetPlayerUserInfoData(tempPlayerInfo);

		BBDebug.Log ("테스트용 페이스북 데이터 호출하는 데이터 생성!");

		// The blocking overlay closes in the check's callback on every branch, which happens
		// before any nested FacebookConnect reply arrives.
		BBUtilManager.StartLoadingBlocking(TextLocalManager.GetText("WaitingServerResponse"));
		cp_httpsManager.BackupAvailableCheck (tempPlayerInfo.facebookAccount, (bool _backupAvailable, bool _isSuccess) => {
			if (_isSuccess)
			{
				// A successful check with a backup shows the backup popup; without one, it calls
				// FacebookConnect, whose result is only logged; a failed check is only logged.
				if(_backupAvailable)
				{
					BBDebug.Log("백업가능");
					cp_lobbySceneManager.cp_popupLayer.ShowBackupPopup("100000000000001", "SampleStudio");
				}
				else
				{
					BBDebug.Log("백업정보없음, 여기서 페이스북 연동하는 루틴으로 가야됨");
					cp_httpsManager.FacebookConnect("100000000000001", "Test Jordan", (int remainBatteryCnt, bool isSuccess) => {
						if (isSuccess) {
							BBDebug.Log("FB Test Connect Success!");
						}
						else {
							BBDebug.Log("FB Test Connect Fail!");
						}
					});
				}
			}
			else
			{
				BBDebug.Log("백업가능여부 확인하는데 실패");
			}
			
			BBUtilManager.EndLoadingBlocking();
		});
	}

	public void PushedFacebookConnect2() {
		// Same flow as PushedFacebookConnect but with the second test account, whose friends list
		// holds the first account, and with an empty loading message.
		PlayerInfoData tempPlayerInfo = FileDataManager.GetPlayerUserInfoData ();
		tempPlayerInfo.facebookAccount = "100000000000002";
		FileDataManager.SetPlayerUserInfoData(tempPlayerInfo);
		
		string friendsJson = "[ { \"name\": \"SAMPLESTUDIO TESTER\", \"id\": \"100000000000001\" }]";
		List<object> tempList = (List<object>)BBJson.Deserialize(friendsJson);
		FileDataManager.SetFacebookFriendsInfos(tempList);
		
		cp_lobbySceneManager.cp_topInterfaceLayer.ProfileImageLoadingForFacebook ();
		FileDataManager.SetPlayerUserInfoData(tempPlayerInfo);
		
		BBDebug.Log ("테스트용 페이스북 데이터 호출하는 데이터 생성!");

		BBUtilManager.StartLoadingBlocking("");

		
		cp_httpsManager.BackupAvailableCheck (tempPlayerInfo.facebookAccount, (bool _backupAvailable, bool _isSuccess) => {
			if (_isSuccess)
			{
				if(_backupAvailable)
				{
					BBDebug.Log("백업가능");
					cp_lobbySceneManager.cp_popupLayer.ShowBackupPopup("100000000000002", "ASAMPLE");
				}
				else
				{
					BBDebug.Log("백업정보없음, 여기서 페이스북 연동하는 루틴으로 가야됨");
					cp_httpsManager.FacebookConnect("100000000000002", "Test Jordan", (int remainBatteryCnt, bool isSuccess) => {
						if (isSuccess) {
							BBDebug.Log("FB Test Connect Success!");
						}
						else {
							BBDebug.Log("FB Test Connect Fail!");
						}
					});
				}
			}
			else
			{
				BBDebug.Log("백업가능여부 확인하는데 실패");
			}
			
			BBUtilManager.EndLoadingBlocking();
		});
	}

	public void PushedClearMissionGrav1() {
		PlayerInfoData tempPlayerData = FileDataManager.GetPlayerUserInfoData ();
		// Moves progress to group 2, mission 0, without marking any mission cleared.
		tempPlayerData.progressMissionGroupNumber = 2;
		tempPlayerData.progressMissionNumber = 0;
		FileDataManager.SetPlayerUserInfoData (tempPlayerData);
	}

	public void PushedIncreaseMissionClear ()
	{
		PlayerInfoData tempPlayerData = FileDataManager.GetPlayerUserInfoData ();
		// Casts the stored group number to the zone enum and marks the mission after the current
		// one as cleared; for example, group 2, mission 4 marks mission 5 of zone value 2.
		FileDataManager.SetMissionCleared ((GlobalConfig.MissionZoneKindOf)tempPlayerData.progressMissionGroupNumber, tempPlayerData.progressMissionNumber + 1);

			DisplayCurrentProgressingMissionInfo ();
	}

	public void PushedAllInfoClear() {
		// Wipes player data and both drone stores, then reloads LogoScene.
		FileDataManager.ClearAllPlayerUserInfoData ();
		FileDataManager.ClearHaveLeaderDroneInfoAll ();
		FileDataManager.ClearHaveDroneInfoAll ();

		Application.LoadLevel ("LogoScene");
	}

	public void PushedSendUserAllInfo() {
		cp_httpsManager.SaveMyInfos (null);
	}

	public void PushedRemovePendingTransactions() {
	}

	public void PushedClearEqualFacebookAccounts() {
		cp_httpsManager.RemoveEqualFacebookIDAccountFromConyServer ();
	}
}
