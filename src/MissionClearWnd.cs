/*
 * Drives the mission-clear result window: it slides the panel in, settles the run's rewards,
 * records the star rating and then routes the player on. Awake must run first, because it caches
 * the action, sound, atlas and game managers plus the star and rescue child widgets that
 * everything after it uses. Show activates the panel and starts _Progress_ForMissionClear, which
 * works in this order: it picks the rescued-drone picture, adds the game manager's gold, splits
 * the mission's experience among the leader and five attack-team drones, keeps the best star count
 * per zone and mission in the player data, saves it, and lights the star sprites for this run.
 * PushedTapToContinue then either opens the reward (and possibly rating) popup after a new clear
 * or leaves for the lobby through EndMission.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// Window component; mission zone and number come from MyShared for the picture and displayed
/// stars, but from the game manager's missionInfoData for experience and recorded stars.
/// </summary>
public class MissionClearWnd : MonoBehaviour
{
    // 인스펙터 멤버 변수...
    public WindowsManagerForGameScene   cp_windowsManagerForGameScene = null;
    /// <summary>
    /// Card filled with the leader drone's profile and the experience it earned, only when a leader
    /// UUID is set.
    /// </summary>
    public ClearMissionDroneCard        cp_clearMissionLeaderDroneCard = null;
    /// <summary>
    /// Cards 1 to 5 pair with attack team slots AttackDrone1 to AttackDrone5 and the player's
    /// uuidOfAtckTeamDrone1 to 5 fields; a card whose slot UUID is empty is never filled.
    /// </summary>
    public ClearMissionDroneCard        cp_clearMissionDroneCard1 = null;
    public ClearMissionDroneCard        cp_clearMissionDroneCard2 = null;
    public ClearMissionDroneCard        cp_clearMissionDroneCard3 = null;
    public ClearMissionDroneCard        cp_clearMissionDroneCard4 = null;
    public ClearMissionDroneCard        cp_clearMissionDroneCard5 = null;
    /// <summary>
    /// Atlas swapped onto the rescue sprite for the few missions whose picture is a named sprite
    /// instead of a drone profile.
    /// </summary>
    public UIAtlas                      atlasMapCommon;
    /// <summary>
    /// Receives the gold amount read from the game manager, as text.
    /// </summary>
    public UILabel                      cp_labelOfRwdMissionClearGolds = null;
    public UILabel                      cp_labelOfGoldManRwdGolds = null;
    /// <summary>
    /// Rescued-drone picture; hidden for mission 9 and for every DarkSpace mission.
    /// </summary>
    public UISprite                     cp_rescudedDroneProfileSprite = null;
    /// <summary>
    /// Inspector value is replaced in Awake by the object tagged GameManager; gold and result point
    /// are read from this reference.
    /// </summary>
    public GameManager                  cp_gameManager = null;
	/// <summary>
	/// Shows the raw result point that the star count is derived from.
	/// </summary>
	public UILabel                      lbTmpResultPoint;

    // Private 멤버 변수...
    BBActionManager                     cp_actionManager = null;
    /// <summary>
    /// Sets drone profile images onto the rescue sprite.
    /// </summary>
    AtlasBoxManager                     cp_atlasBoxManager = null;
    SoundManager                        cp_soundManager = null;

	/// <summary>
	/// Star sprites under PanelMissionClear, switched on left to right to match the star count of
	/// this run.
	/// </summary>
	UISprite							star1, star2, star3;
	/// <summary>
	/// Rescue banner and mission-complete label; exactly one of them is shown, chosen by mission
	/// number and zone.
	/// </summary>
	UISprite							ng_rescued;
	UILabel								ng_mission_complete;
	/// <summary>
	/// Latch set the first time the reward popup path is taken, so later taps go to EndMission
	/// instead of reopening it.
	/// </summary>
	bool								isRewardPopupShow;

    /// <summary>
    /// Subscribes while enabled and unsubscribes in OnDisable, so the static event never keeps
    /// calling into a deactivated window.
    /// </summary>
    void OnEnable()
    {
        EtceteraAndroidManager.askForReviewWillOpenMarketEvent += askForReviewWillOpenMarketEvent;
    }

    void OnDisable()
    {
        EtceteraAndroidManager.askForReviewWillOpenMarketEvent -= askForReviewWillOpenMarketEvent;
    }

    /// <summary>
    /// Each FindWithTag lookup needs an object with that tag in the scene; if none exists the call
    /// returns null and GetComponent throws NullReferenceException.
    /// </summary>
    void Awake()
    {
        this.cp_actionManager   = BBActionManager.shared();
        this.cp_soundManager    = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
        this.cp_atlasBoxManager = GameObject.FindWithTag("AtlasBoxManager").GetComponent<AtlasBoxManager>();
        this.cp_gameManager     = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		// Child paths are fixed: PanelMissionClear must hold Sp_star1 to Sp_star3, Sp_rescued and
		// Sp_mission_complete, or FindChild returns null and GetComponent throws.
		star1 = gameObject.transform.FindChild("PanelMissionClear").FindChild("Sp_star1").GetComponent<UISprite>();
		star2 = gameObject.transform.FindChild("PanelMissionClear").FindChild("Sp_star2").GetComponent<UISprite>();
		star3 = gameObject.transform.FindChild("PanelMissionClear").FindChild("Sp_star3").GetComponent<UISprite>();
		ng_rescued = gameObject.transform.FindChild("PanelMissionClear").FindChild("Sp_rescued").GetComponent<UISprite>();
		ng_mission_complete = gameObject.transform.FindChild("PanelMissionClear").FindChild("Sp_mission_complete").GetComponent<UILabel>();
    }
	
	void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}
    public void Show()
    {
		// Places the panel 650 units below centre before activation, so the tween always starts
		// off screen even if a previous Hide left it elsewhere.
		this.gameObject.transform.localPosition = new Vector3(0.0f, -650.0f, -10.0f);
        this.gameObject.SetActive(true);
        // Tweens to the origin over 0.4 seconds with a bouncing ease-out.
        BBActionForTime bbAction = cp_actionManager.BBAction_MoveTo(this.gameObject, 0.4f, 0, new Vector3(0.0f, 0.0f, 0.0f), EaseType.EaseOutBounce);
        bbAction.RunAction();
		
		// Started only after SetActive(true), because Unity refuses to start a coroutine on an
		// inactive object; the rewards are processed while the slide-in tween plays.
		StartCoroutine( _Progress_ForMissionClear() );
    }

    public void Hide()
    {
        // Slides back to y -650 over 0.4 seconds; deactivation waits for the completion callback
        // so the panel stays visible during the slide, and it also triggers OnDisable.
        BBActionForTime bbAction = cp_actionManager.BBAction_MoveTo(this.gameObject, 0.4f, 0, new Vector3(0.0f, -650.0f, 0.0f));
        bbAction.completeCallback += () => 
        {
            this.gameObject.SetActive(false);
        };
        bbAction.RunAction();
    }

	// 별 수를 알아낸다.
	int GetStarPoint(int result_point, GlobalConfig.MissionZoneKindOf droneMaker)
	{
		// Star count from result point and zone. p stays 0 when result_point is zero or negative,
		// or when the zone is none of the five listed. Each band's upper bound is inclusive, and 3
		// stars needs only to exceed the second bound. Examples: Photon 300 gives 2, Graviton 300
		// gives 1, Gluon 701 gives 3.
		int p = 0;

		// 포톤 1단계 200, 2단계 350, 3단계 500
		// 그래비톤 1단계 400, 2단계 500, 3단계 600
		// 글루온, 보손 1단계 600, 2단계 700, 3단계 800
		// 다크스페이스 1단계 400, 2단계 500, 3단계 600
		if (droneMaker == GlobalConfig.MissionZoneKindOf.Photon)
		{
			// Photon bands: 1 to 200 gives 1 star, 201 to 350 gives 2, above 350 gives 3.
			if( result_point > 0 && result_point <= 200 )	
			{
				p=1;
			}
			else if( result_point > 200 && result_point <= 350 )
			{
				p=2;
			}
			else if( result_point > 350 )	
			{
				p=3;
			}
		}
		else if (droneMaker == GlobalConfig.MissionZoneKindOf.Graviton)
		{
			// Graviton bands: 1 to 400 gives 1, 401 to 500 gives 2, above 500 gives 3; DarkSpace
			// below uses the same bounds.
			if( result_point > 0 && result_point <= 400 )	
			{
				p=1;
			}
			else if( result_point > 400 && result_point <= 500 )
			{
				p=2;
			}
			else if( result_point > 500 )	
			{
				p=3;
			}
		}
		else if (droneMaker == GlobalConfig.MissionZoneKindOf.Gluon)
		{
			// Gluon and Boson share bounds: 1 to 600 gives 1, 601 to 700 gives 2, above 700 gives
			// 3.
			if( result_point > 0 && result_point <= 600 )	
			{
				p=1;
			}
			else if( result_point > 600 && result_point <= 700 )
			{
				p=2;
			}
			else if( result_point > 700 )	
			{
				p=3;
			}
		}
		else if (droneMaker == GlobalConfig.MissionZoneKindOf.Boson)
		{
			if( result_point > 0 && result_point <= 600 )	
			{
				p=1;
			}
			else if( result_point > 600 && result_point <= 700 )
			{
				p=2;
			}
			else if( result_point > 700 )	
			{
				p=3;
			}
		}
		else if (droneMaker == GlobalConfig.MissionZoneKindOf.DarkSpace)
		{
			if( result_point > 0 && result_point <= 400 )	
			{
				p=1;
			}
			else if( result_point > 400 && result_point <= 500 )
			{
				p=2;
			}
			else if( result_point > 500 )	
			{
				p=3;
			}
		}

		// 0 means no star; the caller hides all three star sprites in that case.
		return p;
	}

    // 미션 클리어 프로그레스 시작...
    IEnumerator _Progress_ForMissionClear()
    {		
		// Mission data is loaded from the schema by the zone and number selected in MyShared,
		// separately from the game manager's own missionInfoData.
		SchemaMissionInfoData     missionInfo          = SchemaFileManager.GetMissionInfoData(MyShared.shared().selectedMissionGroupForMissionPlay, MyShared.shared().selectedMissionNumber);
        // Indexes the last enemy entry, so the list must hold at least one entry; an empty list
        // makes Count-1 equal -1 and the indexer throws.
        EnymyDroneInfo            enymyDroneInfo       = missionInfo.arrayOfEnymyDroneInfo[missionInfo.arrayOfEnymyDroneInfo.Count-1];

		// Mission 9 in any zone, and every DarkSpace mission, shows the mission-complete label and
		// no rescued picture; the other missions show the rescue banner and set the picture below.
		if( MyShared.shared().selectedMissionNumber == 9 || MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.DarkSpace )
		{
			cp_rescudedDroneProfileSprite.gameObject.SetActive(false);
			ng_rescued.gameObject.SetActive(false);
			ng_mission_complete.gameObject.SetActive(true);
		}
		else
		{
			cp_rescudedDroneProfileSprite.gameObject.SetActive(true);
			ng_rescued.gameObject.SetActive(true);
			ng_mission_complete.gameObject.SetActive(false);

			if( MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Photon )
			{
				// Mission numbers map case by case to drone kinds, not by position (mission 4
				// shows Photon5_Halfback). There is no default case, so any number not listed
				// keeps whatever image the sprite already had.
				switch(MyShared.shared().selectedMissionNumber)
				{
				case 1: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Photon1_Lumicact, 3, cp_rescudedDroneProfileSprite); break;
				case 2: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Photon2_Stingbin, 3, cp_rescudedDroneProfileSprite); break;
				case 3: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Photon3_Foxtail, 3, cp_rescudedDroneProfileSprite); break;
				case 4: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Photon5_Halfback, 3, cp_rescudedDroneProfileSprite); break;
				case 5: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Photon6_CCSpy, 3, cp_rescudedDroneProfileSprite); break;
				case 6: 
					// Mission 6 bypasses AtlasBoxManager: it switches the sprite to the common
					// atlas and sets a sprite name directly.
					cp_rescudedDroneProfileSprite.atlas = atlasMapCommon;
					cp_rescudedDroneProfileSprite.spriteName = "gold0001"; break;
				case 7: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Photon7_Planafron, 3, cp_rescudedDroneProfileSprite); break;
				case 8: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Photon8_Starhead, 3, cp_rescudedDroneProfileSprite); break;
				case 10: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Photon9_SubLeader_Triton, 3, cp_rescudedDroneProfileSprite); break;
				}
			}
			else if( MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Graviton )
			{
				switch(MyShared.shared().selectedMissionNumber)
				{
				// Graviton mission 1 uses a common-atlas sprite instead of a drone profile; the
				// other cases map to drone kinds, again not in numeric order.
				case 1: 
					cp_rescudedDroneProfileSprite.atlas = atlasMapCommon;
					cp_rescudedDroneProfileSprite.spriteName = "atk0001"; break;
				case 2: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Graviton2_TapTap, 3, cp_rescudedDroneProfileSprite); break;
				case 3: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Graviton3_Whomp, 3, cp_rescudedDroneProfileSprite); break;
				case 4: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Graviton1_MaskedInmates, 3, cp_rescudedDroneProfileSprite); break;
				case 5: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Graviton5_DEighter, 3, cp_rescudedDroneProfileSprite); break;
				case 6: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Graviton4_Vosh, 3, cp_rescudedDroneProfileSprite); break;
				case 7: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Graviton7_CaulnetWarrior, 3, cp_rescudedDroneProfileSprite); break;
				case 8: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Graviton8_SafeTubbie, 3, cp_rescudedDroneProfileSprite); break;
				case 10: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Graviton9_SubLeader_BigButt, 3, cp_rescudedDroneProfileSprite); break;
				}
			}
			else if( MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Gluon )
			{
				switch(MyShared.shared().selectedMissionNumber)
				{
				// Gluon mission 1 likewise uses a common-atlas sprite; missions 2 to 8 and 10 use
				// drone profiles.
				case 1: 
					cp_rescudedDroneProfileSprite.atlas = atlasMapCommon;
					cp_rescudedDroneProfileSprite.spriteName = "medic0001"; break;
				case 2: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Gluon1_ToothPick, 3, cp_rescudedDroneProfileSprite); break;
				case 3: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Gluon2_Quickhurl, 3, cp_rescudedDroneProfileSprite); break;
				case 4: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Gluon3_RR, 3, cp_rescudedDroneProfileSprite); break;
				case 5: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Gluon4_Stingray, 3, cp_rescudedDroneProfileSprite); break;
				case 6: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Gluon5_LandMine, 3, cp_rescudedDroneProfileSprite); break;
				case 7: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Gluon6_Trickster, 3, cp_rescudedDroneProfileSprite); break;
				case 8: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Gluon8_Panelket, 3, cp_rescudedDroneProfileSprite); break;
				case 10: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Gluon9_SubLeader_Pared, 3, cp_rescudedDroneProfileSprite); break;
				}
			}
			else if( MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Boson )
			{
				switch(MyShared.shared().selectedMissionNumber)
				{
				// Every listed Boson case uses a drone profile.
				case 1: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Boson1_RhinoCroach, 3, cp_rescudedDroneProfileSprite); break;
				case 2: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Boson2_Fantom, 3, cp_rescudedDroneProfileSprite); break;
				case 3: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Boson3_PlasmaCroach, 3, cp_rescudedDroneProfileSprite); break;
				case 4: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Boson4_TheHornet, 3, cp_rescudedDroneProfileSprite); break;
				case 5: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Boson5_Sweeper, 3, cp_rescudedDroneProfileSprite); break;
				case 6: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Boson6_QuickSilver, 3, cp_rescudedDroneProfileSprite); break;
				case 7: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Boson7_VenCroach, 3, cp_rescudedDroneProfileSprite); break;
				case 8: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Boson8_Tank, 3, cp_rescudedDroneProfileSprite); break;
				case 10: cp_atlasBoxManager.SetDroneProfileImage(GlobalConfig.DroneKindOf.Boson9_SubLeader_MinoT, 3, cp_rescudedDroneProfileSprite); break;
				}
			}
		}

        // 플레이어 데이터 수집...
        PlayerInfoData            playerInfo                  = FileDataManager.GetPlayerUserInfoData();
        // Sum of rwd_exp over every enemy entry in the game manager's mission data; for example,
        // entries worth 10, 20 and 30 give 60.
        int                       earnTotalExp                = 0;
        // Gold to award is whatever the game manager accumulated during play; it is shown and
        // added to the saved total unchanged.
        int                       earnTotalGold               = cp_gameManager.GetGoldAmt();

		foreach(EnymyDroneInfo enymy in cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.arrayOfEnymyDroneInfo)
		{
			earnTotalExp += enymy.rwd_exp;
			BBDebug.Log("#### 획득한 경험치 : " + enymy.rwd_exp );
		}
		BBDebug.Log("#### 획득한 total 경험치 : " + earnTotalExp );

        // 보상 골드 계산하기...
        cp_labelOfRwdMissionClearGolds.text = earnTotalGold.ToString();
        // Persists the gold before any experience is applied.
        FileDataManager.AddGoldCount(earnTotalGold);
        BBDebug.Log("#### Total Turn Count = " + (float)cp_windowsManagerForGameScene.cp_gameManager.turnCount);

        // 힘을 합친 드론들 연결이 일어나서 경험치 가산 처리하기...

        // leader drone 경험치 처리
        if(playerInfo.uuidOfSelectedAttakLeaderDrone != string.Empty)
        {
            // The leader is looked up and credited through leader-specific FileDataManager calls;
            // the five attack drones below use the plain drone versions.
            DroneInfoData       leaderDroneInfo     = FileDataManager.GetLeaderDroneDataWithUUID(playerInfo.uuidOfSelectedAttakLeaderDrone);
            // leader drone 연결 빈도수를 파악한다.
            DroneTile           dronetile           = cp_windowsManagerForGameScene.cp_gameManager.cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(DroneTile.AttackTeamPos.LeaderDronePos);
            // Experience share is the total times the fraction of turns in which this drone's tile
            // was activated, rounded up. Example: 60 total, activated 3 times in 8 turns gives 60
            // * 0.375 = 22.5, so 23. Zero activations give 0, and any nonzero share rounds up to
            // at least 1. Each share is computed on its own, so the shares together can exceed the
            // total.
            int                 _getTotalExp        = Mathf.CeilToInt(earnTotalExp * ( (float)dronetile.countOfActivated / (float)cp_windowsManagerForGameScene.cp_gameManager.turnCount ));

            BBDebug.Log("#### leader connect count = " + (float)dronetile.countOfActivated);
            BBDebug.Log("#### leader exp = " + _getTotalExp);
            // Persists the experience for this drone before its card is filled with the same
            // amount.
            FileDataManager.AddExpValueForLeaderDroneProcess(leaderDroneInfo, _getTotalExp);
            cp_clearMissionLeaderDroneCard.SetClearDroneProfile(leaderDroneInfo, _getTotalExp);
        }
        // drone1 경험치 처리
        if(playerInfo.uuidOfAtckTeamDrone1 != string.Empty)
        {
            // The five attack-drone blocks differ only in the UUID field, the tile slot and the
            // card; each uses the same activation-share formula as the leader.
            DroneInfoData       droneinfo           = FileDataManager.GetDroneDataWithUUID(playerInfo.uuidOfAtckTeamDrone1);
            // drone 연결 빈도수를 파악한다.
            DroneTile           dronetile           = cp_windowsManagerForGameScene.cp_gameManager.cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(DroneTile.AttackTeamPos.AttackDrone1);
            // Same rounding rule as the leader: ceil(total * activations / turns).
            int                 _getTotalExp        = Mathf.CeilToInt(earnTotalExp * ( (float)dronetile.countOfActivated / (float)cp_windowsManagerForGameScene.cp_gameManager.turnCount ));

            BBDebug.Log("#### drone1 connect count = " + (float)dronetile.countOfActivated);
            BBDebug.Log("#### drone1 exp = " + _getTotalExp);
            FileDataManager.AddExpValueForDroneProcess(droneinfo, _getTotalExp);
            cp_clearMissionDroneCard1.SetClearDroneProfile(droneinfo, _getTotalExp);
        }
        // drone2 경험치 처리
        if(playerInfo.uuidOfAtckTeamDrone2 != string.Empty)
        {
            // Slot 2 follows the same lookup, share, save and display steps.
            DroneInfoData       droneinfo           = FileDataManager.GetDroneDataWithUUID(playerInfo.uuidOfAtckTeamDrone2);
            // drone 연결 빈도수를 파악한다.
            DroneTile           dronetile           = cp_windowsManagerForGameScene.cp_gameManager.cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(DroneTile.AttackTeamPos.AttackDrone2);
            int                 _getTotalExp        = Mathf.CeilToInt(earnTotalExp * ( (float)dronetile.countOfActivated / (float)cp_windowsManagerForGameScene.cp_gameManager.turnCount ));

            BBDebug.Log("#### drone2 connect count = " + (float)dronetile.countOfActivated);
            BBDebug.Log("#### drone2 exp = " + _getTotalExp);
            FileDataManager.AddExpValueForDroneProcess(droneinfo, _getTotalExp);
            cp_clearMissionDroneCard2.SetClearDroneProfile(droneinfo, _getTotalExp);
        }
        // drone3 경험치 처리
        if(playerInfo.uuidOfAtckTeamDrone3 != string.Empty)
        {
            // Slot 3 follows the same lookup, share, save and display steps.
            DroneInfoData       droneinfo           = FileDataManager.GetDroneDataWithUUID(playerInfo.uuidOfAtckTeamDrone3);
            // drone 연결 빈도수를 파악한다.
            DroneTile           dronetile           = cp_windowsManagerForGameScene.cp_gameManager.cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(DroneTile.AttackTeamPos.AttackDrone3);
            int                 _getTotalExp        = Mathf.CeilToInt(earnTotalExp * ( (float)dronetile.countOfActivated / (float)cp_windowsManagerForGameScene.cp_gameManager.turnCount ));

            BBDebug.Log("#### drone3 connect count = " + (float)dronetile.countOfActivated);
            BBDebug.Log("#### drone3 exp = " + _getTotalExp);
            FileDataManager.AddExpValueForDroneProcess(droneinfo, _getTotalExp);
            cp_clearMissionDroneCard3.SetClearDroneProfile(droneinfo, _getTotalExp);
        }
        // drone4 경험치 처리
        if(playerInfo.uuidOfAtckTeamDrone4 != string.Empty)
        {
            // Slot 4 follows the same lookup, share, save and display steps.
            DroneInfoData       droneinfo           = FileDataManager.GetDroneDataWithUUID(playerInfo.uuidOfAtckTeamDrone4);
            // drone 연결 빈도수를 파악한다.
            DroneTile           dronetile           = cp_windowsManagerForGameScene.cp_gameManager.cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(DroneTile.AttackTeamPos.AttackDrone4);
            int                 _getTotalExp        = Mathf.CeilToInt(earnTotalExp * ( (float)dronetile.countOfActivated / (float)cp_windowsManagerForGameScene.cp_gameManager.turnCount ));

            BBDebug.Log("#### drone4 connect count = " + (float)dronetile.countOfActivated);
            BBDebug.Log("#### drone4 exp = " + _getTotalExp);
            FileDataManager.AddExpValueForDroneProcess(droneinfo, _getTotalExp);
            cp_clearMissionDroneCard4.SetClearDroneProfile(droneinfo, _getTotalExp);
        }
        // drone5 경험치 처리
        if(playerInfo.uuidOfAtckTeamDrone5 != string.Empty)
        {
            // Slot 5 follows the same lookup, share, save and display steps.
            DroneInfoData       droneinfo           = FileDataManager.GetDroneDataWithUUID(playerInfo.uuidOfAtckTeamDrone5);
            // drone 연결 빈도수를 파악한다.
            DroneTile           dronetile           = cp_windowsManagerForGameScene.cp_gameManager.cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(DroneTile.AttackTeamPos.AttackDrone5);
            int                 _getTotalExp        = Mathf.CeilToInt(earnTotalExp * ( (float)dronetile.countOfActivated / (float)cp_windowsManagerForGameScene.cp_gameManager.turnCount ));

            BBDebug.Log("#### drone5 connect count = " + (float)dronetile.countOfActivated);
            BBDebug.Log("#### drone5 exp = " + _getTotalExp);
            FileDataManager.AddExpValueForDroneProcess(droneinfo, _getTotalExp);
            cp_clearMissionDroneCard5.SetClearDroneProfile(droneinfo, _getTotalExp);
        }

		// 여기서 별 수를 결정한다.
		if(cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon)
		{
			// For each zone, the mission number picks the player field for that mission, and
			// Math.Max keeps the best rating ever earned. For example, a stored 2 and a new 1
			// leave 2, while a stored 1 and a new 3 store 3. Numbers outside 1 to 10 write
			// nothing.
			switch(cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.missionNumber )
			{
			// GetResultPoint is read again in each case; only the case matching the mission number
			// runs.
			case 1: playerInfo.photon_mission_1 = System.Math.Max( playerInfo.photon_mission_1, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Photon ) ); break;
			case 2: playerInfo.photon_mission_2 = System.Math.Max( playerInfo.photon_mission_2, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Photon ) ); break;
			case 3: playerInfo.photon_mission_3 = System.Math.Max( playerInfo.photon_mission_3, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Photon ) ); break;
			case 4: playerInfo.photon_mission_4 = System.Math.Max( playerInfo.photon_mission_4, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Photon ) ); break;
			case 5: playerInfo.photon_mission_5 = System.Math.Max( playerInfo.photon_mission_5, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Photon ) ); break;
			case 6: playerInfo.photon_mission_6 = System.Math.Max( playerInfo.photon_mission_6, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Photon ) ); break;
			case 7: playerInfo.photon_mission_7 = System.Math.Max( playerInfo.photon_mission_7, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Photon ) ); break;
			case 8: playerInfo.photon_mission_8 = System.Math.Max( playerInfo.photon_mission_8, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Photon ) ); break;
			case 9: playerInfo.photon_mission_9 = System.Math.Max( playerInfo.photon_mission_9, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Photon ) ); break;
			case 10: playerInfo.photon_mission_10 = System.Math.Max( playerInfo.photon_mission_10, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Photon ) ); break;
			}
		}
		else if(cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton)
		{
			// Graviton missions 1 to 10 follow the same best-of rule.
			switch(cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.missionNumber )
			{
			case 1: playerInfo.graviton_mission_1 = System.Math.Max( playerInfo.graviton_mission_1, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Graviton ) ); break;
			case 2: playerInfo.graviton_mission_2 = System.Math.Max( playerInfo.graviton_mission_2, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Graviton ) ); break;
			case 3: playerInfo.graviton_mission_3 = System.Math.Max( playerInfo.graviton_mission_3, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Graviton ) ); break;
			case 4: playerInfo.graviton_mission_4 = System.Math.Max( playerInfo.graviton_mission_4, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Graviton ) ); break;
			case 5: playerInfo.graviton_mission_5 = System.Math.Max( playerInfo.graviton_mission_5, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Graviton ) ); break;
			case 6: playerInfo.graviton_mission_6 = System.Math.Max( playerInfo.graviton_mission_6, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Graviton ) ); break;
			case 7: playerInfo.graviton_mission_7 = System.Math.Max( playerInfo.graviton_mission_7, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Graviton ) ); break;
			case 8: playerInfo.graviton_mission_8 = System.Math.Max( playerInfo.graviton_mission_8, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Graviton ) ); break;
			case 9: playerInfo.graviton_mission_9 = System.Math.Max( playerInfo.graviton_mission_9, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Graviton ) ); break;
			case 10: playerInfo.graviton_mission_10 = System.Math.Max( playerInfo.graviton_mission_10, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Graviton ) ); break;
			}
		}
		else if(cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon)
		{
			// Gluon missions 1 to 10 follow the same best-of rule.
			switch(cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.missionNumber )
			{
			case 1: playerInfo.gluon_mission_1 = System.Math.Max( playerInfo.gluon_mission_1, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Gluon ) ); break;
			case 2: playerInfo.gluon_mission_2 = System.Math.Max( playerInfo.gluon_mission_2, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Gluon ) ); break;
			case 3: playerInfo.gluon_mission_3 = System.Math.Max( playerInfo.gluon_mission_3, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Gluon ) ); break;
			case 4: playerInfo.gluon_mission_4 = System.Math.Max( playerInfo.gluon_mission_4, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Gluon ) ); break;
			case 5: playerInfo.gluon_mission_5 = System.Math.Max( playerInfo.gluon_mission_5, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Gluon ) ); break;
			case 6: playerInfo.gluon_mission_6 = System.Math.Max( playerInfo.gluon_mission_6, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Gluon ) ); break;
			case 7: playerInfo.gluon_mission_7 = System.Math.Max( playerInfo.gluon_mission_7, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Gluon ) ); break;
			case 8: playerInfo.gluon_mission_8 = System.Math.Max( playerInfo.gluon_mission_8, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Gluon ) ); break;
			case 9: playerInfo.gluon_mission_9 = System.Math.Max( playerInfo.gluon_mission_9, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Gluon ) ); break;
			case 10: playerInfo.gluon_mission_10 = System.Math.Max( playerInfo.gluon_mission_10, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Gluon ) ); break;
			}
		}
		else if(cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson)
		{
			// Boson missions 1 to 10 follow the same best-of rule.
			switch(cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.missionNumber )
			{
			case 1: playerInfo.boson_mission_1 = System.Math.Max( playerInfo.boson_mission_1, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Boson ) ); break;
			case 2: playerInfo.boson_mission_2 = System.Math.Max( playerInfo.boson_mission_2, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Boson ) ); break;
			case 3: playerInfo.boson_mission_3 = System.Math.Max( playerInfo.boson_mission_3, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Boson ) ); break;
			case 4: playerInfo.boson_mission_4 = System.Math.Max( playerInfo.boson_mission_4, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Boson ) ); break;
			case 5: playerInfo.boson_mission_5 = System.Math.Max( playerInfo.boson_mission_5, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Boson ) ); break;
			case 6: playerInfo.boson_mission_6 = System.Math.Max( playerInfo.boson_mission_6, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Boson ) ); break;
			case 7: playerInfo.boson_mission_7 = System.Math.Max( playerInfo.boson_mission_7, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Boson ) ); break;
			case 8: playerInfo.boson_mission_8 = System.Math.Max( playerInfo.boson_mission_8, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Boson ) ); break;
			case 9: playerInfo.boson_mission_9 = System.Math.Max( playerInfo.boson_mission_9, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Boson ) ); break;
			case 10: playerInfo.boson_mission_10 = System.Math.Max( playerInfo.boson_mission_10, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.Boson ) ); break;
			}
		}
		else if(cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.kindOfMissionZone == GlobalConfig.MissionZoneKindOf.DarkSpace)
		{
			// DarkSpace missions 1 to 10 follow the same best-of rule.
			switch(cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.missionNumber )
			{
			case 1: playerInfo.darkspace_mission_1 = System.Math.Max( playerInfo.darkspace_mission_1, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.DarkSpace ) ); break;
			case 2: playerInfo.darkspace_mission_2 = System.Math.Max( playerInfo.darkspace_mission_2, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.DarkSpace ) ); break;
			case 3: playerInfo.darkspace_mission_3 = System.Math.Max( playerInfo.darkspace_mission_3, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.DarkSpace ) ); break;
			case 4: playerInfo.darkspace_mission_4 = System.Math.Max( playerInfo.darkspace_mission_4, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.DarkSpace ) ); break;
			case 5: playerInfo.darkspace_mission_5 = System.Math.Max( playerInfo.darkspace_mission_5, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.DarkSpace ) ); break;
			case 6: playerInfo.darkspace_mission_6 = System.Math.Max( playerInfo.darkspace_mission_6, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.DarkSpace ) ); break;
			case 7: playerInfo.darkspace_mission_7 = System.Math.Max( playerInfo.darkspace_mission_7, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.DarkSpace ) ); break;
			case 8: playerInfo.darkspace_mission_8 = System.Math.Max( playerInfo.darkspace_mission_8, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.DarkSpace ) ); break;
			case 9: playerInfo.darkspace_mission_9 = System.Math.Max( playerInfo.darkspace_mission_9, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.DarkSpace ) ); break;
			case 10: playerInfo.darkspace_mission_10 = System.Math.Max( playerInfo.darkspace_mission_10, GetStarPoint( cp_gameManager.GetResultPoint(), GlobalConfig.MissionZoneKindOf.DarkSpace ) ); break;
			}
		}

		// Saves the updated star record; it must come after the zone switch so the new maximum is
		// what gets written.
		FileDataManager.SetPlayerUserInfoData( playerInfo );
		// Concatenating with an empty string turns the int result point into label text.
		lbTmpResultPoint.text = cp_gameManager.GetResultPoint() + "";

		// Stars displayed are this run's count, using MyShared's selected zone, not the stored
		// best, so a replay scoring lower shows fewer stars than the record.
		int sp = GetStarPoint ( cp_gameManager.GetResultPoint(), MyShared.shared().selectedMissionGroupForMissionPlay );
		// Each branch sets all three sprites explicitly, so no star from an earlier showing of
		// this window stays lit.
		if (sp == 0) 
		{
			star1.gameObject.SetActive (false);
			star2.gameObject.SetActive (false);
			star3.gameObject.SetActive (false);
		}
		else if (sp == 1) {
			star1.gameObject.SetActive (true);
			star2.gameObject.SetActive (false);
			star3.gameObject.SetActive (false);
		} 
		else if (sp == 2) 
		{
			star1.gameObject.SetActive (true);
			star2.gameObject.SetActive (true);
			star3.gameObject.SetActive (false);
		} 
		else if(sp == 3) {
			star1.gameObject.SetActive (true);
			star2.gameObject.SetActive (true);
			star3.gameObject.SetActive (true);
		}

		// Ends the coroutine after a 0.7 second wait.
		yield return new WaitForSeconds(0.7f);
    }


	// 탭하면 보상팝업을 띄워준다.
	public void PushedTapToContinue()
	{
		// Public entry point that only starts the coroutine, since its reward branch has to wait.
		StartCoroutine (_PushedTapToContinue ());
	}

	IEnumerator _PushedTapToContinue()
	{
        // The click sound plays on every tap, whichever branch follows.
        cp_soundManager.effectButtonClick();

		// SetMissionCleared runs on every tap; its return value is treated as "this clear is new"
		// and gates the reward popup.
		bool isNewRecord = FileDataManager.SetMissionCleared(cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.kindOfMissionZone, cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.missionNumber);
		// The popup path runs at most once per window lifetime because of the latch. A repeat tap,
		// or a clear that is not new, goes to EndMission instead.
		if (!isRewardPopupShow && isNewRecord) {
			// The latch is set before the wait, so a second tap during the 0.7 seconds already
			// takes the EndMission branch.
			isRewardPopupShow = true;

			if (isNewRecord) {
				// After a short delay, opens the reward window for this zone and mission number;
				// this branch does not leave the scene by itself.
				yield return new WaitForSeconds(0.7f);
				BBDebug.Log("새로운 미션을 클리어했기때문에 보상받을것이있으면 보상을 지급해준다");
				cp_windowsManagerForGameScene.cp_rewardWindow.Show(cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.kindOfMissionZone, cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.missionNumber);
			}

			// 포톤 5번 미션을 처음 클리어하면 평점 팝업을 띄운다.
			if (isNewRecord && cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon 
				&& cp_windowsManagerForGameScene.cp_gameManager.missionInfoData.missionNumber == 5) 
			{
				// On the first clear of Photon mission 5, the rating popup is opened right after
				// the reward window's Show call.
				cp_windowsManagerForGameScene.cp_gameRating.Show();	
			}
		}
		else
		{
			EndMission();
		}
	}

    // 스테이지 선택 화면으로 나가기...
    public void EndMission()
    {
        // Also plays the click sound, so a tap that reaches here through _PushedTapToContinue
        // plays it twice.
        cp_soundManager.effectButtonClick();
        // Leaves the game scene for the lobby, tagged with the mission-clear trace kind so the
        // transition knows where it came from.
        TransitionSceneShared.shared().NextSceneGo(GlobalConfig.SceneKindOf.GameScene, GlobalConfig.SceneKindOf.LobbyScene, TransitionSceneShared.SceneTraceKindOf.FromGameSceneToLobby_MissionClear);
    }

    public void askForReviewWillOpenMarketEvent()
    {

    }

    
    public void alertButtonClickedEvent( string _msg )
    {
        if( _msg.Equals( "OK!" ) )
        {

        }
        else if( _msg.Equals( "Cancel" ) )
        {

        }
        
    }
}
