/*
 * Runs the lobby's mission map. Show unlocks zones from the saved mission group and asks the
 * server whether any help requests are waiting. ChangeState then switches between the scrolling
 * zone map and one zoomed-in mission island. Zooming in loads an island prefab from Resources,
 * parents it to this layer and slides the zone container down; going back hides the island and
 * slides the container up. stateOfMissionLayer is the state every transition checks first, and
 * tutorial pop-ups report their closing through events subscribed in OnEnable, which turn on
 * pointing-finger hints.
 */
using UnityEngine;
using Holoville.HOTween.Plugins.Core;
using Holoville.HOTween;
using Ionic.Zlib;
using System.Collections.Generic;


public class MissionLayer : MonoBehaviour {

	/// <summary>
	/// Holds the last non-None layer passed to Show; a call with None keeps the earlier value.
	/// </summary>
	public LobbySceneManager.StateOfLayer previousLayer;
	
	/// <summary>
	/// Holds the current view; ChangeState returns at once when asked for the value already held
	/// here.
	/// </summary>
	public StateOfMissionLayer stateOfMissionLayer;
	

	
	public MissionZone cp_photonZone;
	public MissionZone cp_gluonZone;
	public MissionZone cp_gravitonZone;
	public MissionZone cp_bosonZone;
	public MissionZone cp_darkspaceZone;
	public MissionZone cp_pvpZone;
	public UIDraggablePanel cp_panelOfDraggingMissionZone;
	
	
	
	
	
	
	public GameObject   buttonOfRcvReqHelpOBJ;
	public GameObject   buttonOfBackOBJ;
	public GameObject 	missionZones_DoongDoongOBJ;


	
	
	// when zoomin is, use following params;
	public WindowMissionInfo  cp_windowMissionInfo;
	public WindowBuyBoost     cp_windowBuyBoost;
	public WindowRequestHelpMission cp_windowRequestHelpMission;
	/// <summary>
	/// Set to the island created by each zoom-in and hidden on return to the map; it stays null
	/// until the first zoom-in.
	/// </summary>
	public MissionListBigIsland cp_CurrentShowingMissionListIsland;
	
	/// <summary>
	/// Finger hint on the zone map, turned on when the island-base tutorial closes and turned off
	/// when the photon zone is tapped.
	/// </summary>
	public GameObject touchFingerOBJ;
	
	
	public enum StateOfMissionLayer
	{
		None, 
		MissionZoneScrollView,
		Photon_Zoomin,
		Bosson_Zoomin,
		Graviton_Zoomin,
		Gluon_Zoomin,
		DarkSpace_Zoomin,
	}
	
	public LobbySceneManager		cp_lobbySceneManager;
	
	BBActionManager   cp_actionManager;
	HttpsManager 	  cp_httpsManager;
	
	/// <summary>
	/// Awake runs before OnEnable, so cp_lobbySceneManager is already found here. Each += has a
	/// matching -= in OnDisable, so deactivating the layer detaches these handlers until it is
	/// enabled again.
	/// </summary>
	void OnEnable()
	{
		cp_lobbySceneManager.cp_popupLayer.cp_turoMissionInfoWnd.WhenCloseTutorialMissionInfoWindow += WhenCloseTutorialMissionInfoWindow;
		cp_lobbySceneManager.cp_popupLayer.cp_tutoMissionIslandBase.WhenCloseTutorialMissionIslandBase += WhenCloseTutorialMissionIslandBase;
		cp_lobbySceneManager.cp_popupLayer.cp_tutoMissionListZoom.WhenCloseTutorialMissionListZoom += WhenCloseTutorialMissionListZoom;
	}
	
	void OnDisable()
	{
		cp_lobbySceneManager.cp_popupLayer.cp_turoMissionInfoWnd.WhenCloseTutorialMissionInfoWindow -= WhenCloseTutorialMissionInfoWindow;
		cp_lobbySceneManager.cp_popupLayer.cp_tutoMissionIslandBase.WhenCloseTutorialMissionIslandBase -= WhenCloseTutorialMissionIslandBase;
		cp_lobbySceneManager.cp_popupLayer.cp_tutoMissionListZoom.WhenCloseTutorialMissionListZoom -= WhenCloseTutorialMissionListZoom;
	}
		
	
	
