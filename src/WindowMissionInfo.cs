/*
 * Drives the mission info popup in the lobby: one of two init methods fills it for a zone and
 * mission number, Show opens it, and its buttons lead to buying boosts, asking friends for help,
 * closing, or starting the battle. InitWindowMissionInfo fills the normal-enemy panel by mapping
 * zone and number to a drone kind and display name through the lookup methods at the end, while
 * InitWindowMissionInfoForBoss switches to the boss panel and prepares the helper-friends list.
 * Both store the zone, number, boss flag and list state in public fields, which PushedBattle later
 * hands to the game setup before changing scenes. Awake records the original profile and leader
 * pivot transforms so a later init can restore what an earlier one moved.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// Start and Update do nothing; all content comes from the init methods and the button handlers.
/// </summary>
public class WindowMissionInfo : MonoBehaviour {
	
	/// <summary>
	/// Route to the lobby scene manager (sounds, popups, top bar) and to the sibling windows for
	/// boosts and help requests.
	/// </summary>
	public MissionLayer cp_missionLayer;
	
	/// <summary>
	/// Swapped to a zone-specific frame by both init methods; a zone value with no branch keeps the
	/// previous frame.
	/// </summary>
	public tk2dSprite cp_backFrameSprite;
	
	
	public GameObject panelMissionInfoOBJ;
	/// <summary>
	/// Normal-mission panel; the normal init shows it and hides BossEnymyOBJ, and the boss init
	/// does the opposite.
	/// </summary>
	public GameObject BaseEnymyOBJ;
	public GameObject BossEnymyOBJ;
	/// <summary>
	/// These three labels are refreshed from saved player data by ResetHaveBoostCountInfo on every
	/// init.
	/// </summary>
	public UILabel cp_labelOfApBoostCount;
	public UILabel cp_labelOfAtkBoostCount;
	public UILabel cp_labelOfDefBoostCount;
	
	public UILabel cp_labelOfMissionNumber;
	
	
	public UISprite cp_droneProfileSprite;
	public UISprite cp_leaderDroneProfileSprite;
	
	
	/// <summary>
	/// Indexed in step with the friend id list in _DisplayFriendPhoto, so it needs at least as many
	/// entries as ids given there.
	/// </summary>
	public List<UITexture> arrayOfFriendsTexture;
	
	public GameObject buttonOfHelpOBJ;
	public GameObject helpWindowOBJ;
	public GameObject leaderPivotOBJ;
	public GameObject helperTexturesPivot;
	
	/// <summary>
	/// Every button handler in this class hides this object first.
	/// </summary>
	public GameObject touchFingerOBJ;
	
	
	
	
	
	
	
	
	
	
	
	
	
	public UISprite nsp_darkspaceImage;
	public tk2dSprite sp_background;
	public tk2dSprite sp_towerimage;
	public UISprite nsp_droneimage;
	public UILabel dronename;
	public UILabel darkspacename;

	
	/// <summary>
	/// The five fields below are written by the init methods and read by PushedBattle and
	/// PushedHelp.
	/// </summary>
	public int missionNumber = 0;
	public GlobalConfig.MissionZoneKindOf missionGroupKindOf;
	public bool isBoss = false;
	/// <summary>
	/// An empty new list when a boss mission is progressing, null for any other state; passed as is
	/// to the game setup in PushedBattle.
	/// </summary>
	public List<string> arrayOfBossMissionHelperFriends = new List<string>();
	public MissionList.StateOfMissionList stateOfMissionList;
	
	
	private BBActionManager cp_actionManager;
	private AtlasBoxManager cp_atlasBoxManager;
	/// <summary>
	/// These three are captured once in Awake, before any init call moves the objects.
	/// </summary>
	private Vector3 posOfDroneProfile;
	private Quaternion rotOfDroneProfile;
	private Vector3 posOfLeaderPivot;
	
	//------------------------------------------------------------[]
	void Awake () {
		cp_actionManager = BBActionManager.shared();
		// The dark space branch of InitWindowMissionInfo overwrites position and rotation, and the
		// else branch restores them from these saved values.
		posOfDroneProfile = cp_droneProfileSprite.transform.localPosition;
		rotOfDroneProfile = cp_droneProfileSprite.transform.localRotation;
		posOfLeaderPivot = leaderPivotOBJ.transform.localPosition;
		
		
		// FindWithTag returns null when no object carries this tag, and GetComponent on that null
		// throws, so the scene needs the tagged object before Awake runs.
		cp_atlasBoxManager = GameObject.FindWithTag("AtlasBoxManager").GetComponent<AtlasBoxManager>();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//------------------------------------------------------------[Event_Public_Func's]
	public void Show() {
		gameObject.SetActive(true);

		// The tutorial popup appears only on the first opening; the seen flag is saved right after
		// showing it.
		if(FileDataManager.GetHaveBeenSeeUITutorialMissionInfoWnd() == false) {
			cp_missionLayer.cp_lobbySceneManager.cp_popupLayer.cp_turoMissionInfoWnd.Show();
			FileDataManager.SetUITutorialMissionInfoWnd();
		}


		cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen();
		
		// Sets the world-space y of the panel: 450 by default, 500 when is_iPhone5 is set.
		int panelY = 450;
		if(MyShared.shared().is_iPhone5) {
			panelY = 500;
		}
		
		panelMissionInfoOBJ.transform.position = new Vector3(panelMissionInfoOBJ.transform.position.x, panelY, panelMissionInfoOBJ.transform.position.z);
		// The panel starts at half size and is scaled back to 1 with a bouncing ease, giving the
		// pop-in effect.
		panelMissionInfoOBJ.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		BBActionForTime action = cp_actionManager.BBAction_ScaleTo(panelMissionInfoOBJ, 0.4f, 0, new Vector3(1.0f, 1.0f, 1.0f), EaseType.EaseOutBounce);
		action.RunAction();
	}
	public void Hide(bool isOccurCloseEvent) {
		
		// The handler runs once and is then cleared, so the next opener must subscribe again; with
		// false the subscription stays for a later close.
		if(this.WhenCloseWindow != null && isOccurCloseEvent) {
			this.WhenCloseWindow();
			this.WhenCloseWindow = null;
		}
		
		gameObject.SetActive(false);
	}
	
	public event System.Action WhenCloseWindow;
	
	public void InitWindowMissionInfo(MissionList.StateOfMissionList _stateOf, GlobalConfig.MissionZoneKindOf _kindOfMissionZone, int _missionNumber) {
		stateOfMissionList = _stateOf;
		missionGroupKindOf = _kindOfMissionZone;
		missionNumber = _missionNumber;
		// Cleared so that a window reused after a boss mission starts a normal mission in
		// PushedBattle.
		isBoss = false;
		
		SchemaMissionInfoData pData = SchemaFileManager.GetMissionInfoData(missionGroupKindOf, missionNumber);
		GlobalConfig.DroneKindOf pDroneKindOf = GetDroneKindOfType(missionGroupKindOf, missionNumber);
		// Three missions show a hand-picked character instead of a drone, shrunk by 1.3 after
		// MakePixelPerfect; a 390-pixel-wide image ends at 300.
		if(missionGroupKindOf == GlobalConfig.MissionZoneKindOf.Photon && missionNumber == 6)
		{
			dronename.text = "GoldMan";
			cp_atlasBoxManager.SetBatterymanImage("goldman", cp_droneProfileSprite);
			cp_droneProfileSprite.MakePixelPerfect();
			cp_droneProfileSprite.transform.localScale = new Vector3(cp_droneProfileSprite.transform.localScale.x/1.3f, cp_droneProfileSprite.transform.localScale.y/1.3f, 0.0f);
		}
		else if(missionGroupKindOf == GlobalConfig.MissionZoneKindOf.Graviton && missionNumber == 1)
		{
			dronename.text = "AttackMan";
			cp_atlasBoxManager.SetBatterymanImage("atkman", cp_droneProfileSprite);
			cp_droneProfileSprite.MakePixelPerfect();
			cp_droneProfileSprite.transform.localScale = new Vector3(cp_droneProfileSprite.transform.localScale.x/1.3f, cp_droneProfileSprite.transform.localScale.y/1.3f, 0.0f);
		}
		else if(missionGroupKindOf == GlobalConfig.MissionZoneKindOf.Gluon && missionNumber == 1)
		{
			dronename.text = "MedicMan";
			cp_atlasBoxManager.SetBatterymanImage("medicman", cp_droneProfileSprite);
			cp_droneProfileSprite.MakePixelPerfect();
			cp_droneProfileSprite.transform.localScale = new Vector3(cp_droneProfileSprite.transform.localScale.x/1.3f, cp_droneProfileSprite.transform.localScale.y/1.3f, 0.0f);
		}
		else
		{
			dronename.text = GetDroneName(pDroneKindOf);
			// Outside dark space, mission 9 maps to DroneKindOf.None, so the name falls back to
			// "Barrier" and clearing the atlas shows no image.
			if(missionNumber == 9 && missionGroupKindOf != GlobalConfig.MissionZoneKindOf.DarkSpace)
			{
				cp_droneProfileSprite.atlas = null;
			}
			else{
				// The full shot is set to its pixel size and then cut to a third, e.g. 390 wide
				// becomes 130.
				cp_atlasBoxManager.SetDroneFullshotImage(pDroneKindOf, 3, cp_droneProfileSprite);
				cp_droneProfileSprite.MakePixelPerfect();
				cp_droneProfileSprite.transform.localScale = new Vector3(cp_droneProfileSprite.transform.localScale.x/3.0f, cp_droneProfileSprite.transform.localScale.y/3.0f, 0.0f);
			}
		}
		
		

		// The dark space image depends only on the mission number, with a grade per zone (Photon
		// 1, Graviton 2, Gluon 3, Boson 2); the DarkSpace zone sets no image here.
		GlobalConfig.DroneKindOf pDarkspaceKindOf = GetDarkspaceType(missionNumber);
		if(missionGroupKindOf == GlobalConfig.MissionZoneKindOf.Photon) {
			cp_atlasBoxManager.SetDroneFullshotImage(pDarkspaceKindOf, 1, nsp_darkspaceImage);
		} else if(missionGroupKindOf == GlobalConfig.MissionZoneKindOf.Graviton) {
			cp_atlasBoxManager.SetDroneFullshotImage(pDarkspaceKindOf, 2, nsp_darkspaceImage);
		} else if(missionGroupKindOf == GlobalConfig.MissionZoneKindOf.Gluon) {
			cp_atlasBoxManager.SetDroneFullshotImage(pDarkspaceKindOf, 3, nsp_darkspaceImage);
		} else if(missionGroupKindOf == GlobalConfig.MissionZoneKindOf.Boson) {
			cp_atlasBoxManager.SetDroneFullshotImage(pDarkspaceKindOf, 2, nsp_darkspaceImage);
		}
		
		
		
		
		
		
		BaseEnymyOBJ.SetActive(true);
		BossEnymyOBJ.SetActive(false);
		
		
		
		
		
		
		
		// Uses the zone's enum value as a number; a zone value of 2 with mission 5 reads "Mission
		// 2-5".
		cp_labelOfMissionNumber.text = "Mission "+(int)missionGroupKindOf+"-"+missionNumber;
		
		
		if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon){
			cp_backFrameSprite.SetSprite("mission_pop_001_frame");
		} else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton){
			cp_backFrameSprite.SetSprite("mission_pop_003_frame");
		} else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon){
			cp_backFrameSprite.SetSprite("mission_pop_002_frame");
		} else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson){
			cp_backFrameSprite.SetSprite("mission_pop_004_frame");
		} else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.DarkSpace){
			cp_backFrameSprite.SetSprite("mission_pop_005_frame");
		}
		
		
		ResetHaveBoostCountInfo();
		
		
		
		
		
		
		
		
		
		
		
		
		
		
		// For dark space missions 1 to 9, the three background images are hidden and the profile
		// is centred at (0,90,-1) with no rotation.
		if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.DarkSpace && missionNumber <= 9)
		{
			Transform panelTr = gameObject.transform.FindChild("PanelMissionInfo").FindChild("BaseEnymy");
			panelTr.FindChild("NSP_Darkspace").gameObject.SetActive(false);
			panelTr.FindChild("SP_TowerImage").gameObject.SetActive(false);
			panelTr.FindChild("SP_Darkspace_shadow").gameObject.SetActive(false);
			
			
			Transform trs = panelTr.FindChild("DroneProfileImage");
			Quaternion rotation = Quaternion.identity;
			rotation.eulerAngles = new Vector3(0, 0, 0);
			trs.localRotation = rotation;
			trs.localPosition = new Vector3(0,90,-1);
			// Keeps the aspect ratio while fixing the height at 150: a scale of (60,90) becomes
			// (100,150).
			trs.localScale = new Vector3(trs.localScale.x * 150 / trs.localScale.y, 150, 0);
		}
		else
		{
			// A window used before for dark space shows these again, and the profile where it was
			Transform panelTr = gameObject.transform.FindChild("PanelMissionInfo").FindChild("BaseEnymy");
			panelTr.FindChild("NSP_Darkspace").gameObject.SetActive(true);
			panelTr.FindChild("SP_TowerImage").gameObject.SetActive(true);
			panelTr.FindChild("SP_Darkspace_shadow").gameObject.SetActive(true);
			cp_droneProfileSprite.transform.localPosition = posOfDroneProfile;
			cp_droneProfileSprite.transform.localRotation = rotOfDroneProfile;
		}
		
	}
	/// <summary>
	/// Sets isBoss, so PushedBattle starts the mission as a boss fight with the helper list
	/// prepared below.
	/// </summary>
	public void InitWindowMissionInfoForBoss(MissionList.StateOfMissionList _stateOf, GlobalConfig.MissionZoneKindOf _kindOfMissionZone, int _missionNumber) {
		stateOfMissionList = _stateOf;
		missionGroupKindOf = _kindOfMissionZone;
		missionNumber = _missionNumber;
		isBoss = true;
		
		// Image grade per zone: Photon 1, Graviton and Gluon 2, Boson 3, DarkSpace 4; any other
		// value keeps 1.
		int grade = 1;
		if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon) {
			grade = 1;
		} else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton) {
			grade = 2;
		} else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon) {
			grade = 2;
		} else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson) {
			grade = 3;
		} else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.DarkSpace) {
			grade = 4;
		}
		
		// The leader image is always the Crux kind; only its grade changes with the zone.
		cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.DarkSpace10_Leader_Crux, grade, cp_leaderDroneProfileSprite);
		
		
		
		BaseEnymyOBJ.SetActive(false);
		BossEnymyOBJ.SetActive(true);
		
		// Progressing restores the leader pivot saved in Awake and shows the helper textures.
		// Completed moves the leader to (0,66,0) and hides the helpers. Any other state leaves
		// these objects as the last call set them.
		if(_stateOf == MissionList.StateOfMissionList.Progressing) {
			buttonOfHelpOBJ.SetActive(false);
			helpWindowOBJ.SetActive(false);
			
			leaderPivotOBJ.transform.localPosition = posOfLeaderPivot;
			helperTexturesPivot.SetActive(true);
		} else if(_stateOf == MissionList.StateOfMissionList.Completed) {
			buttonOfHelpOBJ.SetActive(false);
			helpWindowOBJ.SetActive(false);
			
			leaderPivotOBJ.transform.localPosition = new Vector3(0, 66, 0);
			helperTexturesPivot.SetActive(false);
		}
		
		
		if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon){
			cp_backFrameSprite.SetSprite("mission_pop_001_frame");
		} else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton){
			cp_backFrameSprite.SetSprite("mission_pop_003_frame");
		} else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon){
			cp_backFrameSprite.SetSprite("mission_pop_002_frame");
		} else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson){
			cp_backFrameSprite.SetSprite("mission_pop_004_frame");
		} else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.DarkSpace){
			cp_backFrameSprite.SetSprite("mission_pop_005_frame");
		}
		
		
		// Runs in both init methods so the counts match saved data each time the window is filled.
		ResetHaveBoostCountInfo();
		
		
		if(_stateOf == MissionList.StateOfMissionList.Progressing) {
			arrayOfBossMissionHelperFriends = new List<string>();
		} else {
			arrayOfBossMissionHelperFriends = null;
		}
		
		
	}
	
	
	//------------------------------------------------------------[Event_Private_Func's]
	
	private IEnumerator _DisplayFriendPhoto(List<string> _arrayOfFriendsIDs)
	{
		// A coroutine that fetches each friend's public profile picture in turn. It waits for each
		// request to finish before assigning the texture at the same index, so pictures appear one
		// at a time.
		for(int i = 0;i<_arrayOfFriendsIDs.Count;++i)
		{
			string facebookID = _arrayOfFriendsIDs[i];
			string profileURL = "http://graph.facebook.com/" + facebookID + "/picture";
			
			WWW www = new WWW(profileURL);
			
			yield return www;
			
			UITexture texture = arrayOfFriendsTexture[i];
			texture.mainTexture = www.texture;
		}
	}
	
	
	
	/// <summary>
	/// Reads the saved player data and shows the AP, attack and defence boost counts as plain
	/// numbers.
	/// </summary>
	public void ResetHaveBoostCountInfo() {
		PlayerInfoData pData = FileDataManager.GetPlayerUserInfoData();
		
		cp_labelOfApBoostCount.text = pData.boostCountAp.ToString();
		cp_labelOfAtkBoostCount.text = pData.boostCountAtk.ToString();
		cp_labelOfDefBoostCount.text = pData.boostCountDef.ToString();
	}
	
	
	
	
	
	public void PushedCloseButton() {
		touchFingerOBJ.SetActive(false);
		
		cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		// Passing true fires WhenCloseWindow for whoever opened this window.
		Hide(true);
	}
	
	public void PushedBoostAP() {
		touchFingerOBJ.SetActive(false);
		
		cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		
		// This window is deactivated while the buy window is open and reactivated from the buy
		// window's close event.
		cp_missionLayer.cp_windowBuyBoost.Show();
		base.gameObject.SetActive(false);
		cp_missionLayer.cp_windowBuyBoost.WhenCloseWindow += delegate() {
			
			base.gameObject.SetActive(true);
		};
		
	}
	/// <summary>
	/// Same flow as PushedBoostAP; the buy window is not told which boost was pressed.
	/// </summary>
	public void PushedBoostATK() {
		touchFingerOBJ.SetActive(false);
		
		cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		
		cp_missionLayer.cp_windowBuyBoost.Show();
		base.gameObject.SetActive(false);
		cp_missionLayer.cp_windowBuyBoost.WhenCloseWindow += delegate() {
			
			base.gameObject.SetActive(true);
		};
	}
	/// <summary>
	/// Same flow as PushedBoostAP and PushedBoostATK.
	/// </summary>
	public void PushedBoostDEF() {
		touchFingerOBJ.SetActive(false);
		
		cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		
		cp_missionLayer.cp_windowBuyBoost.Show();
		base.gameObject.SetActive(false);
		cp_missionLayer.cp_windowBuyBoost.WhenCloseWindow += delegate() {
			
			base.gameObject.SetActive(true);
		};
	}
	
	
	public void PushedBattle() {
		cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectBattleButtonClick();
		touchFingerOBJ.SetActive(false);
		
		int oilCount = cp_missionLayer.cp_lobbySceneManager.cp_topInterfaceLayer.GetOilCount();
		// With no oil, a popup is shown and the method returns before any oil is spent or the
		// scene changes.
		if(oilCount <= 0) {
			BBDebug.Log("오일부족하다");
			cp_missionLayer.cp_lobbySceneManager.cp_popupLayer.ShowLackOfOilPopupWindow();
			return;
		}
		
		
		BBDebug.Log("오일이 있어서 오일한개소모하고 게임을시작해준다");


		// Needs an object tagged "googleanalytics" in the scene, since GetComponent is called on
		// the FindWithTag result without a null check.
		GoogleAnalyticsManager googleAnalytics = GameObject.FindWithTag("googleanalytics").GetComponent<GoogleAnalyticsManager>();
		googleAnalytics.RunGoogleAnalytics(" Group : " + missionGroupKindOf + " , Mission : " + missionNumber);



		// Exactly one oil is spent, and only after the check above passed.
		cp_missionLayer.cp_lobbySceneManager.cp_topInterfaceLayer.SpendOil();
		
		
		// Hands the stored zone, number, boss flag and helper list to the shared game setup; this
		// must happen before the scene transition below.
		MyShared.shared().SettingBeforeGameStart(missionGroupKindOf, missionNumber, GlobalConfig.GameMode.MissionMode, isBoss, arrayOfBossMissionHelperFriends, null);
		// The banner is hidden only on Android.
		if(Application.platform == RuntimePlatform.Android) {
			AdMobPlugin.HideBannerView();
		}


		// Screen logging is skipped when no GoogleAnalytics instance exists.
		if(GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("Group [" + missionGroupKindOf + "] MissionNumber [" + missionNumber + "]");
		}


		
		// Runs last, after the oil is spent and the game setup is stored.
		TransitionSceneShared.shared().NextSceneGo(GlobalConfig.SceneKindOf.LobbyScene, GlobalConfig.SceneKindOf.GameScene, TransitionSceneShared.SceneTraceKindOf.FromLobbyToGameScene_NormalMission);
		
	}
	
	public void PushedHelp() {
		touchFingerOBJ.SetActive(false);
		cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		
		PlayerInfoData pData = FileDataManager.GetPlayerUserInfoData();
		// Without a saved Facebook account, the Facebook popup opens instead of the help request
		// window.
		if(pData.facebookAccount == string.Empty || pData.facebookAccount == null) {
			cp_missionLayer.cp_lobbySceneManager.cp_popupLayer.cp_facebookPopup.Show();
		} else {
			cp_missionLayer.cp_windowRequestHelpMission.Show();
			// The request window gets the mission number and the zone as its integer enum value.
			cp_missionLayer.cp_windowRequestHelpMission.InitFacebookFriendsCell(missionNumber, (int)missionGroupKindOf);
		}
	}
	
	/// <summary>
	/// Kinds without a case, DroneKindOf.None included, come back as "Barrier".
	/// </summary>
	private string GetDroneName(GlobalConfig.DroneKindOf _droneKindOf) {
		string drone_Name = "Barrier";
		switch(_droneKindOf)
		{
		case GlobalConfig.DroneKindOf.Photon1_Lumicact:
			drone_Name = "Lumicact";
			break;
		case GlobalConfig.DroneKindOf.Photon2_Stingbin:
			drone_Name = "Stingbin";
			break;
		case GlobalConfig.DroneKindOf.Photon3_Foxtail:
			drone_Name = "Foxtail";
			break;
		case GlobalConfig.DroneKindOf.Photon4_Phantom:
			drone_Name = "Phantom";
			break;
		case GlobalConfig.DroneKindOf.Photon5_Halfback:
			drone_Name = "Halfback";
			break;
		case GlobalConfig.DroneKindOf.Photon6_CCSpy:
			drone_Name = "CC Spy";
			break;
		case GlobalConfig.DroneKindOf.Photon7_Planafron:
			drone_Name = "Planafron";
			break;
		case GlobalConfig.DroneKindOf.Photon8_Starhead:
			drone_Name = "Starhead";
			break;
		case GlobalConfig.DroneKindOf.Photon9_SubLeader_Triton:
			drone_Name = "Triton";
			break;
		case GlobalConfig.DroneKindOf.Photon10_Leader_Magnone:
			drone_Name = "Magnone";
			break;
		case GlobalConfig.DroneKindOf.Photon11_Leader_Blackbun:
			drone_Name = "Blackbun";
			break;
		
		case GlobalConfig.DroneKindOf.Graviton1_MaskedInmates:
			drone_Name = "Masked Inmates";
			break;
		case GlobalConfig.DroneKindOf.Graviton2_TapTap:
			drone_Name = "Tap Tap";
			break;
		case GlobalConfig.DroneKindOf.Graviton3_Whomp:
			drone_Name = "Whomp";
			break;
		case GlobalConfig.DroneKindOf.Graviton4_Vosh:
			drone_Name = "Vosh";
			break;
		case GlobalConfig.DroneKindOf.Graviton5_DEighter:
			drone_Name = "D.Eighter";
			break;
		case GlobalConfig.DroneKindOf.Graviton6_Blash:
			drone_Name = "Blash";
			break;
		case GlobalConfig.DroneKindOf.Graviton7_CaulnetWarrior:
			drone_Name = "Caulnet Warrior";
			break;
		case GlobalConfig.DroneKindOf.Graviton8_SafeTubbie:
			drone_Name = "SafeTubbie";
			break;
		case GlobalConfig.DroneKindOf.Graviton9_SubLeader_BigButt:
			drone_Name = "BigButt";
			break;
		case GlobalConfig.DroneKindOf.Graviton10_Leader_Basher:
			drone_Name = "Basher";
			break;
		
		case GlobalConfig.DroneKindOf.Gluon1_ToothPick:
			drone_Name = "ToothPick";
			break;
		case GlobalConfig.DroneKindOf.Gluon2_Quickhurl:
			drone_Name = "Quickhurl";
			break;
		case GlobalConfig.DroneKindOf.Gluon3_RR:
			drone_Name = "RR";
			break;
		case GlobalConfig.DroneKindOf.Gluon4_Stingray:
			drone_Name = "Stingray";
			break;
		case GlobalConfig.DroneKindOf.Gluon5_LandMine:
			drone_Name = "LandMine";
			break;
		case GlobalConfig.DroneKindOf.Gluon6_Trickster:
			drone_Name = "Trickster";
			break;
		case GlobalConfig.DroneKindOf.Gluon7_Chunky:
			drone_Name = "Chunky";
			break;
		case GlobalConfig.DroneKindOf.Gluon8_Panelket:
			drone_Name = "Panelket";
			break;
		case GlobalConfig.DroneKindOf.Gluon9_SubLeader_Pared:
			drone_Name = "Pared";
			break;
		case GlobalConfig.DroneKindOf.Gluon10_Leader_Blaster:
			drone_Name = "Blaster";
			break;
		
		case GlobalConfig.DroneKindOf.Boson1_RhinoCroach:
			drone_Name = "RhinoCroach";
			break;
		case GlobalConfig.DroneKindOf.Boson2_Fantom:
			drone_Name = "Fantom";
			break;
		case GlobalConfig.DroneKindOf.Boson3_PlasmaCroach:
			drone_Name = "PlasmaCroach";
			break;
		case GlobalConfig.DroneKindOf.Boson4_TheHornet:
			drone_Name = "The Hornet";
			break;
		case GlobalConfig.DroneKindOf.Boson5_Sweeper:
			drone_Name = "Sweeper";
			break;
		case GlobalConfig.DroneKindOf.Boson6_QuickSilver:
			drone_Name = "QuickSilver";
			break;
		case GlobalConfig.DroneKindOf.Boson7_VenCroach:
			drone_Name = "VenCroach";
			break;
		case GlobalConfig.DroneKindOf.Boson8_Tank:
			drone_Name = "Tank";
			break;
		case GlobalConfig.DroneKindOf.Boson9_SubLeader_MinoT:
			drone_Name = "MinoT";
			break;
		case GlobalConfig.DroneKindOf.Boson10_LightCroach:
			drone_Name = "Light Croach";
			break;
			
		case GlobalConfig.DroneKindOf.DarkSpace1_Eego:
			drone_Name = "Eego";
			break;
		case GlobalConfig.DroneKindOf.DarkSpace2_Blackpearl:
			drone_Name = "Blackpearl";
			break;
		case GlobalConfig.DroneKindOf.DarkSpace3_Vulture:
			drone_Name = "Vulture";
			break;
		case GlobalConfig.DroneKindOf.DarkSpace4_Siafu:
			drone_Name = "Siafu";
			break;
		case GlobalConfig.DroneKindOf.DarkSpace5_Tyson:
			drone_Name = "Tyson";
			break;
		case GlobalConfig.DroneKindOf.DarkSpace6_SilentDeath:
			drone_Name = "SilentDeath";
			break;
		case GlobalConfig.DroneKindOf.DarkSpace7_Lynx:
			drone_Name = "Lynx";
			break;
		case GlobalConfig.DroneKindOf.DarkSpace8_Flum:
			drone_Name = "Flum";
			break;
		case GlobalConfig.DroneKindOf.DarkSpace9_SubLeader_Vane:
			drone_Name = "Vane";
			break;
		case GlobalConfig.DroneKindOf.DarkSpace10_Leader_Crux:
			drone_Name = "Crux";
			break;
		}
		
		return drone_Name;
	}
	
	
	
	/// <summary>
	/// Numbers do not follow the kind order in every zone: Photon 4 gives Photon5_Halfback and
	/// Graviton 4 gives Graviton1_MaskedInmates. Photon 6 and 9, Graviton 1 and 9, Gluon 1 and 9,
	/// Boson 9, any number without a case (DarkSpace 10 included) and any unlisted zone give None.
	/// </summary>
	private GlobalConfig.DroneKindOf GetDroneKindOfType(GlobalConfig.MissionZoneKindOf _zone, int _number) {
		
		GlobalConfig.DroneKindOf drone_KindOf = GlobalConfig.DroneKindOf.None;
		
		if(_zone == GlobalConfig.MissionZoneKindOf.Photon)
		{
			switch(_number)
			{
			case 1:
				drone_KindOf = GlobalConfig.DroneKindOf.Photon1_Lumicact;
				break;
			case 2:
				drone_KindOf = GlobalConfig.DroneKindOf.Photon2_Stingbin;
				break;
			case 3:
				drone_KindOf = GlobalConfig.DroneKindOf.Photon3_Foxtail;
				break;
			case 4:
				drone_KindOf = GlobalConfig.DroneKindOf.Photon5_Halfback;
				break;
			case 5:
				drone_KindOf = GlobalConfig.DroneKindOf.Photon6_CCSpy;
				break;
			case 6:
				drone_KindOf = GlobalConfig.DroneKindOf.None;
				break;
			case 7:
				drone_KindOf = GlobalConfig.DroneKindOf.Photon7_Planafron;
				break;
			case 8:
				drone_KindOf = GlobalConfig.DroneKindOf.Photon8_Starhead;
				break;
			case 9:
				drone_KindOf = GlobalConfig.DroneKindOf.None;
				break;
			case 10:
				drone_KindOf = GlobalConfig.DroneKindOf.Photon10_Leader_Magnone;
				break;
			}

		}
		else if(_zone == GlobalConfig.MissionZoneKindOf.Graviton)
		{
			switch(_number)
			{
			case 1:
				drone_KindOf = GlobalConfig.DroneKindOf.None;
				break;
			case 2:
				drone_KindOf = GlobalConfig.DroneKindOf.Graviton2_TapTap;
				break;
			case 3:
				drone_KindOf = GlobalConfig.DroneKindOf.Graviton3_Whomp;
				break;
			case 4:
				drone_KindOf = GlobalConfig.DroneKindOf.Graviton1_MaskedInmates;
				break;
			case 5:
				drone_KindOf = GlobalConfig.DroneKindOf.Graviton5_DEighter;
				break;
			case 6:
				drone_KindOf = GlobalConfig.DroneKindOf.Graviton4_Vosh;
				break;
			case 7:
				drone_KindOf = GlobalConfig.DroneKindOf.Graviton7_CaulnetWarrior;
				break;
			case 8:
				drone_KindOf = GlobalConfig.DroneKindOf.Graviton8_SafeTubbie;
				break;
			case 9:
				drone_KindOf = GlobalConfig.DroneKindOf.None;
				break;
			case 10:
				drone_KindOf = GlobalConfig.DroneKindOf.Graviton9_SubLeader_BigButt;
				break;
			}
		}
		else if(_zone == GlobalConfig.MissionZoneKindOf.Gluon)
		{
			switch(_number)
			{
			case 1:
				drone_KindOf = GlobalConfig.DroneKindOf.None;
				break;
			case 2:
				drone_KindOf = GlobalConfig.DroneKindOf.Gluon1_ToothPick;
				break;
			case 3:
				drone_KindOf = GlobalConfig.DroneKindOf.Gluon2_Quickhurl;
				break;
			case 4:
				drone_KindOf = GlobalConfig.DroneKindOf.Gluon3_RR;
				break;
			case 5:
				drone_KindOf = GlobalConfig.DroneKindOf.Gluon4_Stingray;
				break;
			case 6:
				drone_KindOf = GlobalConfig.DroneKindOf.Gluon5_LandMine;
				break;
			case 7:
				drone_KindOf = GlobalConfig.DroneKindOf.Gluon6_Trickster;
				break;
			case 8:
				drone_KindOf = GlobalConfig.DroneKindOf.Gluon8_Panelket;
				break;
			case 9:
				drone_KindOf = GlobalConfig.DroneKindOf.None;
				break;
			case 10:
				drone_KindOf = GlobalConfig.DroneKindOf.Gluon9_SubLeader_Pared;
				break;
			}
		}
		else if(_zone == GlobalConfig.MissionZoneKindOf.Boson)
		{
			switch(_number)
			{
			case 1:
				drone_KindOf = GlobalConfig.DroneKindOf.Boson1_RhinoCroach;
				break;
			case 2:
				drone_KindOf = GlobalConfig.DroneKindOf.Boson2_Fantom;
				break;
			case 3:
				drone_KindOf = GlobalConfig.DroneKindOf.Boson3_PlasmaCroach;
				break;
			case 4:
				drone_KindOf = GlobalConfig.DroneKindOf.Boson4_TheHornet;
				break;
			case 5:
				drone_KindOf = GlobalConfig.DroneKindOf.Boson5_Sweeper;
				break;
			case 6:
				drone_KindOf = GlobalConfig.DroneKindOf.Boson6_QuickSilver;
				break;
			case 7:
				drone_KindOf = GlobalConfig.DroneKindOf.Boson7_VenCroach;
				break;
			case 8:
				drone_KindOf = GlobalConfig.DroneKindOf.Boson8_Tank;
				break;
			case 9:
				drone_KindOf = GlobalConfig.DroneKindOf.None;
				break;
			case 10:
				drone_KindOf = GlobalConfig.DroneKindOf.Boson9_SubLeader_MinoT;
				break;
			}
		}
		else if(_zone == GlobalConfig.MissionZoneKindOf.DarkSpace)
		{
			switch(_number)
			{
			case 1:
				drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace1_Eego;
				break;
			case 2:
				drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace2_Blackpearl;
				break;
			case 3:
				drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace3_Vulture;
				break;
			case 4:
				drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace4_Siafu;
				break;
			case 5:
				drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace5_Tyson;
				break;
			case 6:
				drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace6_SilentDeath;
				break;
			case 7:
				drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace7_Lynx;
				break;
			case 8:
				drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace8_Flum;
				break;
			case 9:
				drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace9_SubLeader_Vane;
				break;
			}
		}
		else
		{
			drone_KindOf = GlobalConfig.DroneKindOf.None;
		}
		
		return drone_KindOf;
	}
	
	
	
	/// <summary>
	/// Maps 1 to 10 onto the ten dark space kinds whatever the zone; any other number gives None.
	/// </summary>
	private GlobalConfig.DroneKindOf GetDarkspaceType(int _number) {
		
		GlobalConfig.DroneKindOf drone_KindOf = GlobalConfig.DroneKindOf.None;
		
		switch(_number)
		{
		case 1:
			drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace1_Eego;
			break;
		case 2:
			drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace2_Blackpearl;
			break;
		case 3:
			drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace3_Vulture;
			break;
		case 4:
			drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace4_Siafu;
			break;
		case 5:
			drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace5_Tyson;
			break;
		case 6:
			drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace6_SilentDeath;
			break;
		case 7:
			drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace7_Lynx;
			break;
		case 8:
			drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace8_Flum;
			break;
		case 9:
			drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace9_SubLeader_Vane;
			break;
		case 10:
			drone_KindOf = GlobalConfig.DroneKindOf.DarkSpace10_Leader_Crux;
			break;
		}
		
		return drone_KindOf;
	}
	
}
