/*
 * Drives the lobby scene by switching which full-screen layer is visible. ChangeLayer routes a
 * StateOfLayer to one ChangeTo method. Each of those hides every loaded layer, shows or hides the
 * shared background, creates its layer on first use through LoadingPrefabLayer, passes the
 * previous state to that layer's Show, updates the bottom menu bar and finally records
 * currentLayerState. Start opens the mission layer, grants and equips starter drones when no
 * attack leader is selected, restores the mission map after a return from gameplay, and may open a
 * zone-clear reward popup. On Android and iOS, push alarms are relayed into the popup and mission
 * layers.
 */
using UnityEngine;

public class LobbySceneManager : MonoBehaviour 
{
	/// <summary>
	/// Names the lobby layers; None is the starting value of currentLayerState and is also what
	/// ChangeToStore passes to hide the bottom menu bar.
	/// </summary>
	public enum StateOfLayer
	{
		None,
		BaseLayer,
		StoreLayer,
		MissionLayer,
		DroneSelectLayer,
		PVPLayer,
		TeamEditLayer,
		DeskLayer,
	}

	/// <summary>
	/// Z offset each layer gets when it is instantiated; every constant here is 50, so all created
	/// layers share one local depth and differ only in their y offsets.
	/// </summary>
	const int DEPTH_MISSION_LAYER = 50;
	const int DEPTH_BASE_LAYER = 50;
	const int DEPTH_STORE_LAYER = 50;
	const int DEPTH_DRONESELECT_LAYER = 50;
	const int DEPTH_PVP_LAYER = 50;
	const int DEPTH_TEAMEDIT_LAYER = 50;
	const int DEPTH_DESK_LAYER = 50;

	/// <summary>
	/// Instantiated once in Start, and only when running on Android.
	/// </summary>
	public GameObject prefab_BlackEdgesForAndorid;

	public MyFaceBookManager cp_myFacebookManager;

	public BackgroundLayer cp_backgroundLayer;
	public TopInterfaceLayer cp_topInterfaceLayer;
	public BottomInterfaceLayer cp_bottomInterfaceLayer;
	public PopupLayer cp_popupLayer;
	
	/// <summary>
	/// These fields can be assigned in the Inspector; any left null are created on first use by
	/// LoadingPrefabLayer, which does nothing for a layer whose field is already set.
	/// </summary>
	public MissionLayer cp_missionLayer;
	public StoreLayer cp_storeLayer;
	public BaseLayer cp_baseLayer;
	public DroneSelectLayer cp_droneSelectLayer;
	public PVPLayer cp_pvpLayer;
	public DeskLayer cp_deskLayer;
	public TeamEditLayer cp_teamEditLayer;
	
	public WindowAttackTeamEdit cp_attackTeamEditLayer;
	public WindowDefenseTeamEdit cp_defenseTeamEditLayer;
	
	/// <summary>
	/// Each ChangeTo method passes this value to the new layer's Show before overwriting it, so the
	/// new layer learns which layer it was entered from.
	/// </summary>
	public StateOfLayer currentLayerState = StateOfLayer.None;

	public SoundManager cp_soundManager;

	private MyShared share;
	
	/// <summary>
	/// Set in Awake only on Android and iOS and null elsewhere, which is why OnEnable and OnDisable
	/// repeat the same platform test before touching it.
	/// </summary>
	PushAlarmManager cp_pushAlarmManager;

	/// <summary>
	/// Unity runs Awake before OnEnable on the same object, so on mobile cp_pushAlarmManager is
	/// already found when this subscribes.
	/// </summary>
	private void OnEnable()
	{
		if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
		{
			cp_pushAlarmManager.WhenReceivedPushAlarm += WhenReceivedPushAlarm;
		}
	}

	private void OnDisable()
	{
		if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
		{
			// The same platform test ensures the handler is removed exactly where it was added.
			cp_pushAlarmManager.WhenReceivedPushAlarm -= WhenReceivedPushAlarm;
		}
	}

	// Use this for initialization
	void Awake()
	{
		// vSync must be off for targetFrameRate to take effect; while vSync is on, Unity ignores
		// the target.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 100;
		// Expects an object tagged SoundManager in the scene; if FindWithTag returns null,
		// GetComponent throws here.
		cp_soundManager = GameObject.FindWithTag( "SoundManager" ).GetComponent<SoundManager>();

		if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
		{
			cp_pushAlarmManager = GameObject.FindWithTag("PushAlarmManager").GetComponent<PushAlarmManager>();
		}
	}