	void Awake()
	{
		cp_actionManager = BBActionManager.shared();
		
		cp_lobbySceneManager = GameObject.FindGameObjectWithTag("LobbySceneManager").GetComponent<LobbySceneManager>();
		cp_httpsManager = GameObject.FindGameObjectWithTag("HttpsManager").GetComponent<HttpsManager>();

	}
	
	
	// Use this for initialization
	void Start () {
		// On devices flagged as iPhone 5, the whole layer is moved 62 units along its y axis.
		if(MyShared.shared().is_iPhone5)
		{
			this.gameObject.transform.Translate(new Vector3( 0, 62, 0));
		}
		
		// Makes the help-request button pulse: it scales toward 1.2, and with loopCount -1 and
		// Yoyo looping it keeps scaling back and forth.
		BBActionForTime act = cp_actionManager.BBAction_ScaleTo(buttonOfRcvReqHelpOBJ,0.3f,0,new Vector3(1.2f,1.2f,1));
		act.loopCount = -1;
		act.SetLoopType(LoopType.Yoyo);
    	act.RunAction();
	}
	
	// Update is called once per frame
	void Update () {

	
	}
		
	/// <summary>
	/// The island-base tutorial pops up only while the saved flag is unset, and setting the flag
	/// here keeps it from showing again. Activating the object also fires OnEnable, which
	/// subscribes the tutorial handlers.
	/// </summary>
	public void Show(LobbySceneManager.StateOfLayer _previousLayer)
	{
		if( !FileDataManager.GetHaveBeenSeeUITutorialMissionIslandBase() )
		{
			cp_lobbySceneManager.cp_popupLayer.cp_tutoMissionIslandBase.Show();
			FileDataManager.SetUITutorialMissionIslandBase();
		}
		
		if( _previousLayer != LobbySceneManager.StateOfLayer.None	) previousLayer = _previousLayer;
		this.gameObject.SetActive(true);

		CheckHaveReceivedHelpMessage();
		
		SettingMissionZones();
		
	}
	
	/// <summary>
	/// The server answer arrives later through the callback. The button is shown only when the call
	/// succeeds and the list holds at least one request; a failed call or an empty list hides it.
	/// </summary>
	public void CheckHaveReceivedHelpMessage()
	{
		cp_httpsManager.GetHelpMissionList(( List<HttpsReturnValue_GetHelpMissionList> _arrayOfData, bool isSuccess)=>
		                                                {
			if( isSuccess )
			{
				if( _arrayOfData.Count != 0 )
				{
					// on eye mark
					this.buttonOfRcvReqHelpOBJ.SetActive(true);
				}
				else
				{
					// off eye mark
					this.buttonOfRcvReqHelpOBJ.SetActive(false);
				}
			}
			else
			{
				// off eye mark
				this.buttonOfRcvReqHelpOBJ.SetActive(false);
			}
		});		
		
	}

	
	/// <summary>
	/// Deactivating fires OnDisable, which detaches the tutorial handlers until the next Show.
	/// </summary>
	public void Hide()
	{		
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Each group number unlocks zones in the order photon, graviton, gluon, boson, darkspace.
	/// Group 3, for example, unlocks the first three and locks the last two. Values other than 1 to
	/// 5 leave every lock state as it was, and the pvp zone is not touched here.
	/// </summary>
	public void SettingMissionZones()
	{
		PlayerInfoData currentUserInfoData = FileDataManager.GetPlayerUserInfoData();
		
		if( currentUserInfoData.progressMissionGroupNumber == 1 )
		{
			cp_photonZone		.SetLockState( false );
			cp_gravitonZone		.SetLockState( true );
			cp_gluonZone		.SetLockState( true );
			cp_bosonZone		.SetLockState( true );
			cp_darkspaceZone	.SetLockState( true );
		}
		else if( currentUserInfoData.progressMissionGroupNumber == 2 )
		{
			cp_photonZone		.SetLockState( false );
			cp_gravitonZone		.SetLockState( false );
			cp_gluonZone		.SetLockState( true );
			cp_bosonZone		.SetLockState( true );
			cp_darkspaceZone	.SetLockState( true );
		}
		else if( currentUserInfoData.progressMissionGroupNumber == 3 )
		{
			cp_photonZone		.SetLockState( false );
			cp_gravitonZone		.SetLockState( false );
			cp_gluonZone		.SetLockState( false );
			cp_bosonZone		.SetLockState( true );
			cp_darkspaceZone	.SetLockState( true );
		}
		else if( currentUserInfoData.progressMissionGroupNumber == 4 )
		{
			cp_photonZone		.SetLockState( false );
			cp_gravitonZone		.SetLockState( false );
			cp_gluonZone		.SetLockState( false );
			cp_bosonZone		.SetLockState( false );
			cp_darkspaceZone	.SetLockState( true );
		}
		else if( currentUserInfoData.progressMissionGroupNumber == 5 )
		{
			cp_photonZone		.SetLockState( false );
			cp_gravitonZone		.SetLockState( false );
			cp_gluonZone		.SetLockState( false );
			cp_bosonZone		.SetLockState( false );
			cp_darkspaceZone	.SetLockState( false );
		}		
	}
	
	
	/// <summary>
	/// Any zoom-in state loads and shows a new island for that zone and slides the map down.
	/// MissionZoneScrollView hides the current island, if there is one, and slides the map back up.
	/// </summary>
	public void ChangeState(StateOfMissionLayer _stateOfMissionLayer, bool isWithAnimation)
	{	
		if( stateOfMissionLayer == _stateOfMissionLayer ) return;
		
		// change state
		stateOfMissionLayer = _stateOfMissionLayer;
		
		if( stateOfMissionLayer == StateOfMissionLayer.MissionZoneScrollView )
		{
			buttonOfBackOBJ.SetActive(false);

			if( cp_CurrentShowingMissionListIsland != null )
			{
				cp_CurrentShowingMissionListIsland.Hide(isWithAnimation);
			}
			
			UpMoveMissionZone(isWithAnimation);
		}
		else
		{
			
			PlayerInfoData currentUserInfoData = FileDataManager.GetPlayerUserInfoData();
			bool isDisableSpaIcon = false;
			
			string pathOfResource = string.Empty;
			if( stateOfMissionLayer ==  StateOfMissionLayer.Photon_Zoomin )
			{
				pathOfResource = "Prefabs/MissionIsland/MissionListBigIsland_Photon(@)";
				isDisableSpaIcon = IsFinished( currentUserInfoData.progressMissionNumber, currentUserInfoData.progressMissionGroupNumber, "PHOTON");
			}
			else if(stateOfMissionLayer ==  StateOfMissionLayer.Graviton_Zoomin)
			{
				pathOfResource = "Prefabs/MissionIsland/MissionListBigIsland_Graviton(@)";	
				isDisableSpaIcon = IsFinished( currentUserInfoData.progressMissionNumber, currentUserInfoData.progressMissionGroupNumber, "GRAVITON");
			}
			else if(stateOfMissionLayer ==  StateOfMissionLayer.Gluon_Zoomin)
			{
				pathOfResource = "Prefabs/MissionIsland/MissionListBigIsland_Gluon(@)";
				isDisableSpaIcon = IsFinished( currentUserInfoData.progressMissionNumber, currentUserInfoData.progressMissionGroupNumber, "GLUON");
			}
			else if(stateOfMissionLayer ==  StateOfMissionLayer.Bosson_Zoomin)
			{
				pathOfResource = "Prefabs/MissionIsland/MissionListBigIsland_Boson(@)";
				isDisableSpaIcon = IsFinished( currentUserInfoData.progressMissionNumber, currentUserInfoData.progressMissionGroupNumber, "BOSON");
			}
			else if(stateOfMissionLayer ==  StateOfMissionLayer.DarkSpace_Zoomin)
			{
				pathOfResource = "Prefabs/MissionIsland/MissionListBigIsland_DarkSpace(@)";	
				isDisableSpaIcon = IsFinished( currentUserInfoData.progressMissionNumber, currentUserInfoData.progressMissionGroupNumber, "DARKSPACE");
			}
			
			
			
			
			
			
			
			
			buttonOfBackOBJ.SetActive(true);
			
			
			// The prefab is parented under this layer and placed at x 320, z -10, with y 560 on
			// iPhone 5 and 505 elsewhere.
			GameObject instantiatedObject = Instantiate(Resources.Load(pathOfResource)) as GameObject;
			instantiatedObject.transform.parent = this.gameObject.transform;
			
			if(MyShared.shared().is_iPhone5)
			{
				instantiatedObject.transform.localPosition = new Vector3(320, 560 ,-10);
			}
			else
			{
				instantiatedObject.transform.localPosition = new Vector3(320, 505 ,-10);
			}
			
			
			
			// SettingMissionList runs before Show, so the island appears with its missions already
			// filled in.
			MissionListBigIsland missionListIsland =  instantiatedObject.GetComponent<MissionListBigIsland>();
			cp_CurrentShowingMissionListIsland = missionListIsland;
			missionListIsland.SettingMissionList();
			
			
			
			
			missionListIsland.Show(isWithAnimation);

			
			DownMoveMissionZone(isWithAnimation);   
		}
		
	}
	
	/// <summary>
	/// Returns whether a zone counts as done, given the saved progress. For the first four zones,
	/// either the group must have passed the zone's place (photon at 2, graviton at 3, gluon at 4,
	/// boson at 5) or the mission number must be 10. For example, group 3 with mission 4 gives true
	/// for PHOTON and GRAVITON and false for GLUON. DARKSPACE needs group 5 and mission 10
	/// together, and any other marker string returns false.
	/// </summary>
	bool IsFinished( int currentMission, int currentGroup, string marker)
	{
		bool isFinsh = false;
		
		if( marker == "PHOTON" )
		{
			// current_group 이 2 이상이면 true
			if( currentGroup >= 2 )
			{
				isFinsh = true;
				
			}
			// current_mission 이 10 이면 true
			else if( currentMission == 10 )
			{
				isFinsh = true;
			}
			// 모두 아니라면 false
			else
			{
				isFinsh = false;
			}
		}
		else if( marker == "GRAVITON" )
		{
			// current_group 이 3 이상이면 true
			if( currentGroup >= 3 )
			{
				
				isFinsh = true;
				
			}
			// current_mission 이 10 이면 true
			else if( currentMission == 10 )
			{
				isFinsh = true;
			}
			// 모두 아니라면 false
			else
			{
				isFinsh = false;
				
			}
		}
		else if( marker == "GLUON" )
		{
			// current_group 이 4 이상이면 true
			if( currentGroup >= 4 )
			{
				
				isFinsh = true;
				
			}
			// current_mission 이 10 이면 true
			else if( currentMission == 10 )
			{
				isFinsh = true;
			}
			// 모두 아니라면 false
			else
			{
				isFinsh = false;
				
			}
		}
		else if( marker == "BOSON" )
		{
			// current_group 이 5 이상이면 true
			if( currentGroup >= 5 )
			{
				
				isFinsh = true;
				
			}
			// current_mission 이 10 이면 true
			else if( currentMission == 10 )
			{
				isFinsh = true;
			}
			// 모두 아니라면 false
			else
			{
				isFinsh = false;
				
			}
		}
		else if( marker == "DARKSPACE" )
		{
			// current_group 이 5이고 current_mission 이 10 이면 다 깬것이므로..
			if( currentGroup == 5 && currentMission == 10 )
			{
				
				isFinsh = true;
				
			}
			else
			{
				isFinsh = false;
				
			}
		}
		
		return isFinsh;
	}	
	
	/// <summary>
	/// With animation, the container moves to y -1000 over 0.3; without it, the container jumps
	/// straight to y -1150.
	/// </summary>
	public void DownMoveMissionZone(bool _isAnimation)
	{
		if( _isAnimation )
		{
			BBActionForTime act = cp_actionManager.BBAction_MoveTo(
		                                      missionZones_DoongDoongOBJ , 0.3f, 0,new Vector3(0,-1000,0));
			
			
			act.RunAction();
		}
		else
		{
			missionZones_DoongDoongOBJ.transform.localPosition = new Vector3(0,-1150,0);
		}
		
	}
	
	/// <summary>
	/// Returns the container to the origin, either animated over 0.3 or at once.
	/// </summary>
	public void UpMoveMissionZone(bool _isAnimation)
	{

		if( _isAnimation )
		{
			BBActionForTime act = cp_actionManager.BBAction_MoveTo(
		                                      missionZones_DoongDoongOBJ , 0.3f, 0,new Vector3(0,0,0));
			
			
			act.RunAction();
		}
		else
		{
			missionZones_DoongDoongOBJ.transform.localPosition = new Vector3(0,0,0);
		}
		
	}

	

	/// <summary>
	/// Shifts the draggable panel by one 640-wide page per index step, relative to its current
	/// position: index 1 adds nothing, and index 3 moves it -1280 along x. The layer is deactivated
	/// around the move, which also runs OnDisable and then OnEnable.
	/// </summary>
	public void SetForcePositon(int _index)
	{
		this.gameObject.SetActive(false);
		
		cp_panelOfDraggingMissionZone.MoveRelative( new Vector3((_index - 1)*-640, 0 ,0));		
		
		this.gameObject.SetActive(true);
	}
	
	
	/// <summary>
	/// Only a zoomed-in state returns to the map, and it does so without animation; the back button
	/// is hidden on the way.
	/// </summary>
	public void PushedBackButton()
	{
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		if( stateOfMissionLayer ==  StateOfMissionLayer.Photon_Zoomin  ||
			stateOfMissionLayer ==  StateOfMissionLayer.Graviton_Zoomin ||
			stateOfMissionLayer ==  StateOfMissionLayer.Gluon_Zoomin ||
			stateOfMissionLayer ==  StateOfMissionLayer.Bosson_Zoomin ||
			stateOfMissionLayer ==  StateOfMissionLayer.DarkSpace_Zoomin )
		{
			ChangeState(StateOfMissionLayer.MissionZoneScrollView,false);
		}
	}

	

	/// <summary>
	/// Also hides the map's finger hint, which the island-base tutorial turned on.
	/// </summary>
	public void PushedPhotonMissionZoneZoomIn()
	{
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		ChangeState(StateOfMissionLayer.Photon_Zoomin,true);
		touchFingerOBJ.SetActive(false);
	}
	
	public void PushedGravitonMissionZoneZoomIn()
	{
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		ChangeState(StateOfMissionLayer.Graviton_Zoomin,true);
	}
		
	public void PushedGluonMissionZoneZoomIn()
	{
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		ChangeState(StateOfMissionLayer.Gluon_Zoomin,true);
	}
		
	public void PushedBossonMissionZoneZoomIn()
	{
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		ChangeState(StateOfMissionLayer.Bosson_Zoomin,true);
	}
		
	public void PushedDarkSpaceMissionZoneZoomIn()
	{
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		ChangeState(StateOfMissionLayer.DarkSpace_Zoomin,true);
	}
	
	public void PushedPvpMissionZoneZoomIn()
	{
	}

	public void PushedRcvReqHelp()
	{
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		cp_lobbySceneManager.cp_popupLayer.ShowHelpReceivePopup();
	}
		
	// tutorial
	void WhenCloseTutorialMissionInfoWindow()
	{
		// Shows the finger hint on the mission info window once its tutorial closes.
		cp_windowMissionInfo.touchFingerOBJ.SetActive(true);
	}
	
	void WhenCloseTutorialMissionIslandBase()
	{
		touchFingerOBJ.SetActive(true);
	}
	
	void WhenCloseTutorialMissionListZoom()
	{
		// Reads the last loaded island, so this handler needs a zoom-in to have set that field
		// before the tutorial closes.
		cp_CurrentShowingMissionListIsland.touchFingerOBJ.SetActive(true);
	}
}