	// Use this for initialization
	void Start () 
	{
		if( Application.platform == RuntimePlatform.Android )
		{
			Instantiate( prefab_BlackEdgesForAndorid );
		}

		cp_soundManager.backMusicMainPlay();
		
		PlayerInfoData userInfo = FileDataManager.GetPlayerUserInfoData();
		string notCheckedReceiptPurchaseData = FileDataManager.Get_IAB_ReceiptNotChckedPurchaseData();
		string notCheckedReceiptSignature = FileDataManager.Get_IAB_ReceiptNotCheckedSignature();
		// Pending billing receipt data is cleared only when both stored strings are non-empty; if
		// either one is empty, both are kept.
		if( notCheckedReceiptPurchaseData != string.Empty && notCheckedReceiptSignature != string.Empty )
		{
			FileDataManager.ClearIABNotCheckedReceipt();
		}
		
		// An empty leader uuid means no attack leader is selected; both branches open the mission
		// layer, but this one first grants and equips starter drones.
		if( userInfo.uuidOfSelectedAttakLeaderDrone == string.Empty ) 
		{
			ChangeLayer( StateOfLayer.MissionLayer );
			BBDebug.Log("유저가 사용하게될 리더드론이 선택되어있지 않다");
			
			//리더드론이 한마리도 없다. 테스팅을 위해 test 블랙분 한마리 주려한다
			DroneInfoData blackbunLeaderDrone = SchemaFileManager.GetDroneInfoData(  GlobalConfig.DroneKindOf.Photon11_Leader_Blackbun, 1, 0 );
			// The new leader is stored as owned, then equipped as attack leader by the uuid of
			// that same record, so the add has to happen before the equip.
			FileDataManager.AddNewHaveLeaderDrone( blackbunLeaderDrone );
			FileDataManager.AttackTeamEdit_EquipLeaderDrone( blackbunLeaderDrone.uuid, true );
			
			DroneInfoData phantomDrone = SchemaFileManager.GetDroneInfoData(  GlobalConfig.DroneKindOf.Photon4_Phantom, 1, 0 );
			// The regular drone is likewise stored first and then handed to the attack team
			// auto-equip call by its uuid.
			FileDataManager.AddNewHaveDrone( phantomDrone );
			FileDataManager.AttackTeamEdit_AutoEquipDrone_IfEmptyPlace( phantomDrone.uuid );
		}
		else 
		{
			ChangeLayer( StateOfLayer.MissionLayer );
			BBDebug.Log("유저가 사용하게될 리더드론이 선택되어있는 상태");
			
			//최초 접속이 아니라면..
			TransitionSceneShared.SceneTraceKindOf traceOfTransition = TransitionSceneShared.shared().kindOfSceneTrace;
			// Only these three return paths from gameplay restore the mission map; any other
			// trace, such as arriving from the title, leaves the layer as ChangeLayer set it.
			if( traceOfTransition == TransitionSceneShared.SceneTraceKindOf.FromGameSceneToLobby_Exit
				|| traceOfTransition == TransitionSceneShared.SceneTraceKindOf.FromGameSceneToLobby_GameOver 
				|| traceOfTransition == TransitionSceneShared.SceneTraceKindOf.FromGameSceneToLobby_MissionClear )
			{
				// The zone enum is cast to int to pick the map position, and the matching zone is
				// then zoomed in with false as the second argument; a zone value with no branch
				// below gets the position but no zoom state.
				cp_missionLayer.SetForcePositon( (int)MyShared.shared().selectedMissionGroupForMissionPlay );
				if( MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Photon )
				{
					cp_missionLayer.ChangeState( MissionLayer.StateOfMissionLayer.Photon_Zoomin, false );
				}
				else if( MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Graviton )
				{
					cp_missionLayer.ChangeState( MissionLayer.StateOfMissionLayer.Graviton_Zoomin, false );	
				}
				else if( MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Gluon )
				{
					cp_missionLayer.ChangeState( MissionLayer.StateOfMissionLayer.Gluon_Zoomin, false );
				}
				else if( MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Boson )
				{
					cp_missionLayer.ChangeState( MissionLayer.StateOfMissionLayer.Bosson_Zoomin, false );
				}
				else if( MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.DarkSpace )
				{
					cp_missionLayer.ChangeState( MissionLayer.StateOfMissionLayer.DarkSpace_Zoomin, false );
				}
			}
			if( traceOfTransition == TransitionSceneShared.SceneTraceKindOf.FromGameSceneToLobby_PVP )
			{
				// A return from PVP places the mission map at position 0 instead.
				cp_missionLayer.SetForcePositon( 0 );
			}
		}
		
		// The zone checked is progressMissionGroupNumber minus one, cast to MissionZoneKindOf; for
		// example a value of 3 checks zone 2. A value of 1 or less skips the check.
		if( userInfo.progressMissionGroupNumber > 1 )
		{
			bool rewardReceivedOrNotCheck = FileDataManager.GetMissionZoneClearRewardReceived( (GlobalConfig.MissionZoneKindOf) (userInfo.progressMissionGroupNumber - 1) );
			if( rewardReceivedOrNotCheck == false )
			{
				// Shown on every lobby start for as long as the stored received flag for that zone
				// stays false.
				cp_popupLayer.cp_islandClearPopup.Show( (GlobalConfig.MissionZoneKindOf) (userInfo.progressMissionGroupNumber - 1) );
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// Loads the requested layer from its Resources prefab only while its field is null, parents it
	/// under this object and places it at a device-dependent y offset; later calls reuse the
	/// instance, and None or any state without a branch does nothing.
	/// </summary>
	void LoadingPrefabLayer( StateOfLayer _stateOfLayer )
	{
		if( _stateOfLayer == StateOfLayer.BaseLayer )
		{
			if( cp_baseLayer == null )
			{
				// Default offsets suit non-iPhone5 screens; is_iPhone5 swaps in another, e.g. the
				// base layer moves from -95 to 0.
				int toStandardDevicePosition = -95;
				if( MyShared.shared().is_iPhone5 == true ) //ipone5 일시 
				{
					toStandardDevicePosition = 0;
				}
				
				GameObject baseLayerObject = Instantiate( Resources.Load("Prefabs/Layers/BaseLayer/BaseLayer(@)") ) as GameObject;
				// The parent is set before localPosition so the position is measured relative to
				// the lobby object.
				baseLayerObject.transform.parent = this.gameObject.transform;
				baseLayerObject.transform.localPosition = new Vector3( 0, toStandardDevicePosition ,DEPTH_BASE_LAYER );
				cp_baseLayer = baseLayerObject.GetComponent<BaseLayer>();
			}
		}
		else if( _stateOfLayer == StateOfLayer.MissionLayer )
		{
			if( cp_missionLayer == null )
			{
				GameObject missionLayerObject = Instantiate( Resources.Load("Prefabs/Layers/MissionLayer(@)") ) as GameObject;
				missionLayerObject.transform.parent = this.gameObject.transform;
				
				// Both device branches leave the mission layer at 0.
				int toStandardDevicePosition = 0;
				if( MyShared.shared().is_iPhone5 == true ) //ipone5 일시 
				{
					toStandardDevicePosition = 0;
				}
				
				missionLayerObject.transform.localPosition = new Vector3( 0, toStandardDevicePosition, DEPTH_MISSION_LAYER );
				cp_missionLayer = missionLayerObject.GetComponent<MissionLayer>();
			}
		}
		else if( _stateOfLayer == StateOfLayer.StoreLayer )
		{
			if( cp_storeLayer == null )
			{
				int toStandardDevicePosition = -55;
				if( MyShared.shared().is_iPhone5 == true ) //ipone5 일시 
				{
					toStandardDevicePosition = 0;
				}
				
				GameObject storeLayerObject = Instantiate( Resources.Load("Prefabs/Layers/StoreLayer(@)") ) as GameObject;
				storeLayerObject.transform.parent = this.gameObject.transform;
				storeLayerObject.transform.localPosition = new Vector3( 0, toStandardDevicePosition ,DEPTH_STORE_LAYER );
				cp_storeLayer = storeLayerObject.GetComponent<StoreLayer>();
			}
		}
		else if( _stateOfLayer == StateOfLayer.DeskLayer )
		{
			if( cp_deskLayer == null )
			{
				GameObject deskLayerObject = Instantiate( Resources.Load("Prefabs/Layers/DeskLayer(@)") ) as GameObject;
				deskLayerObject.transform.parent = this.gameObject.transform;
				int toStandardDevicePosition = -125;
				if( MyShared.shared().is_iPhone5 == true ) //ipone5 일시 
				{
					toStandardDevicePosition = -40;
				}
				
				deskLayerObject.transform.localPosition = new Vector3( 0, toStandardDevicePosition , DEPTH_DESK_LAYER );
				cp_deskLayer = deskLayerObject.GetComponent<DeskLayer>();
			}
		}
		else if( _stateOfLayer == StateOfLayer.DroneSelectLayer )
		{
			if( cp_droneSelectLayer == null )
			{
				GameObject droneSelectLayerObject = Instantiate( Resources.Load("Prefabs/Layers/DroneSelectLayer(@)") ) as GameObject;
				droneSelectLayerObject.transform.parent = this.gameObject.transform;
				droneSelectLayerObject.transform.localPosition = new Vector3( 0, 0 , DEPTH_DRONESELECT_LAYER );
				cp_droneSelectLayer = droneSelectLayerObject.GetComponent<DroneSelectLayer>();
			}
		}
		else if( _stateOfLayer == StateOfLayer.PVPLayer )
		{
			if( cp_pvpLayer == null )
			{
				GameObject pvpLayerObject = Instantiate( Resources.Load("Prefabs/Layers/PVPLayer(@)") ) as GameObject;
				pvpLayerObject.transform.parent = this.gameObject.transform;
				pvpLayerObject.transform.localPosition = new Vector3( 0, 0 , DEPTH_PVP_LAYER );
				cp_pvpLayer = pvpLayerObject.GetComponent<PVPLayer>();
			}
		}
		else if( _stateOfLayer == StateOfLayer.TeamEditLayer )
		{
			if( cp_teamEditLayer == null )
			{
				// Here both device branches move the layer: -120 on iPhone5 and -152 otherwise.
				int toStandardDevicePosition = 0;
				if( MyShared.shared().is_iPhone5 == true ) //ipone5 일시 
				{
					toStandardDevicePosition = -120;
				}
				else
				{
					toStandardDevicePosition = -152;
				}
				
				GameObject teamEditLayerObject = Instantiate( Resources.Load("Prefabs/Layers/TeamEditLayer(@)") ) as GameObject;
				teamEditLayerObject.transform.parent = this.gameObject.transform;
				teamEditLayerObject.transform.localPosition = new Vector3( 0, toStandardDevicePosition , DEPTH_TEAMEDIT_LAYER );
				cp_teamEditLayer = teamEditLayerObject.GetComponent<TeamEditLayer>();
			}
		}
	}

	/// <summary>
	/// Shows an interstitial only while the shared isChartboostAD flag is true, clearing the flag
	/// first so later calls do nothing until it is set again.
	/// </summary>
	public void ShowAds()
	{
		if( MyShared.shared().isChartboostAD == true )
		{
			MyShared.shared().isChartboostAD = false;
			Chartboost.CBBinding.showInterstitial( null );
		}
	}

	/// <summary>
	/// TeamEditLayer always opens in attack team mode from here; None and unlisted values are
	/// ignored.
	/// </summary>
	public void ChangeLayer( StateOfLayer _kindOfLayer )
	{
		if( _kindOfLayer ==  StateOfLayer.BaseLayer )
		{
			ChangeToBaseLayer();
		}
		else if( _kindOfLayer == StateOfLayer.StoreLayer )
		{
			ChangeToStore();
		}
		else if( _kindOfLayer == StateOfLayer.MissionLayer )
		{
			ChangeToMissionLayer();	
		}
		else if( _kindOfLayer == StateOfLayer.DroneSelectLayer )
		{
			ChangeToDroneSelectLayer();
		}
		else if( _kindOfLayer == StateOfLayer.PVPLayer )
		{
			ChangeToPVPLayer();
		}
		else if( _kindOfLayer == StateOfLayer.DeskLayer )
		{
			ChangeToDeskLayer();
		}
		else if( _kindOfLayer == StateOfLayer.TeamEditLayer )
		{
			ChangeToTeamEdit( TeamEditLayer.StateOfTeamEditMode.AttackTeamEdit );
		}
	}

	public void ChangeToDroneSelectLayer()
	{
		// Unlike the other switches, this one leaves the bottom menu bar in whatever state the
		// previous layer set, and calls Show without the previous state.
		HideCurrentShowingLayer();
		cp_backgroundLayer.Hide();
		
		LoadingPrefabLayer( LobbySceneManager.StateOfLayer.DroneSelectLayer );
		cp_droneSelectLayer.Show( );
		//현재 레이어 정보 저장
		currentLayerState = LobbySceneManager.StateOfLayer.DroneSelectLayer;
	}

	public void ChangeToMissionLayer()
	{
		HideCurrentShowingLayer();
		// The mission layer is the only one that shows the shared background; every other switch
		// hides it.
		cp_backgroundLayer.Show();
		
		LoadingPrefabLayer( LobbySceneManager.StateOfLayer.MissionLayer );
		// Receives the previous state before it is overwritten below; on the first call from Start
		// that is None.
		cp_missionLayer.Show( currentLayerState );
		//showing off menu bar
		cp_bottomInterfaceLayer.ChangeMenuBar( LobbySceneManager.StateOfLayer.MissionLayer );
		
		//현재 레이어 정보 저장
		currentLayerState = LobbySceneManager.StateOfLayer.MissionLayer;
	}

	public void ChangeToDeskLayer()
	{
		HideCurrentShowingLayer();
		cp_backgroundLayer.Hide();
		
		LoadingPrefabLayer( LobbySceneManager.StateOfLayer.DeskLayer );
		cp_deskLayer.Show( currentLayerState );
		//showing off menu bar
		cp_bottomInterfaceLayer.ChangeMenuBar( LobbySceneManager.StateOfLayer.DeskLayer );
		
		//현재 레이어 정보 저장
		currentLayerState = LobbySceneManager.StateOfLayer.DeskLayer;
	}

	public void ChangeToBaseLayer()
	{
		HideCurrentShowingLayer();
		cp_backgroundLayer.Hide();

		LoadingPrefabLayer( LobbySceneManager.StateOfLayer.BaseLayer );
		cp_baseLayer.Show( currentLayerState );
		//showing off menu bar
		cp_bottomInterfaceLayer.ChangeMenuBar( LobbySceneManager.StateOfLayer.BaseLayer );
		
		//현재 레이어 정보 저장
		currentLayerState = LobbySceneManager.StateOfLayer.BaseLayer;
	}

	public void ChangeToPVPLayer()
	{
		HideCurrentShowingLayer();
		cp_backgroundLayer.Hide();
		
		LoadingPrefabLayer( LobbySceneManager.StateOfLayer.PVPLayer );
		cp_pvpLayer.Show( currentLayerState );
		//showing off menu bar
		cp_bottomInterfaceLayer.ChangeMenuBar( LobbySceneManager.StateOfLayer.PVPLayer );
		
		//현재 레이어 정보 저장
		currentLayerState = LobbySceneManager.StateOfLayer.PVPLayer;
	}

	public void ChangeToStore()
	{
		HideCurrentShowingLayer();
		cp_backgroundLayer.Hide();
		
		LoadingPrefabLayer( LobbySceneManager.StateOfLayer.StoreLayer );
		cp_storeLayer.Show( currentLayerState );
		//hide menu bar
		cp_bottomInterfaceLayer.ChangeMenuBar( LobbySceneManager.StateOfLayer.None );
		//현재 레이어 정보 저장
		currentLayerState = LobbySceneManager.StateOfLayer.StoreLayer;
	}

	/// <summary>
	/// Same order as the other switches, with the team edit mode forwarded to Show; ChangeLayer
	/// always passes AttackTeamEdit.
	/// </summary>
	public void ChangeToTeamEdit( TeamEditLayer.StateOfTeamEditMode _teamEditMode )
	{
		HideCurrentShowingLayer();
		cp_backgroundLayer.Hide();
		LoadingPrefabLayer( LobbySceneManager.StateOfLayer.TeamEditLayer );
		
		cp_teamEditLayer.Show( currentLayerState, _teamEditMode );
		cp_bottomInterfaceLayer.ChangeMenuBar( LobbySceneManager.StateOfLayer.TeamEditLayer );
		
		currentLayerState = LobbySceneManager.StateOfLayer.TeamEditLayer;
	}

	/// <summary>
	/// Hides every created layer rather than only the current one, so it does not rely on
	/// currentLayerState; layers never loaded are skipped.
	/// </summary>
	void HideCurrentShowingLayer()
	{
		if( cp_baseLayer != null )
		{
			cp_baseLayer.Hide();
		}
		
		if( cp_storeLayer != null )
		{
			cp_storeLayer.Hide();
		}
		
		if( cp_missionLayer != null )
		{
			cp_missionLayer.Hide();
		}

		if( cp_droneSelectLayer != null )
		{
			cp_droneSelectLayer.Hide();
		}

		if( cp_pvpLayer != null )
		{
			cp_pvpLayer.Hide();
		}

		if( cp_deskLayer != null )
		{
			cp_deskLayer.Hide();
		}

		if( cp_teamEditLayer != null )
		{
			cp_teamEditLayer.Hide();
		}
	}
	
	public void PushedRcvReqHelp()
	{
		// Opens the help receive popup without changing the current layer.
		cp_popupLayer.ShowHelpReceivePopup();
	}

	//2013-11-12 : 푸시알람을 받았을 때 매니저를 통해 이 함수를 콜한다.
	public void WhenReceivedPushAlarm( PushAlarmManager.PushAlarmData _pushData )
	{
		// Called through the push alarm manager's event on mobile; after the popup,
		// cp_missionLayer is used directly, which Start creates through ChangeLayer.
		cp_popupLayer.ShowHelpRequestReceivePopupForPushAlarm( _pushData );
		cp_missionLayer.CheckHaveReceivedHelpMessage();
	}
}
