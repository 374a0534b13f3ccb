/*
 * Holds the puzzle grid of Tile objects keyed by (column, row), builds it from random or scripted
 * layouts, turns a tile a quarter step when tapped, and works out which tiles carry power from the
 * row-0 supply tiles up to the arrive tiles on the top row. Awake must run before any tile is
 * made, because it picks the sprite collection that CreateTile hands to each tile. Most readers
 * index the grid directly, so every row, including the arrive row from CreateArriveTile, must
 * exist first. When a tap's rotation ends, CheckConnectTiles floods the grid with FindElecRoad,
 * prunes dead ends and passes a completed path to GameManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;




public class TileLayer : MonoBehaviour
{
	/// <summary>
	/// Prefab instantiated once per grid cell by CreateTile. It must carry a Tile component,
	/// because the result of GetComponent&lt;Tile&gt; is used without a null check.
	/// </summary>
	public	GameObject			prefab_Tile;
	/// <summary>
	/// Transform passed to Tile.InitTile for every created tile.
	/// </summary>
	public	GameObject			parentOBJOfTiles				= null;
	/// <summary>
	/// Parent for the zone background frame prefab that Start instantiates. It must be assigned
	/// whenever Start loads a prefab, because its transform is read at that point.
	/// </summary>
	public	GameObject			frameSetPibotOBJ				= null;

	private	GameObject			OWN_gameObject					= null;
	/// <summary>
	/// Chosen in Awake by mission zone and passed to every InitTile call. It stays null for a zone
	/// that none of the Awake branches match.
	/// </summary>
	private	tk2dSpriteCollection collectionUsingFrameSet		= null;

	/// <summary>
	/// Grid store keyed by Vector2(column, row). x runs over TILESET_GARO_COUNT columns and y over
	/// TILESET_SERO_COUNT rows. Row 0 holds the supply tiles and the last row holds the arrive
	/// tiles. Keys are always built from whole numbers, so float equality of the Vector2 keys
	/// holds. The indexer throws for a missing key, which is why most readers need a complete grid.
	/// </summary>
	private	Dictionary<Vector2,Tile>	dictOfTiles				= new Dictionary<Vector2, Tile>(6*6);

	//
	private	bool				isDragging						= false;	
	/// <summary>
	/// Read only by _ChangeAllTiles, which drops a held tile back onto the grid before rebuilding
	/// it.
	/// </summary>
	private	bool				isTilePicupDragging				= false;	//전원이 아닌 타입타일 드래그상태
	/// <summary>
	/// Set on touch down and consumed on touch up. When the tutorial rejects the touched cell,
	/// TouchDown clears it, and the following TouchUp then does nothing.
	/// </summary>
	private	Tile				selectedTouchTile				= null;
	//
	private	GameManager			cp_gameManager					= null;
	private	MyDroneTilesLayer	myDroneTilesLayer				= null;
	/// <summary>
	/// Six link animators, one per supply column 0 to 5, found under MyDroneTilesLayer in Awake.
	/// CheckConnectTiles plays the active or inactive clip on the animator of each column whose
	/// battery man can be used.
	/// </summary>
	private	tk2dSpriteAnimator	batterymanLink1					= null;
	private	tk2dSpriteAnimator	batterymanLink2					= null;
	private	tk2dSpriteAnimator	batterymanLink3					= null;
	private	tk2dSpriteAnimator	batterymanLink4					= null;
	private	tk2dSpriteAnimator	batterymanLink5					= null;
	private	tk2dSpriteAnimator	batterymanLink6					= null;
	//
	public	bool				isEnableTile					= true;
	public	bool				isRealtimeScanConnectStateForMovingTile	= false;
	//
	private	BBActionManager		cp_actionManager				= null;
	private	SoundManager		cp_soundManager					= null;
	//
	private	PlayerInfoData		playerInfo						= null;
	//튜토리얼
	private string				touchObj						= "A";
	/// <summary>
	/// Tutorial hint objects. CreateAllTileExceptArriveTileForTutorial and TouchDown move and
	/// toggle them to fixed positions as the tutorial steps A to D advance.
	/// </summary>
	public GameObject			mTouchFinger					= null;
	public GameObject			mTipBorder						= null;
	public GameObject			mTipText1						= null;
	public GameObject			mTipText2						= null;
	public GameObject			mTipText3						= null;
	




	
	#region ----------------------------------- NGUI Etc Event

	/// <summary>
	/// Subscribes to EasyTouch's static touch events, and OnDisable removes the same handlers, so a
	/// disabled or destroyed layer stops receiving touches. Every enable adds the handlers again,
	/// so the two methods must stay symmetric to avoid duplicate calls.
	/// </summary>
	void OnEnable()
	{
		EasyTouch.On_TouchUp		+=	TouchUp;
		EasyTouch.On_TouchDown		+=	TouchDown;
	}
	


	void OnDisable()
	{
		EasyTouch.On_TouchUp		-=	TouchUp;
		EasyTouch.On_TouchDown		-=	TouchDown;
	}

	#endregion
	



	/// <summary>
	/// Caches the references that every later call relies on. FindWithTag returns null when no
	/// object has the tag, so each lookup here throws if the scene lacks the GameManager,
	/// SoundManager or MyDroneTilesLayer tag.
	/// </summary>
	void Awake()
	{
		OWN_gameObject				= this.gameObject;
		cp_actionManager			= BBActionManager.shared();
		cp_gameManager				= GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		cp_soundManager				= GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
		myDroneTilesLayer			= GameObject.FindWithTag("MyDroneTilesLayer").GetComponent<MyDroneTilesLayer>();

		// The child path LinksBatteryman/LinkN must exist under MyDroneTilesLayer. FindChild
		// returns null otherwise, and the chained call throws.
		batterymanLink1				= myDroneTilesLayer.transform.FindChild("LinksBatteryman").FindChild("Link1").GetComponent<tk2dSpriteAnimator>();
		batterymanLink2				= myDroneTilesLayer.transform.FindChild("LinksBatteryman").FindChild("Link2").GetComponent<tk2dSpriteAnimator>();
		batterymanLink3				= myDroneTilesLayer.transform.FindChild("LinksBatteryman").FindChild("Link3").GetComponent<tk2dSpriteAnimator>();
		batterymanLink4				= myDroneTilesLayer.transform.FindChild("LinksBatteryman").FindChild("Link4").GetComponent<tk2dSpriteAnimator>();
		batterymanLink5				= myDroneTilesLayer.transform.FindChild("LinksBatteryman").FindChild("Link5").GetComponent<tk2dSpriteAnimator>();
		batterymanLink6				= myDroneTilesLayer.transform.FindChild("LinksBatteryman").FindChild("Link6").GetComponent<tk2dSpriteAnimator>();
		
		// 배경 캐릭터 프레임 프리팹
		if(MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Photon) {
			// Photon and Graviton load the same frame-set collection, Gluon and Boson share
			// another, and DarkSpace has its own. Instantiate creates a scene object from the
			// loaded prefab, and only its tk2dSpriteCollection is kept.
			GameObject fromPrefabSpriteCollection	= Instantiate(Resources.Load("SpriteCollection/GameScene/FrameSet/Photon_Graviton_FrameSet/SC_Pht&Grav_Frameset")) as GameObject;
			collectionUsingFrameSet			= fromPrefabSpriteCollection.GetComponent<tk2dSpriteCollection>();
		}
		else if(MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Graviton) {
			GameObject fromPrefabSpriteCollection	= Instantiate(Resources.Load("SpriteCollection/GameScene/FrameSet/Photon_Graviton_FrameSet/SC_Pht&Grav_Frameset")) as GameObject;
			collectionUsingFrameSet			= fromPrefabSpriteCollection.GetComponent<tk2dSpriteCollection>();
		}
		else if(MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Gluon) {
			GameObject fromPrefabSpriteCollection	= Instantiate(Resources.Load("SpriteCollection/GameScene/FrameSet/Gluon_Boson_Frameset/SC_Gluon&BosonFrameset")) as GameObject;
			collectionUsingFrameSet			= fromPrefabSpriteCollection.GetComponent<tk2dSpriteCollection>();
		}
		else if(MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Boson) {
			GameObject fromPrefabSpriteCollection	= Instantiate(Resources.Load("SpriteCollection/GameScene/FrameSet/Gluon_Boson_Frameset/SC_Gluon&BosonFrameset")) as GameObject;
			collectionUsingFrameSet			= fromPrefabSpriteCollection.GetComponent<tk2dSpriteCollection>();
		}
		else if(MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.DarkSpace) {
			GameObject fromPrefabSpriteCollection	= Instantiate(Resources.Load("SpriteCollection/GameScene/FrameSet/Darkspace_Frameset/SC_DarkSpaceFrameset")) as GameObject;
			collectionUsingFrameSet			= fromPrefabSpriteCollection.GetComponent<tk2dSpriteCollection>();
		}

		// Read by TouchDown to recognise the first tutorial stage.
		playerInfo						= FileDataManager.GetPlayerUserInfoData();
	}



	
	/// <summary>
	/// Adds the zone's background frame prefab under frameSetPibotOBJ. For a zone that no branch
	/// matches, nothing is created and the null check skips the parenting.
	/// </summary>
	void Start ()
	{
		// 배경 캐릭터 프레임 프리팹
		GameObject fromPrefabSpriteCollection	= null;
		
		if(MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Photon) {
			fromPrefabSpriteCollection	= Instantiate(Resources.Load("Prefabs/GameScene/TieLayerBack_FrameSets/Photon_FrameSet")) as GameObject;
		}
		else if(MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Graviton) {
			fromPrefabSpriteCollection	= Instantiate(Resources.Load("Prefabs/GameScene/TieLayerBack_FrameSets/Graviton_FrameSet")) as GameObject;
		}
		else if(MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Gluon) {
			fromPrefabSpriteCollection	= Instantiate(Resources.Load("Prefabs/GameScene/TieLayerBack_FrameSets/Gluon_FrameSet")) as GameObject;
		}
		else if(MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Boson) {
			fromPrefabSpriteCollection	= Instantiate(Resources.Load("Prefabs/GameScene/TieLayerBack_FrameSets/Boson_FrameSet")) as GameObject;
		}
		else if(MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.DarkSpace) {
			fromPrefabSpriteCollection	= Instantiate(Resources.Load("Prefabs/GameScene/TieLayerBack_FrameSets/Darkspace_FrameSet")) as GameObject;
		}
		
		
		if(fromPrefabSpriteCollection != null) {
			fromPrefabSpriteCollection.transform.parent	= frameSetPibotOBJ.transform;
		}
	}

	
	void Update ()
	{
	}



	//버젼3 이동에서 타일 교환용으로 사용된다
	private void Callback_FinishMovedTile(Tile _tile)
	{
		
		
	}








	//터치 다운
	private void TouchDown(Gesture gesture)
	{
		// Taps are ignored unless the game is in the normal tile-control state of the player's
		// turn and the layer is enabled.
		if(cp_gameManager.stateOfTurn != GameManager.StateOfTurn.MyTurn_Tile_NormalControlling || isEnableTile == false)
		{	return;	}
		
		
		if(gesture.pickObject != null)
		{
			// pickObject can be any collider, so objects without a Tile are ignored and any
			// earlier selection stays as it was.
			Tile		zTile				= gesture.pickObject.GetComponent<Tile>();
			if(zTile != null)
			{
				selectedTouchTile			= zTile;	
		

				// Only the first stage of mission group 1, mission 0, in mission mode restricts
				// which tiles may be tapped. Step A accepts cell (1,0), step B accepts (0,4) and
				// step C accepts (1,3). Each accepted tap moves the finger and hint box on to the
				// next target. A rejected tap clears selectedTouchTile, so its TouchUp neither
				// rotates nor advances the step.
				if(playerInfo.progressMissionGroupNumber == 1 && playerInfo.progressMissionNumber == 0 && cp_gameManager.currentProgressStageNumber == 1 && MyShared.shared().gameMode == GlobalConfig.GameMode.MissionMode)
				{
					if(zTile.matrixPos.x == 1 && zTile.matrixPos.y == 0) 
					{	
						if(touchObj == "A")
						{
							mTouchFinger.transform.position				= new Vector3(82, 500, -50);							
							mTipBorder.transform.position				= new Vector3(398, 238, -20);
							mTipBorder.transform.localScale				= new Vector3(424, 226, 1);
							mTipText1.SetActive(false);
							mTipText2.SetActive(true);
						}
						else
							selectedTouchTile		= null;
					}
					else if(zTile.matrixPos.x == 0 && zTile.matrixPos.y == 4)
					{	
						if(touchObj == "B")
						{
							mTouchFinger.transform.position				= new Vector3(177, 400, -50);							
							mTipBorder.transform.position				= new Vector3(305, 203, -20);
							mTipBorder.transform.localScale				= new Vector3(442, 116, 1);
							mTipText3.transform.position				= new Vector3(120, 202, -21);
							mTipText2.SetActive(false);
							mTipText3.SetActive(true);
						}
						else
							selectedTouchTile		= null;
					}
					else if(zTile.matrixPos.x == 1 && zTile.matrixPos.y == 3)
					{						
						if(touchObj == "C")
						{
							mTouchFinger.SetActive(false);
							mTipBorder.SetActive(false);
							mTipText3.SetActive(false);
						}
						else
							selectedTouchTile		= null;
					}				
					else
					{
						// In step D any tile other than the three scripted cells keeps its
						// selection. Taps on those three cells are cleared by their own branches,
						// because their step letter no longer matches.
						if(touchObj == "D")
							 return;
						
						selectedTouchTile		= null;
						return;
					}
				}
			}
		}
	}
	
	
	
	
	//터치 업 (센서돌리비로 타일 회전)
	private void TouchUp(Gesture gesture)
	{
		if(cp_gameManager.stateOfTurn != GameManager.StateOfTurn.MyTurn_Tile_NormalControlling || isEnableTile == false)
		{	return;	}


		
		// A release that ends a drag is consumed here and does not rotate anything.
		if(isDragging)
		{	
			isDragging		= false;
			return;
		}
		
		
		if(selectedTouchTile != null)
		{
			// The first accepted tap of the turn starts the countdown.
			if(cp_gameManager.isCountDownning == false)
			{	cp_gameManager.StartTimeCountDown();        }
			
			// A tile already mid-rotation is not rotated again. The selection is still cleared and
			// the tutorial step still advances below.
			if(selectedTouchTile.stateOfTile != Tile.StateOfTile.Rotation)
			{
				RotateTileBecauseClick(selectedTouchTile, (Tile _tile) => {
					//타일 회전이 끝나면 한번 잘 연결되어있는지 체크해서 잘 연결이 되있으면 연결되었다는 이펙트 보여주면서 다음턴 넘어가게하고
					//그렇지 않고 타일이 아직 회전중이면 그냥 회전만
					if(IsExistCurrentRotatingTile()) {
						BBDebug.Log("타일 회전하고난 연결체크같은거 하면안됨");
						return;
					}
					// A non-null result means some arrive tile is powered, and its tiles go to the
					// turn-change effect. The bottom links are refreshed either way.
					List<Tile>		checkedTiles			= CheckConnectTiles();
					if(checkedTiles != null) {
						StartCoroutine(cp_gameManager.ChangeTurn_MyTurnTileConnectEffect(checkedTiles));
					}
					cp_gameManager.cp_myDroneTilesLayer.CheckAndSettingBottomLinks();
				});
			}
			selectedTouchTile		= null;
			
			// The step advances after every tap that gets this far, in or out of the tutorial. In
			// the tutorial only accepted taps get here, so A→B→C→D follows the scripted cells.
			if(touchObj == "A")
				touchObj			= "B";
			else if(touchObj == "B")
				touchObj			= "C";
			else if(touchObj == "C")
				touchObj			= "D";
		}
	}




	//터치 드래그 시작
	private void TouchDragStart(Gesture gesture)
	{	
	}




	//터치 다운후 드래그 중
	private void TouchDragging(Gesture gesture)
	{		
	}





	//터치 드래그 끝남
	private void TouchDragEnd(Gesture gesture)
	{
	}
	

	
	//튜토리얼 - 타일 종류를 변경한다
	public void ChangeTileKindOf (Vector2 _matrix, Tile.KindOfTile _kindOf)
	{
		// A cell outside the grid gives null from GetTileWithMatrix and is skipped. The tile keeps
		// its power state while its kind changes.
		Tile tile = GetTileWithMatrix(_matrix);
		if (tile != null)
		{
			tile.SetTileData(_kindOf, tile.powerState);
		}
	}


	//타일을 생성한다
	public Tile CreateTile(Tile.KindOfTile _kindOfTile, Vector2 _matrix)
	{
		// Each new tile starts with power Off. dictOfTiles.Add throws ArgumentException if the
		// cell already has a tile, so a cell can be created only once unless its entry is removed
		// first.
		GameObject makingTileOBJ		= Instantiate(prefab_Tile) as GameObject;

		Tile tile						= makingTileOBJ.GetComponent<Tile>();
		tile.InitTile(parentOBJOfTiles.transform, _kindOfTile, Tile.PowerState.Off, _matrix, collectionUsingFrameSet);
		dictOfTiles.Add(_matrix, tile);
		return tile;
	}
	
	
	
	//도착 지점만 뺀 타일 생성
	public void CreateAllTileExceptArriveTileForTutorial(bool _isDirectAll, System.Action _completeAction)
	{
		// Scripted tutorial layout of six columns by five rows (rows 0 to 4), which leaves the
		// arrive row to CreateArriveTile. The finger and tip hint appear only after
		// _completeAction has run. The non-direct path uses the random coroutine, not this layout.
		if (_isDirectAll)
		{
			CreateTile(Tile.KindOfTile.Gate2_Bend_LT, new Vector2(0, 0));
			CreateTile(Tile.KindOfTile.Gate3_LBT, new Vector2(0, 1));
			CreateTile(Tile.KindOfTile.Gate3_LRT, new Vector2(0, 2));
			CreateTile(Tile.KindOfTile.Gate4, new Vector2(0, 3));
			CreateTile(Tile.KindOfTile.Gate2_Bend_LT, new Vector2(0, 4));

			CreateTile(Tile.KindOfTile.Gate3_LBR, new Vector2(1, 0));
			CreateTile(Tile.KindOfTile.Gate4, new Vector2(1, 1));
			CreateTile(Tile.KindOfTile.Gate3_LBT, new Vector2(1, 2));
			CreateTile(Tile.KindOfTile.Gate2_LR, new Vector2(1, 3));
			CreateTile(Tile.KindOfTile.Gate3_LBT, new Vector2(1, 4));

			CreateTile(Tile.KindOfTile.Gate2_LR, new Vector2(2, 0));
			CreateTile(Tile.KindOfTile.Gate3_LBR, new Vector2(2, 1));
			CreateTile(Tile.KindOfTile.Gate2_Bend_BR, new Vector2(2, 2));
			CreateTile(Tile.KindOfTile.Gate4, new Vector2(2, 3));
			CreateTile(Tile.KindOfTile.Gate2_LR, new Vector2(2, 4));

			CreateTile(Tile.KindOfTile.Gate3_LRT, new Vector2(3, 0));
			CreateTile(Tile.KindOfTile.Gate2_LR, new Vector2(3, 1));
			CreateTile(Tile.KindOfTile.Gate2_Bend_RT, new Vector2(3, 2));
			CreateTile(Tile.KindOfTile.Gate2_Bend_RT, new Vector2(3, 3));
			CreateTile(Tile.KindOfTile.Gate4, new Vector2(3, 4));

			CreateTile(Tile.KindOfTile.Gate2_Bend_RT, new Vector2(4, 0));
			CreateTile(Tile.KindOfTile.Gate2_BT, new Vector2(4, 1));
			CreateTile(Tile.KindOfTile.Gate2_LR, new Vector2(4, 2));
			CreateTile(Tile.KindOfTile.Gate3_LRT, new Vector2(4, 3));
			CreateTile(Tile.KindOfTile.Gate4, new Vector2(4, 4));

			CreateTile(Tile.KindOfTile.Gate2_Bend_LT, new Vector2(5, 0));
			CreateTile(Tile.KindOfTile.Gate4, new Vector2(5, 1));
			CreateTile(Tile.KindOfTile.Gate2_Bend_LT, new Vector2(5, 2));
			CreateTile(Tile.KindOfTile.Gate2_Bend_RT, new Vector2(5, 3));
			CreateTile(Tile.KindOfTile.Gate2_Bend_RT, new Vector2(5, 4));

			if (_completeAction != null) {
				_completeAction();
			}
			// Places the hint at the first tutorial target, (1,0). TouchDown moves it on as the
			// steps advance.
			mTouchFinger.transform.position				= new Vector3(183, 128, -50);
			mTouchFinger.SetActive(true);
			mTipBorder.transform.position				= new Vector3(338, 232, -20);
			mTipBorder.transform.localScale				= new Vector3(424, 110, 1);
			mTipBorder.SetActive(true);
			mTipText1.SetActive(true);
		}
		else
		{
			StartCoroutine(_CreateAllTileExceptArriveTile(_completeAction));
		}
	}

	/// <summary>
	/// With _isDirectAll set, fills rows 0 to TILESET_SERO_COUNT - 2 of every column at random
	/// within one frame. It then calls _completeAction before the row fix-up below, so the callback
	/// sees tiles that may still change. Otherwise the coroutine does the work over several frames
	/// and this method returns at once.
	/// </summary>
	public void CreateAllTileExceptArriveTile(bool _isDirectAll, System.Action _completeAction)
	{
		if(_isDirectAll)
		{
			for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
			{
				for(int seroIndex = 0; seroIndex < GlobalConfig.TILESET_SERO_COUNT - 1; seroIndex++)
				{
					// Row 0 draws evenly from four kinds: two bends, the LR straight and the LRT
					// three-way, one for each value 0 to 3 of Random.Range(0, 4).
					if(seroIndex == 0)		// 0번째 줄은 무조건 배터리 연결을 고려해야해서 어쩔수 없다.
					{
						int tempRandNumber		= UnityEngine.Random.Range(0, 4);	
						
						if(tempRandNumber == 0)
						{
							CreateTile(Tile.KindOfTile.Gate2_Bend_LT, new Vector2(garoIndex, seroIndex));
						}
						else if(tempRandNumber == 1)
						{
							CreateTile(Tile.KindOfTile.Gate2_Bend_RT, new Vector2(garoIndex, seroIndex));
						}
						else if(tempRandNumber == 2)
						{
							CreateTile(Tile.KindOfTile.Gate2_LR, new Vector2(garoIndex, seroIndex));
						}
						else if(tempRandNumber == 3)
						{
							CreateTile(Tile.KindOfTile.Gate3_LRT, new Vector2(garoIndex, seroIndex));
						}
					}
					else
					{
						// Random.Range(0, 100) gives 0 to 99. Values below 15 give Gate4 (15
						// values), 15 to 39 a three-way gate (25), 40 to 59 a straight (20) and 60
						// to 99 a bend (40). For example, 47 lands in the straight band, and a
						// second roll of 0 or 1 then picks BT or LR.
						int randNumber			= UnityEngine.Random.Range(0, 100);				// 정해진 % 로 타일을 생성한다 (* 1번째줄에서 빈게 너무 많으면 안되서)
						
						if(randNumber < 15)		// 15 %
						{
							CreateTile(Tile.KindOfTile.Gate4, new Vector2(garoIndex, seroIndex));
						}
						else if(randNumber < 40)	// 25 %
						{
							int tempRandNumber		= UnityEngine.Random.Range(0, 4);						// 무작위로 종류를 변경한다
							
							if(tempRandNumber == 0)
							{
								CreateTile(Tile.KindOfTile.Gate3_BRT, new Vector2(garoIndex, seroIndex));
							}
							else if(tempRandNumber == 1)
							{
								CreateTile(Tile.KindOfTile.Gate3_LBR, new Vector2(garoIndex, seroIndex));
							}
							else if(tempRandNumber == 2)
							{
								CreateTile(Tile.KindOfTile.Gate3_LBT, new Vector2(garoIndex, seroIndex));
							}
							else if(tempRandNumber == 3)
							{
								CreateTile(Tile.KindOfTile.Gate3_LRT, new Vector2(garoIndex, seroIndex));
							}
						}
						else if(randNumber < 60)	// 20 %
						{
							int tempRandNumber		= UnityEngine.Random.Range(0, 2);						// 무작위로 종류를 변경한다
							
							if(tempRandNumber == 0)
							{
								CreateTile(Tile.KindOfTile.Gate2_BT, new Vector2(garoIndex, seroIndex));
							}
							else if(tempRandNumber == 1)
							{
								CreateTile(Tile.KindOfTile.Gate2_LR, new Vector2(garoIndex, seroIndex));
							}
						}
						else if(randNumber < 100)	// 40 %
						{
							int tempRandNumber		= UnityEngine.Random.Range(0, 4);						// 무작위로 종류를 변경한다
							
							if(tempRandNumber == 0)
							{
								CreateTile(Tile.KindOfTile.Gate2_Bend_BR, new Vector2(garoIndex, seroIndex));
							}
							else if(tempRandNumber == 1)
							{
								CreateTile(Tile.KindOfTile.Gate2_Bend_LB, new Vector2(garoIndex, seroIndex));
							}
							else if(tempRandNumber == 2)
							{
								CreateTile(Tile.KindOfTile.Gate2_Bend_LT, new Vector2(garoIndex, seroIndex));
							}
							else if(tempRandNumber == 3)
							{
								CreateTile(Tile.KindOfTile.Gate2_Bend_RT, new Vector2(garoIndex, seroIndex));
							}
						}
						
					}
				}
			}
			
			
			if(_completeAction != null) {	_completeAction();		}
		}
		else
		{
			StartCoroutine(_CreateAllTileExceptArriveTile(_completeAction));
			return;
		}


		
		
		
		
		
		//한줄에 4개이상 연결되는것이 있으면 안되서 검사하고 만족안하면 다시만든다
		for(int seroIndex = 0; seroIndex < 5; seroIndex++)
		{
			int			countOfOneLine			= 9999999;
			while(countOfOneLine > 4)		// 일단 상하단 연결 카운트를 무한대로 만든다
			{
				countOfOneLine		= 0;
				for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
				{
					Tile		tile		= dictOfTiles[new Vector2(garoIndex, seroIndex)];
					if(tile.kindOf == Tile.KindOfTile.Gate2_BT || tile.kindOf == Tile.KindOfTile.NonGate)
					{
						countOfOneLine++;
					}
				}
				//만약 세로(상하단상하단)연결이 4보다 크면 다시 생성하도록 한다
				if(countOfOneLine > 4)
				{
					for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
					{
						Tile		tile		= dictOfTiles[new Vector2(garoIndex, seroIndex)];
						if(tile.kindOf == Tile.KindOfTile.Gate2_BT || tile.kindOf == Tile.KindOfTile.NonGate)
						{
							BBDebug.Log("상하단 1줄 연결이  4개이상이므로 맨처음 하단을 다른것으로 재설정한다");
							// SetTileData changes the kind of the existing tile in place, with
							// power Off.
							tile.SetTileData(Tile.KindOfTile.Gate3_LRT, Tile.PowerState.Off);
							break;
						}
					}
				}
			}
		}
	}
	
	
	
	
	//도착 지점만 뺀 타일 생성 [시간을 차지하므로 코루틴으로 처리한다]
	private IEnumerator _CreateAllTileExceptArriveTile(System.Action _completeAction)
	{
		for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
		{
			for(int seroIndex = 0; seroIndex < GlobalConfig.TILESET_SERO_COUNT - 1; seroIndex++)
			{
				if(seroIndex == 0)		// 0번째 줄은 무조건 배터리 연결을 고려해야해서 어쩔수 없다.
				{
					int tempRandNumber		= UnityEngine.Random.Range(0, 4);	

					if(tempRandNumber == 0)
					{
						CreateTile(Tile.KindOfTile.Gate2_Bend_LT, new Vector2(garoIndex, seroIndex));
					}
					else if(tempRandNumber == 1)
					{
						CreateTile(Tile.KindOfTile.Gate2_Bend_RT, new Vector2(garoIndex, seroIndex));
					}
					else if(tempRandNumber == 2)
					{
						CreateTile(Tile.KindOfTile.Gate2_LR, new Vector2(garoIndex, seroIndex));
					}
					else if(tempRandNumber == 3)
					{
						CreateTile(Tile.KindOfTile.Gate3_LRT, new Vector2(garoIndex, seroIndex));
					}
				}
				else
				{
					int randNumber			= UnityEngine.Random.Range(0, 100);				// 정해진 % 로 타일을 생성한다 (* 1번째줄에서 빈게 너무 많으면 안되서)
					
					if(randNumber < 10)		// 10 %
					{
						CreateTile(Tile.KindOfTile.Gate4, new Vector2(garoIndex, seroIndex));
					}
					else if(randNumber < 30)	// 20 %
					{
						int tempRandNumber		= UnityEngine.Random.Range(0, 4);						// 무작위로 종류를 변경한다
					
						if(tempRandNumber == 0)
						{
							CreateTile(Tile.KindOfTile.Gate3_BRT, new Vector2(garoIndex, seroIndex));
						}
						else if(tempRandNumber == 1)
						{
							CreateTile(Tile.KindOfTile.Gate3_LBR, new Vector2(garoIndex, seroIndex));
						}
						else if(tempRandNumber == 2)
						{
							CreateTile(Tile.KindOfTile.Gate3_LBT, new Vector2(garoIndex, seroIndex));
						}
						else if(tempRandNumber == 3)
						{
							CreateTile(Tile.KindOfTile.Gate3_LRT, new Vector2(garoIndex, seroIndex));
						}
					}
					else if(randNumber < 65)	// 35 %
					{
						int tempRandNumber		= UnityEngine.Random.Range(0, 2);						// 무작위로 종류를 변경한다
						
						if(tempRandNumber == 0)
						{
							CreateTile(Tile.KindOfTile.Gate2_BT, new Vector2(garoIndex, seroIndex));
						}
						else if(tempRandNumber == 1)
						{
							CreateTile(Tile.KindOfTile.Gate2_LR, new Vector2(garoIndex, seroIndex));
						}
					}
					else if(randNumber < 100)	// 40 %
					{
						int tempRandNumber		= UnityEngine.Random.Range(0, 4);						// 무작위로 종류를 변경한다
						
						if(tempRandNumber == 0)
						{
							CreateTile(Tile.KindOfTile.Gate2_Bend_BR, new Vector2(garoIndex, seroIndex));
						}
						else if(tempRandNumber == 1)
						{
							CreateTile(Tile.KindOfTile.Gate2_Bend_LB, new Vector2(garoIndex, seroIndex));
						}
						else if(tempRandNumber == 2)
						{
							CreateTile(Tile.KindOfTile.Gate2_Bend_LT, new Vector2(garoIndex, seroIndex));
						}
						else if(tempRandNumber == 3)
						{
							CreateTile(Tile.KindOfTile.Gate2_Bend_RT, new Vector2(garoIndex, seroIndex));
						}
					}
					
					yield return null;
				}
			}
		}
		
		
		// Runs before the row fix-up, as in the direct path.
		if(_completeAction != null) {	_completeAction();		}


		//한줄에 4개이상 연결되는것이 있으면 안되서 검사하고 만족안하면 다시만든다
		for(int seroIndex = 0; seroIndex < 5; seroIndex++)
		{
			int			countOfOneLine			= 9999999;
			while(countOfOneLine > 4)		// 일단 상하단 연결 카운트를 무한대로 만든다
			{
				countOfOneLine		= 0;
				for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
				{
					Tile		tile		= dictOfTiles[new Vector2(garoIndex, seroIndex)];
					if(tile.kindOf == Tile.KindOfTile.Gate2_BT || tile.kindOf == Tile.KindOfTile.NonGate)
					{
						countOfOneLine++;
					}
				}
				//만약 세로(상하단상하단)연결이 4보다 크면 다시 생성하도록 한다
				if(countOfOneLine > 4)
				{
					for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
					{
						Tile		tile		= dictOfTiles[new Vector2(garoIndex, seroIndex)];
						if(tile.kindOf == Tile.KindOfTile.Gate2_BT || tile.kindOf == Tile.KindOfTile.NonGate)
						{
							BBDebug.Log("상하단 1줄 연결이  4개이상이므로 맨처음 하단을 다른것으로 재설정한다");
							tile.SetTileData(Tile.KindOfTile.Gate3_LRT, Tile.PowerState.Off);
							break;
						}
					}
				}
			}
		}
	}




	//도착 지점 타일 생성
	public void CreateArriveTile(bool _isDirectAll, System.Action _completeAction)
	{
		// Builds the top row. Each column gets a Gate2_BT arrive tile, which becomes NonGate when
		// MyDroneTilesLayer reports that column's drone slot empty. Every tile is deactivated
		// right after creation, so the row stays hidden until other code activates it.
		if(_isDirectAll)
		{
			Debug.Log("????????? ??????????????? ????????? ????????? ???????????????");
			int		seroIndex		= GlobalConfig.TILESET_SERO_COUNT - 1;
			for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
			{
				Tile		makingTile		= CreateTile(Tile.KindOfTile.Gate2_BT, new Vector2(garoIndex, seroIndex));
				//드론타일이 빈 칸인경우 센터타일(NonGate) 로 바꿔줌
				if(garoIndex == 0 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(0) == true) {
					makingTile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
				}
				if(garoIndex == 1 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(1) == true) {
					makingTile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
				}
				if(garoIndex == 2 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(2) == true) {
					makingTile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
				}
				if(garoIndex == 3 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(3) == true) {
					makingTile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
				}
				if(garoIndex == 4 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(4) == true) {
					makingTile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
				}
				if(garoIndex == 5 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(5) == true) {
					makingTile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
				}
				makingTile.gameObject.SetActive(false);
			}
			
			if(_completeAction != null) {	_completeAction();		}
		}
		else
		{
			StartCoroutine(_CreateArriveTile(_completeAction));
		}
	}
	//
	private IEnumerator _CreateArriveTile(System.Action _completeAction)
	{
		Debug.Log("????????? ??????????????? ????????? ????????? ???????????????");
		int		seroIndex		= GlobalConfig.TILESET_SERO_COUNT - 1;
		for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
		{
			Tile		makingTile		= CreateTile(Tile.KindOfTile.Gate2_BT, new Vector2(garoIndex, seroIndex));
			//드론타일이 빈 칸인경우 센터타일(NonGate) 로 바꿔줌
			if(garoIndex == 0 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(0) == true) {
				makingTile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
			}
			if(garoIndex == 1 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(1) == true) {
				makingTile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
			}
			if(garoIndex == 2 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(2) == true) {
				makingTile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
			}
			if(garoIndex == 3 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(3) == true) {
				makingTile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
			}
			if(garoIndex == 4 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(4) == true) {
				makingTile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
			}
			if(garoIndex == 5 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(5) == true) {
				makingTile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
			}
			makingTile.gameObject.SetActive(false);
			yield return null;
		}
		
		if(_completeAction != null) {	_completeAction();		}
	}


	

	//타일 체인지 [시간이 소요되므로 코루틴으로 한다]
	public void ChangeAllTiles(System.Action _completeAction)
	{	StartCoroutine( _ChangeAllTiles(_completeAction) );			}
	//
	private IEnumerator _ChangeAllTiles(System.Action _completeAction)
	{
		
		//만약 드래그 중에 체인지 들어오면 이것까지 처리해줘야 이상없다
		//PickUp 상태에 있는 타일 놔두기
		if(selectedTouchTile != null && isTilePicupDragging)	{		EndPickUpTile(selectedTouchTile);		isTilePicupDragging = false;			}
		

		
		
		
		//모든 타일을 다시 설정
		for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
		{
			// Reuses the existing tile objects, so it needs a full grid; a missing cell makes the
			// dictionary lookup in GetTileWithMatrix throw. Each cell is reset to opaque and
			// Normal before its new kind is set with power Off.
			for(int seroIndex = 0; seroIndex < GlobalConfig.TILESET_SERO_COUNT; seroIndex++)
			{
				Tile		tile		= GetTileWithMatrix(new Vector2(garoIndex, seroIndex));
				tile.cp_sprite.color	= new Color(1, 1, 1, 1);
				ChangeTileState(Tile.StateOfTile.Normal, tile);
				if(seroIndex == 0)		// 0번째 줄은 무조건 배터리 연결을 고려해야해서 어쩔수 없다.
				{
					int tempRandNumber		= UnityEngine.Random.Range(0, 4);	
					
					if(tempRandNumber == 0)
					{
						tile.SetTileData(Tile.KindOfTile.Gate2_Bend_LT, Tile.PowerState.Off);
					}
					else if(tempRandNumber == 1)
					{
						tile.SetTileData(Tile.KindOfTile.Gate2_Bend_RT, Tile.PowerState.Off);
					}
					else if(tempRandNumber == 2)
					{
						tile.SetTileData(Tile.KindOfTile.Gate2_LR, Tile.PowerState.Off);
					}
					else if(tempRandNumber == 3)
					{
						tile.SetTileData(Tile.KindOfTile.Gate3_LRT, Tile.PowerState.Off);
					}
					yield return null;
				}
				else if(seroIndex == 5)			//도착 포인트 칸
				{
					tile.SetTileData(Tile.KindOfTile.Gate2_BT, Tile.PowerState.Off);
					//혹시 드론타일이 빈 칸인경우 도착지점이 더이상 아닌 센터타일(NonGate) 로 바꿔줌
					if(garoIndex == 0 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(0) == true) {		
						tile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
					}
					if(garoIndex == 1 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(1) == true) {		
						tile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
					}
					if(garoIndex == 2 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(2) == true) {		
						tile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
					}
					if(garoIndex == 3 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(3) == true) {		
						tile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
					}
					if(garoIndex == 4 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(4) == true) {		
						tile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
					}
					if(garoIndex == 5 && cp_gameManager.cp_myDroneTilesLayer.IsEmptyDroneTile(5) == true) {		
						tile.SetTileData(Tile.KindOfTile.NonGate, Tile.PowerState.Off);
					}
					// The arrive row is hidden again after every reset, as in CreateArriveTile.
					tile.gameObject.SetActive(false);
					yield return null;
				}
				else
				{
					// Same bands as _CreateAllTileExceptArriveTile: 0–9 Gate4, 10–29 three-way,
					// 30–64 straight, 65–99 bend.
					int randNumber		= UnityEngine.Random.Range(0, 100);
					
					if(randNumber < 10) {		//10 %
						tile.SetTileData(Tile.KindOfTile.Gate4, Tile.PowerState.Off);
					}
					else if(randNumber < 30) {	//20 %
						int tempRandNumber		= UnityEngine.Random.Range(0, 4);
						if(tempRandNumber == 0) {
							tile.SetTileData(Tile.KindOfTile.Gate3_BRT, Tile.PowerState.Off);
						}
						else if(tempRandNumber == 1)	{
							tile.SetTileData(Tile.KindOfTile.Gate3_LBR, Tile.PowerState.Off);
						}
						else if(tempRandNumber == 2)	{
							tile.SetTileData(Tile.KindOfTile.Gate3_LBT, Tile.PowerState.Off);
						}
						else if(tempRandNumber == 3)	{
							tile.SetTileData(Tile.KindOfTile.Gate3_LRT, Tile.PowerState.Off);
						}
					}
					else if(randNumber < 65) {	//35 %
						int tempRandNumber		= UnityEngine.Random.Range(0, 2);
						if(tempRandNumber == 0) {
							tile.SetTileData(Tile.KindOfTile.Gate2_BT, Tile.PowerState.Off);
						}
						else if(tempRandNumber == 1) {
							tile.SetTileData(Tile.KindOfTile.Gate2_LR, Tile.PowerState.Off);
						}
					}
					else if(randNumber < 100) {	//40 %
						int tempRandNumber		= UnityEngine.Random.Range(0, 4);
						if(tempRandNumber == 0) {
							tile.SetTileData(Tile.KindOfTile.Gate2_Bend_BR, Tile.PowerState.Off);
						}
						else if(tempRandNumber == 1) {
							tile.SetTileData(Tile.KindOfTile.Gate2_Bend_LB, Tile.PowerState.Off);
						}
						else if(tempRandNumber == 2) {
							tile.SetTileData(Tile.KindOfTile.Gate2_Bend_LT, Tile.PowerState.Off);
						}
						else if(tempRandNumber == 3) {
							tile.SetTileData(Tile.KindOfTile.Gate2_Bend_RT, Tile.PowerState.Off);
						}
					}
					
					
					yield return null;
				}
			}
		}
		
		
		//한줄에 4개이상 연결되는것이 있으면 안되서 검사하고 만족안하면 다시만든다
		for(int seroIndex = 0; seroIndex < 5; seroIndex++)
		{
			int			countOfOneLine			= 9999999;
			while(countOfOneLine > 4)		// 일단 상하단 연결 카운트를 무한대로 만든다
			{
				countOfOneLine		= 0;
				for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
				{
					Tile		tile		= dictOfTiles[new Vector2(garoIndex, seroIndex)];
					if(tile.kindOf == Tile.KindOfTile.Gate2_BT || tile.kindOf == Tile.KindOfTile.NonGate)
					{
						countOfOneLine++;
					}
				}
				//만약 세로(상하단상하단)연결이 4보다 크면 다시 생성하도록 한다
				if(countOfOneLine > 4)
				{
					for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
					{
						Tile		tile		= dictOfTiles[new Vector2(garoIndex, seroIndex)];
						if(tile.kindOf == Tile.KindOfTile.Gate2_BT || tile.kindOf == Tile.KindOfTile.NonGate)
						{
							BBDebug.Log("상하단 1줄 연결이  4개이상이므로 맨처음 하단을 다른것으로 재설정한다");
							tile.SetTileData(Tile.KindOfTile.Gate3_LRT, Tile.PowerState.Off);
							break;
						}
					}
				}
			}
		}
		
		
		//타일 셋업 완료
		if(_completeAction != null) {	_completeAction();		}
	}
	
	
	//타일을 클릭하면 회전하도록 한다
	public void RotateTileBecauseClick(Tile _tile, System.Action<Tile> _Evt_finishRotationAction)
	{
		//사운드
		cp_soundManager.effecTileRotate();

		
		//이펙트
		cp_gameManager.cp_effectManager.StartTileRotateEffect(_tile.transform.localPosition + new Vector3(0, 0, -100f));
		
		
		//모든 종류의 "연결 게이트 상황"
		_tile.SetPowerState(Tile.PowerState.Off);
		
		
		//타일회전
		Tile.KindOfTile		nextKindOfTile			= Tile.KindOfTile.Gate2_Bend_LB;
		// Rotation table. Bends go BR→LB→LT→RT→BR, straights swap BT↔LR, and three-ways go
		// BRT→LBR→LBT→LRT→BRT. Gate4 maps to itself and NonGate becomes BT. Any kind not listed
		// falls back to the starting value Gate2_Bend_LB. The new kind is applied only when the
		// animation ends.
		if(_tile.kindOf == Tile.KindOfTile.Gate2_Bend_BR) {	nextKindOfTile = Tile.KindOfTile.Gate2_Bend_LB;	}
		else if(_tile.kindOf == Tile.KindOfTile.Gate2_Bend_LB) {	nextKindOfTile = Tile.KindOfTile.Gate2_Bend_LT;	}
		else if(_tile.kindOf == Tile.KindOfTile.Gate2_Bend_LT) {	nextKindOfTile = Tile.KindOfTile.Gate2_Bend_RT; }
		else if(_tile.kindOf == Tile.KindOfTile.Gate2_Bend_RT) { nextKindOfTile = Tile.KindOfTile.Gate2_Bend_BR; }
		else if(_tile.kindOf == Tile.KindOfTile.Gate2_BT) { nextKindOfTile = Tile.KindOfTile.Gate2_LR; }
		else if(_tile.kindOf == Tile.KindOfTile.Gate2_LR) { nextKindOfTile = Tile.KindOfTile.Gate2_BT; }
		else if(_tile.kindOf == Tile.KindOfTile.NonGate) { nextKindOfTile = Tile.KindOfTile.Gate2_BT; }
		else if(_tile.kindOf == Tile.KindOfTile.Gate3_BRT) { nextKindOfTile = Tile.KindOfTile.Gate3_LBR; }
		else if(_tile.kindOf == Tile.KindOfTile.Gate3_LBR) { nextKindOfTile = Tile.KindOfTile.Gate3_LBT; }
		else if(_tile.kindOf == Tile.KindOfTile.Gate3_LBT) { nextKindOfTile = Tile.KindOfTile.Gate3_LRT; }
		else if(_tile.kindOf == Tile.KindOfTile.Gate3_LRT) { nextKindOfTile = Tile.KindOfTile.Gate3_BRT; }
		else if(_tile.kindOf == Tile.KindOfTile.Gate4) { nextKindOfTile = Tile.KindOfTile.Gate4; }

		
		// Marks the tile as rotating, which TouchUp and IsExistCurrentRotatingTile check. It is
		// enlarged to 1.4 and brought 1 unit nearer in z during a 0.1 s quarter turn of -90° about
		// z. The completion callback sets the new kind with the power state set Off above,
		// restores state and scale, runs the caller's callback, and only then undoes the z offset.
		_tile.stateOfTile		= Tile.StateOfTile.Rotation;
		_tile.transform.localScale			= new Vector3(1.4f, 1.4f, 0);
		BBActionForTime		zTask			= cp_actionManager.BBAction_RotateBy(_tile.gameObject, 0.1f, 0, new Vector3(0, 0, -90f), EaseType.EaseInOutQuad) ;
		_tile.transform.Translate(new Vector3(0, 0, -1f));
		zTask.completeCallback				+= ()=>
		{
			//회전이 끝나면 다음 타일 데이터로 세팅해준다
			_tile.SetTileData(nextKindOfTile, _tile.powerState);
			_tile.stateOfTile				= Tile.StateOfTile.Normal;
			_tile.transform.localScale		= new Vector3(1f, 1f, 1f);
			if(_Evt_finishRotationAction != null)
			{	_Evt_finishRotationAction(_tile);				}
			else
			{	Debug.LogError("지역변수로 세팅한 이벤트가 없다 ㅡㅡ?");			}
			
			_tile.transform.Translate(new Vector3(0, 0, 1f));
		};
		zTask.RunAction();
	}




	//타일이 현재 회전중인가?
	public bool IsExistCurrentRotatingTile()
	{
		// Scans every existing cell and returns true at the first tile in the Rotation state. It
		// returns false when there is none, including on an empty grid.
		bool			aResult				= false;
		for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
		{
			for(int seroIndex = 0; seroIndex < GlobalConfig.TILESET_SERO_COUNT; seroIndex++)
			{
				if(dictOfTiles.ContainsKey(new Vector2(garoIndex, seroIndex)))
				{
					Tile		tile		= dictOfTiles[new Vector2(garoIndex, seroIndex)];
					if(tile.stateOfTile == Tile.StateOfTile.Rotation)
					{	return true;		}
				}
			}
		}
		return aResult;
	}




	//도착지 타일을 모두 리스트에 담아서 준다
	public List<Tile> GetAllArriveTiles()
	{
		// Indexes every cell directly, so the grid must be complete. Arrive-type tiles are
		// collected column by column, bottom to top within each column.
		List<Tile>		aResult		= new List<Tile>();
		
		for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
		{
			for(int seroIndex = 0; seroIndex < GlobalConfig.TILESET_SERO_COUNT; seroIndex++)
			{
				Tile		tile		= dictOfTiles[new Vector2(garoIndex, seroIndex)];
				if(tile.typeOfTile == Tile.TypeOfTile.ArriveTile)
				{
					aResult.Add(tile);
				}
			}
		}
		return aResult;
	}
	
	
	
	
	//두 타일이 서로 연결되어있는지 체크
	public bool IsConnectEachOtherTile(Tile _tile1, Tile _tile2)
	{
		// Checks adjacent cells only. When tile1 is just left of tile2, tile1's right gate and
		// tile2's left gate must both be open; the other three sides work the same way, with
		// larger y as the top. Diagonal, distant or equal positions return false.
		bool		aResult		= false;
		
		if(_tile1.matrixPos.x == _tile2.matrixPos.x - 1 && _tile1.matrixPos.y == _tile2.matrixPos.y)
		{
			if(_tile1.isOpenGateRight && _tile2.isOpenGateLeft)
				return true;
		}
		else if(_tile1.matrixPos.x == _tile2.matrixPos.x + 1 && _tile1.matrixPos.y == _tile2.matrixPos.y)
		{
			if(_tile1.isOpenGateLeft && _tile2.isOpenGateRight)
				return true;
		}
		else if(_tile1.matrixPos.x == _tile2.matrixPos.x && _tile1.matrixPos.y == _tile2.matrixPos.y - 1)
		{
			if(_tile1.isOpenGateTop && _tile2.isOpenGateBottom)
				return true;
		}
		else if(_tile1.matrixPos.x == _tile2.matrixPos.x && _tile1.matrixPos.y == _tile2.matrixPos.y + 1)
		{
			if(_tile1.isOpenGateBottom && _tile2.isOpenGateTop)
				return true;
		}
		return aResult;
	}

	//전체 타일을 리스트로 준다
	public List<Tile> GetAllTiles()
	{
		// Order is column by column, with rows ascending within a column. It throws if any cell is
		// missing.
		List<Tile>		aResult		= new List<Tile>();

		for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
		{
			for(int seroIndex = 0; seroIndex < GlobalConfig.TILESET_SERO_COUNT; seroIndex++)
			{
				Tile		tile		= dictOfTiles[new Vector2(garoIndex, seroIndex)];
				aResult.Add(tile);
			}
		}	
		return aResult;
	}
	
	
	
	//타일을 움직임 상태나 회전상태로 만들 수 있는 함수
	private void ChangeTileState(Tile.StateOfTile _stateOfTile, Tile _tile)
	{
		// Normal restores unit x/y scale and full opacity. PickUp multiplies the current scale by
		// 1.3 and sets alpha to 0.4, so applying PickUp twice without Normal in between gives
		// 1.69. Moving changes only the state field.
		_tile.stateOfTile		= _stateOfTile;
		if(_tile.stateOfTile == Tile.StateOfTile.Normal)
		{
			_tile.cp_sprite.scale		= new Vector3(1, 1, _tile.cp_sprite.scale.z);
			_tile.cp_sprite.color		= new Color(1, 1, 1, 1);
		}
		else if(_tile.stateOfTile == Tile.StateOfTile.Moving)
		{
		}
		else if(_tile.stateOfTile == Tile.StateOfTile.PickUp)
		{
			_tile.cp_sprite.scale		= new Vector3(_tile.cp_sprite.scale.x * 1.3f, _tile.cp_sprite.scale.y * 1.3f, _tile.cp_sprite.scale.z);
			_tile.cp_sprite.color		= new Color(1, 1, 1, 0.4f);
		}
	}
	
	
	
	
	//타일을 픽업하면 가장 위쪽으로 보여주도록 한다
	private void StartPickUpTile(Tile _pickUpTile, Vector3 _startWorldPos)
	{
		//타일 picup 소리
		cp_soundManager.effectTileChange();
		// Keeps the tile's y, takes x from the start point, and moves it to the pickup depth so it
		// draws above the grid.
		_pickUpTile.transform.position		= new Vector3(_startWorldPos.x, _pickUpTile.transform.position.y, (float)GlobalConfig.DEPTH__GAMESCENE_TILESET_WHEN_PICKUP);
		ChangeTileState(Tile.StateOfTile.PickUp, _pickUpTile);
	}
	
	
	//타일을 움직이면 거리만큼 자르르 움직이도록 한다
	private void MoveTilesBecausePickupTileMoving(Vector2 _matrixOfWillPickupTilePos, Tile _pickupTile)
	{
		// Shifts the tiles between the held tile and the target one cell along the held tile's
		// row, then stores the held tile at the target. The indexer throws for a target outside
		// the grid. A target holding the held tile itself, or a target with the same x, leaves
		// everything unchanged.
		Tile		positionMatchedTile		= dictOfTiles[_matrixOfWillPickupTilePos];
		//만약 픽업된 타일의 위치와 현재 픽업된 타일의 위치가 같으면 그냥 끝
		if(positionMatchedTile == null || positionMatchedTile.stateOfTile == Tile.StateOfTile.PickUp)
		{	return;		}
		

		Vector2		matrixOfPickupTile			= _pickupTile.matrixPos;
		bool		isMoveRight					= false;
		
		//픽업타일이 가고자하는 위치쪽에 타일이 놓여진다
		if(matrixOfPickupTile.x - _matrixOfWillPickupTilePos.x > 0)		{		isMoveRight		= true;		}
		else if(matrixOfPickupTile.x - _matrixOfWillPickupTilePos.x < 0){		isMoveRight		= false;	}
		else {	return;		}
		
		//가운데 현재 픽업된 타일이 있는 차례줄의 중간 타일을 다 움직여줌
		if(isMoveRight)
		{
			// Example: held tile at x=4, target x=1, gives isMoveRight and three passes, moving
			// the tiles at 3, 2 and 1 to 4, 3 and 2. The first pass removes the held tile's own
			// entry at 4 before adding the tile from 3. Each target key is removed before Add, and
			// key 1 is left free for the held tile.
			for(int count = 0; count < Mathf.Abs(matrixOfPickupTile.x - _matrixOfWillPickupTilePos.x); count++)
			{
				Tile		tile			= dictOfTiles[new Vector2(matrixOfPickupTile.x - 1 - count, matrixOfPickupTile.y)];
				dictOfTiles.Remove(tile.matrixPos);
				
				tile.matrixPos				= tile.matrixPos + new Vector2(1, 0);
				dictOfTiles.Remove(tile.matrixPos);
				
				dictOfTiles.Add(tile.matrixPos, tile);
				Vector2		worldPosOfChanged	= GetMatrixPosToWorldPos(tile.matrixPos);
				tile.MoveTo(worldPosOfChanged, 0.05f);
			}
		}
		else
		{
			// Mirror case: each tile to the right of the held tile, up to the target, moves one
			// cell left.
			for(int count = 0; count < Mathf.Abs(matrixOfPickupTile.x - _matrixOfWillPickupTilePos.x); count++)
			{
				Tile		tile			= dictOfTiles[new Vector2(matrixOfPickupTile.x + 1 + count, matrixOfPickupTile.y)];
				dictOfTiles.Remove(tile.matrixPos);
				
				tile.matrixPos				= tile.matrixPos + new Vector2(-1, 0);
				dictOfTiles.Remove(tile.matrixPos);
				
				dictOfTiles.Add(tile.matrixPos, tile);
				Vector2		worldPosOfChanged	= GetMatrixPosToWorldPos(tile.matrixPos);
				tile.MoveTo(worldPosOfChanged, 0.05f);
			}
		}

		//픽업된 매트릭스 타일을 담아준 후 타일 사전에 저장한다	// * 가운데 타일이 있을시 오류(out of range) 가 남으로 try-catch로 처리해줬다.
		try
		{
			// matrixPos is set before Add. If Add throws because the key is taken, the exception
			// is only logged, and the tile keeps the new matrixPos with no dictionary entry.
			_pickupTile.matrixPos		= _matrixOfWillPickupTilePos;
			dictOfTiles.Add(_matrixOfWillPickupTilePos, _pickupTile);
		}
		catch(System.Exception)
		{
			Debug.Log("!!! : " + _matrixOfWillPickupTilePos);
		}
	}




	//픽업된 타일을 놓으면 타일의 바닥위치에 놓여뜨리도록 한다
	private void EndPickUpTile(Tile _pickUpTile)
	{
		// Snaps the held tile to the centre of the cell its matrixPos now names, at the base
		// tileset depth, and restores its normal look.
		Vector2		endWorldPosOfTile		= GetMatrixPosToWorldPos(_pickUpTile.matrixPos);	// 픽업된 타일의 레이어에서의 매트릭스 를 이용한다
		_pickUpTile.transform.position		= new Vector3(endWorldPosOfTile.x, endWorldPosOfTile.y, (float)GlobalConfig.DEPTH__GAMESCENE_TILESET);
		ChangeTileState(Tile.StateOfTile.Normal, _pickUpTile);
	}
	
	
	//타일이 놓여질 월드 좌표를 매트릭스 값으로 알려주도록 한다
	public Vector2 GetWorldPosToMatrixPos(Vector2 _worldPos)
	{
		// Returns (-1,-1) for points outside the grid. TILESET_FIRSTPOS is a cell centre (see
		// GetMatrixPosToWorldPos), so subtracting half an interval gives the grid's lower-left
		// corner. The offset and the interval are both cut to whole numbers before dividing. With
		// a first centre x of 100 and an interval of 80, firstPos.x is 60, and x = 230 gives 170 /
		// 80 = 2.
		Vector2		aResult		= new Vector2(-1.0f, -1.0f);
		
		Vector2		firstPos	= new Vector2(GlobalConfig.TILESET_FIRSTPOS.x - GlobalConfig.TILESET_INTERVAL_GARO/2.0f, 
											  GlobalConfig.TILESET_FIRSTPOS.y - GlobalConfig.TILESET_INTERVAL_SERO/2.0f);
		
		//만약 타일의 영역을 벗어나는 곳이면 타일이 이동불가능하다는 뜻으로 -1을 결과값에 담아준다
		if(_worldPos.x < firstPos.x ||
		   _worldPos.x > firstPos.x + GlobalConfig.TILESET_INTERVAL_GARO * GlobalConfig.TILESET_GARO_COUNT ||
		   _worldPos.y < firstPos.y ||
		   _worldPos.y > firstPos.y + GlobalConfig.TILESET_INTERVAL_SERO * GlobalConfig.TILESET_SERO_COUNT)
		{
			aResult.Set(-1.0f, -1.0f);
		}
		else
		{
			int		garoIndex		= (int)(_worldPos.x - firstPos.x) / (int)GlobalConfig.TILESET_INTERVAL_GARO;
			int		seroIndex		= (int)(_worldPos.y - firstPos.y) / (int)GlobalConfig.TILESET_INTERVAL_SERO;
			aResult.Set((float)garoIndex, (float)seroIndex);
		}

		return aResult;
	}


	//매핑에 대한 좌표값 구하기
	public Vector2 GetMatrixPosToWorldPos(Vector2 _matrix)
	{
		Vector2		aResult		= new Vector2();
		// A cell's centre is the first centre plus one interval per index. With the same figures,
		// column 2 gives 100 + 80·2 = 260, which the method above maps back to 2.
		aResult.x				= GlobalConfig.TILESET_FIRSTPOS.x + GlobalConfig.TILESET_INTERVAL_GARO * _matrix.x;
		aResult.y				= GlobalConfig.TILESET_FIRSTPOS.y + GlobalConfig.TILESET_INTERVAL_SERO * _matrix.y;
	
		return aResult;
	}
	
	
	
	
	//모든 타일의 상황을 확인해서 연결되어있는지 없는지 값으로 반환해주도록 한다 [흐름에 따른 라인 연결상황을 체크한다!] 핵심함수
	public List<Tile> CheckConnectTiles()
	{
		//모든 타일을 통해 맨 위부터 맨아래까지 연결되었나 체크하고 그 경로를 수치화 시킨후에
		//해당 수치화된 경로에 타일을 각각 담아온다
		bool[,] boolArray0	= new bool[GlobalConfig.TILESET_GARO_COUNT, GlobalConfig.TILESET_SERO_COUNT];
		// One flag grid per supply column 0 to 5 records which cells FindElecRoad reached from
		// that column, and boolArrayAll is their union. Fresh arrays start all false.
		bool[,] boolArray1	= new bool[GlobalConfig.TILESET_GARO_COUNT, GlobalConfig.TILESET_SERO_COUNT];
		bool[,] boolArray2	= new bool[GlobalConfig.TILESET_GARO_COUNT, GlobalConfig.TILESET_SERO_COUNT];
		bool[,] boolArray3	= new bool[GlobalConfig.TILESET_GARO_COUNT, GlobalConfig.TILESET_SERO_COUNT];
		bool[,] boolArray4	= new bool[GlobalConfig.TILESET_GARO_COUNT, GlobalConfig.TILESET_SERO_COUNT];
		bool[,] boolArray5	= new bool[GlobalConfig.TILESET_GARO_COUNT, GlobalConfig.TILESET_SERO_COUNT];
		bool[,] boolArrayAll	= new bool[GlobalConfig.TILESET_GARO_COUNT, GlobalConfig.TILESET_SERO_COUNT];


		
		//도착 지점 타일들 초기화
		for(int count = 0; count < GlobalConfig.TILESET_GARO_COUNT; count++)
		{
			// Arrive tiles forget their nearest supply and get distance 99999, so any path
			// FindElecRoad walks records a smaller depth.
			Tile arriveTile = dictOfTiles[new Vector2(count, GlobalConfig.TILESET_SERO_COUNT - 1)];
			arriveTile.cp_SupplyTileConnectWithMe = null;
			arriveTile.distanceBetweenSupplyAndArrive = 99999;
		}


		//도착지점 충전된 리스트 초기화
		for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
		{
			// Each supply tile's charged list is rebuilt below, so entries from the previous check
			// are cleared first.
			Tile tile = dictOfTiles[new Vector2(garoIndex, 0)];
			tile.arrayOfChargedTilesFromSupplyTile.Clear();
		}
		
		
		//*중요 = 만약 베터리맨이 작업중이지 않으면 무조건 연결이 되지 않는다. 그치 않고 만약 배터리맨이 작업중이더라도 타일 간의 연결 상황에 따라 확인해줘야 한다.
		if(cp_gameManager.cp_batterymanLayer.GetBatteryManIsCanUse(0) == true)
		{
			// A column is flooded only when its battery man can be used and its row-0 tile opens
			// downward toward the battery. The link animator shows which case holds. When the
			// battery man cannot be used, the animator is left as it was.
			Tile connectStartTile		= dictOfTiles[new Vector2(0, 0)];
			if(connectStartTile.isOpenGateBottom == true) {
				batterymanLink1.Play("DroneTiles_Link_Active");
				//일단 연결이 시작되는 시작 타일을 타고 옆에 연결된 애들을 계속 타고나가며 박스를 채운다
				FindElecRoad(connectStartTile, null, connectStartTile, boolArray0, 0);		// 0 depth
			}
			else {
				batterymanLink1.Play("DroneTiles_Link_Deactive");
				// The array was just allocated and is already all false, and Initialize leaves a
				// bool array unchanged.
				boolArray0.Initialize();		// 회전하는 등의 상황이면 닫혀있는 상황의 연결타일들을 초기화시키기위해 모조리 false로 해준다
			}
		}
		else
		{
			boolArray0.Initialize();		// 회전하는 등의 상황이면 닫혀있는 상황의 연결타일들을 초기화시키기위해 모조리 false로 해준다
		}

		if(cp_gameManager.cp_batterymanLayer.GetBatteryManIsCanUse(1) == true)
		{
			Tile connectStartTile		= dictOfTiles[new Vector2(1, 0)];
			if(connectStartTile.isOpenGateBottom == true) {
				batterymanLink2.Play("DroneTiles_Link_Active");
				FindElecRoad(connectStartTile, null, connectStartTile, boolArray1, 0);		// 0 depth
			}
			else {
				batterymanLink2.Play("DroneTiles_Link_Deactive");
				boolArray1.Initialize();		// 회전하는 등의 상황이면 닫혀있는 상황의 연결타일들을 초기화시키기위해 모조리 false로 해준다
			}
		}
		else
		{
			boolArray1.Initialize();		// 회전하는 등의 상황이면 닫혀있는 상황의 연결타일들을 초기화시키기위해 모조리 false로 해준다
		}
		
		if(cp_gameManager.cp_batterymanLayer.GetBatteryManIsCanUse(2) == true)
		{
			Tile connectStartTile		= dictOfTiles[new Vector2(2, 0)];
			if(connectStartTile.isOpenGateBottom == true) {
				batterymanLink3.Play("DroneTiles_Link_Active");
				FindElecRoad(connectStartTile, null, connectStartTile, boolArray2, 0);		// 0 depth
			}
			else {
				batterymanLink3.Play("DroneTiles_Link_Deactive");
				boolArray2.Initialize();		// 회전하는 등의 상황이면 닫혀있는 상황의 연결타일들을 초기화시키기위해 모조리 false로 해준다
			}
		}
		else
		{
			boolArray2.Initialize();		// 회전하는 등의 상황이면 닫혀있는 상황의 연결타일들을 초기화시키기위해 모조리 false로 해준다
		}
		
		if(cp_gameManager.cp_batterymanLayer.GetBatteryManIsCanUse(3) == true)
		{
			Tile connectStartTile		= dictOfTiles[new Vector2(3, 0)];
			if(connectStartTile.isOpenGateBottom == true) {
				batterymanLink4.Play("DroneTiles_Link_Active");
				FindElecRoad(connectStartTile, null, connectStartTile, boolArray3, 0);		// 0 depth
			}
			else {
				batterymanLink4.Play("DroneTiles_Link_Deactive");
				boolArray3.Initialize();		// 회전하는 등의 상황이면 닫혀있는 상황의 연결타일들을 초기화시키기위해 모조리 false로 해준다
			}
		}
		else
		{
			boolArray3.Initialize();		// 회전하는 등의 상황이면 닫혀있는 상황의 연결타일들을 초기화시키기위해 모조리 false로 해준다
		}
		
		if(cp_gameManager.cp_batterymanLayer.GetBatteryManIsCanUse(4) == true)
		{
			Tile connectStartTile		= dictOfTiles[new Vector2(4, 0)];
			if(connectStartTile.isOpenGateBottom == true) {
				batterymanLink5.Play("DroneTiles_Link_Active");
				FindElecRoad(connectStartTile, null, connectStartTile, boolArray4, 0);		// 0 depth
			}
			else {
				batterymanLink5.Play("DroneTiles_Link_Deactive");
				boolArray4.Initialize();		// 회전하는 등의 상황이면 닫혀있는 상황의 연결타일들을 초기화시키기위해 모조리 false로 해준다
			}
		}
		else
		{
			boolArray4.Initialize();		// 회전하는 등의 상황이면 닫혀있는 상황의 연결타일들을 초기화시키기위해 모조리 false로 해준다
		}
		
		if(cp_gameManager.cp_batterymanLayer.GetBatteryManIsCanUse(5) == true) {
			Tile connectStartTile		= dictOfTiles[new Vector2(5, 0)];
			if(connectStartTile.isOpenGateBottom == true) {
				batterymanLink6.Play("DroneTiles_Link_Active");
				FindElecRoad(connectStartTile, null, connectStartTile, boolArray5, 0);		// 0 depth
			}
			else {
				batterymanLink6.Play("DroneTiles_Link_Deactive");
				boolArray5.Initialize();		// 회전하는 등의 상황이면 닫혀있는 상황의 연결타일들을 초기화시키기위해 모조리 false로 해준다
			}
		}
		else {
			boolArray5.Initialize();		// 회전하는 등의 상황이면 닫혀있는 상황의 연결타일들을 초기화시키기위해 모조리 false로 해준다
		}
		

		//포문을 돌며 각 connected 상황들 중 하나라도 연결되었으면 연결되었다고 표시한다
		for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++) {
			for(int seroIndex = 0; seroIndex < GlobalConfig.TILESET_SERO_COUNT; seroIndex++) {
				// A cell counts as powered when any supply reached it.
				boolArrayAll[garoIndex, seroIndex]	= boolArray0[garoIndex, seroIndex] | boolArray1[garoIndex, seroIndex] | boolArray2[garoIndex, seroIndex] | boolArray3[garoIndex, seroIndex] | boolArray4[garoIndex, seroIndex] | boolArray5[garoIndex, seroIndex];
			}
		}


		//연결이 되어있으면 드론이 충전이 되어가므로 충전이 되어있는 타일 리스트를 만들어준다
		//만약 연결은 되었지만 배터리 셀 끝에 연결안되서 충전되지 않은 상황도 존재하기때문에 배터리 충전 여부도 체크해준다
		if(cp_gameManager.cp_batterymanLayer.GetBatteryManIsCanUse(0) == true && boolArrayAll[0, 0] == true) {
			Tile batteryTile	= dictOfTiles[new Vector2(0, 0)];
			for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++) {
				for(int seroIndex = 0; seroIndex < GlobalConfig.TILESET_SERO_COUNT; seroIndex++) {
					if(boolArray0[garoIndex, seroIndex] == true) {
						Tile	aChargedTileFromSupplyTile	= dictOfTiles[new Vector2(garoIndex, seroIndex)];
						batteryTile.arrayOfChargedTilesFromSupplyTile.Add(aChargedTileFromSupplyTile);
					}
				}
			}
		}
		if(cp_gameManager.cp_batterymanLayer.GetBatteryManIsCanUse(1) == true && boolArrayAll[1, 0] == true) {
			Tile batteryTile	= dictOfTiles[new Vector2(1, 0)];
			for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++) {
				for(int seroIndex = 0; seroIndex < GlobalConfig.TILESET_SERO_COUNT; seroIndex++) {
					if(boolArray1[garoIndex, seroIndex] == true) {
						Tile	aChargedTileFromSupplyTile	= dictOfTiles[new Vector2(garoIndex, seroIndex)];
						batteryTile.arrayOfChargedTilesFromSupplyTile.Add(aChargedTileFromSupplyTile);
					}
				}
			}
		}
		if(cp_gameManager.cp_batterymanLayer.GetBatteryManIsCanUse(2) == true && boolArrayAll[2, 0] == true) {
			Tile batteryTile	= dictOfTiles[new Vector2(2, 0)];
			for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++) {
				for(int seroIndex = 0; seroIndex < GlobalConfig.TILESET_SERO_COUNT; seroIndex++) {
					if(boolArray2[garoIndex, seroIndex] == true) {
						Tile	aChargedTileFromSupplyTile	= dictOfTiles[new Vector2(garoIndex, seroIndex)];
						batteryTile.arrayOfChargedTilesFromSupplyTile.Add(aChargedTileFromSupplyTile);
					}
				}
			}
		}
		if(cp_gameManager.cp_batterymanLayer.GetBatteryManIsCanUse(3) == true && boolArrayAll[3, 0] == true) {
			Tile batteryTile	= dictOfTiles[new Vector2(3, 0)];
			for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++) {
				for(int seroIndex = 0; seroIndex < GlobalConfig.TILESET_SERO_COUNT; seroIndex++) {
					if(boolArray3[garoIndex, seroIndex] == true) {
						Tile	aChargedTileFromSupplyTile	= dictOfTiles[new Vector2(garoIndex, seroIndex)];
						batteryTile.arrayOfChargedTilesFromSupplyTile.Add(aChargedTileFromSupplyTile);
					}
				}
			}
		}
		if(cp_gameManager.cp_batterymanLayer.GetBatteryManIsCanUse(4) == true && boolArrayAll[4, 0] == true) {
			Tile batteryTile	= dictOfTiles[new Vector2(4, 0)];
			for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++) {
				for(int seroIndex = 0; seroIndex < GlobalConfig.TILESET_SERO_COUNT; seroIndex++) {
					if(boolArray4[garoIndex, seroIndex] == true) {
						Tile	aChargedTileFromSupplyTile	= dictOfTiles[new Vector2(garoIndex, seroIndex)];
						batteryTile.arrayOfChargedTilesFromSupplyTile.Add(aChargedTileFromSupplyTile);
					}
				}
			}
		}
		if(cp_gameManager.cp_batterymanLayer.GetBatteryManIsCanUse(5) == true && boolArrayAll[5, 0] == true) {
			Tile batteryTile	= dictOfTiles[new Vector2(5, 0)];
			for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++) {
				for(int seroIndex = 0; seroIndex < GlobalConfig.TILESET_SERO_COUNT; seroIndex++) {
					if(boolArray5[garoIndex, seroIndex] == true) {
						Tile	aChargedTileFromSupplyTile	= dictOfTiles[new Vector2(garoIndex, seroIndex)];
						batteryTile.arrayOfChargedTilesFromSupplyTile.Add(aChargedTileFromSupplyTile);
					}
				}
			}
			Debug.Log("COUNT : " + batteryTile.arrayOfChargedTilesFromSupplyTile.Count);
		}
		
		

		//연결된 상황들을 잘 만들어줬으면 각 타일의 연결 타일을 만들어준다 (* 게이트 상황을 기반으로 주위 연결된 타일을 찾아준다) (연결된 타일만 체크한다)
		for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
		{
			// Neighbour links are cleared on every tile. They are then set only between powered
			// cells whose facing gates are both open, and may join cells reached from different
			// supplies. The pruning below and GetFromSupplyTileToArriveTileShortiestTiles walk
			// these links.
			for(int seroIndex = 0; seroIndex < GlobalConfig.TILESET_SERO_COUNT; seroIndex++)
			{
				Tile		tile		= dictOfTiles[new Vector2(garoIndex, seroIndex)];
				tile.connectTileBottom = null;
				tile.connectTileLeft = null;
				tile.connectTileRight = null;
				tile.connectTileTop = null;
				
				if(boolArrayAll[garoIndex, seroIndex] == false)
					continue;
				
				Vector2		checkVector	= new Vector2(0, 0);
				
				//위쪽 Gate 가 열려있으면
				if(tile.isOpenGateTop)
				{
					checkVector	= new Vector2(garoIndex, seroIndex+1);
					// The neighbour must lie inside the grid, be powered and have the opposite
					// gate open; the other three directions use the same test.
					if(checkVector.x >= 0 && checkVector.x < GlobalConfig.TILESET_GARO_COUNT &&
					   checkVector.y >= 0 && checkVector.y < GlobalConfig.TILESET_SERO_COUNT && 
					   boolArrayAll[(int)checkVector.x, (int)checkVector.y] == true &&
					   dictOfTiles[new Vector2(checkVector.x, checkVector.y)].isOpenGateBottom)
					{
						Tile	targetTile				= dictOfTiles[new Vector2(checkVector.x, checkVector.y)];
						tile.connectTileTop				= targetTile;		//연결된 타일 담기
					}
				}
				
				//왼쪽 Gate 가 열려있으면
				if(tile.isOpenGateLeft)
				{
					checkVector	= new Vector2(garoIndex-1, seroIndex);
					if(checkVector.x >= 0 && checkVector.x < GlobalConfig.TILESET_GARO_COUNT &&
					   checkVector.y >= 0 && checkVector.y < GlobalConfig.TILESET_SERO_COUNT && 
					   boolArrayAll[(int)checkVector.x, (int)checkVector.y] == true &&
					   dictOfTiles[new Vector2(checkVector.x, checkVector.y)].isOpenGateRight)
					{
						Tile	targetTile				= dictOfTiles[new Vector2(checkVector.x, checkVector.y)];
						tile.connectTileLeft			= targetTile;		//연결된 타일 담기	
					}
				}
				
				//아래쪽 Gate 가 열려있으면
				if(tile.isOpenGateBottom)
				{
					checkVector	= new Vector2(garoIndex, seroIndex - 1);
					if(checkVector.x >= 0 && checkVector.x < GlobalConfig.TILESET_GARO_COUNT &&
					   checkVector.y >= 0 && checkVector.y < GlobalConfig.TILESET_SERO_COUNT && 
					   boolArrayAll[(int)checkVector.x, (int)checkVector.y] == true &&
					   dictOfTiles[new Vector2(checkVector.x, checkVector.y)].isOpenGateTop)
					{
						Tile	targetTile				= dictOfTiles[new Vector2(checkVector.x, checkVector.y)];
						tile.connectTileBottom			= targetTile;		//연결된 타일 담기
					}
				}
				
				//오른쪽 Gate 가 열려있으면
				if(tile.isOpenGateRight)
				{
					checkVector	= new Vector2(garoIndex+1, seroIndex);
					if(checkVector.x >= 0 && checkVector.x < GlobalConfig.TILESET_GARO_COUNT &&
					   checkVector.y >= 0 && checkVector.y < GlobalConfig.TILESET_SERO_COUNT && 
					   boolArrayAll[(int)checkVector.x, (int)checkVector.y] == true &&
					   dictOfTiles[new Vector2(checkVector.x, checkVector.y)].isOpenGateLeft)
					{
						Tile	targetTile				= dictOfTiles[new Vector2(checkVector.x, checkVector.y)];
						tile.connectTileRight			= targetTile;		//연결된 타일 담기
					}
				}
			}
		}
		
		
		//타일의 파워상황을 활성화시킨다
		for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
		{
			// Every cell gets Connected or Off from the union, which overwrites earlier states
			// such as the Off set during a rotation.
			for(int seroIndex = 0; seroIndex < GlobalConfig.TILESET_SERO_COUNT; seroIndex++)
			{
				Tile		tile		= dictOfTiles[new Vector2(garoIndex, seroIndex)];
				if(boolArrayAll[garoIndex, seroIndex])
				{
					tile.SetPowerState(Tile.PowerState.Connected);
				}
				else
				{
					tile.SetPowerState(Tile.PowerState.Off);
				}
			}

		}
		
		
		List<Tile>		poweredTile		= new List<Tile>();
		for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
		{
			for(int seroIndex = 0; seroIndex < GlobalConfig.TILESET_SERO_COUNT; seroIndex++)
			{
				Tile		tile		= dictOfTiles[new Vector2(garoIndex, seroIndex)];
				if(tile.powerState == Tile.PowerState.Connected)
				{
					poweredTile.Add(tile);
				}
			}
		}
		
		//파워가 들어온 타일들의 subbranch(불필요한 가지)를 설정해준다
		for(int count = 0; count < poweredTile.Count; count++)
		{
			// Only powered tiles are reset here. The pruning reads only powered tiles and their
			// links, which always point at powered tiles.
			Tile tile = poweredTile[count];
			tile.isSubBranch = false;
		}

		//각 배터리에서 연결된 도착 지점 타일들 중 하나와도 연결이 안되어있으면 그 경로를 없앤다
		for(int garoIndex = 0; garoIndex < GlobalConfig.TILESET_GARO_COUNT; garoIndex++)
		{
			// A supply with an open bottom whose charged list holds no arrive tile is marked a
			// sub-branch up front, so it does not count as a live end during pruning.
			Tile batteryTile = dictOfTiles[new Vector2(garoIndex, 0)];			
			if(batteryTile.isOpenGateBottom == false)
				continue;


			//연결 도착지 타일이 없으면 
			bool hasArriveTile = false;
			for(int count = 0; count < batteryTile.arrayOfChargedTilesFromSupplyTile.Count; count++)
			{
				Tile arriveTile = batteryTile.arrayOfChargedTilesFromSupplyTile[count];
				if(arriveTile.typeOfTile == Tile.TypeOfTile.ArriveTile)
				{
					hasArriveTile = true;
					break;
				}
			}

			//만약 배터리 부터 연결된 도착 지점 타일이 하나도 없으면
			if(hasArriveTile == false)
			{
				batteryTile.isSubBranch = true;
				continue;
			}
		}


		// With no powered arrive tile the method returns null, which TouchUp reads as no completed
		// connection.
		bool		hasArriveTileWithSelectedTiles	= false;
		foreach(Tile tile in poweredTile)
		{
			if(tile.typeOfTile == Tile.TypeOfTile.ArriveTile)
			{
				hasArriveTileWithSelectedTiles	= true;
				BBDebug.Log("선택된타일들에 도착지 타일이 있다");
				break;
			}
		}
		
		//도착지점이 있으면 SubBranch 를 체크해서 출발지점의 subbranch 들을 판별한다
		if(hasArriveTileWithSelectedTiles == true)
		{
			int		len				= 9999;

			// Leaf pruning. Each pass marks every live non-arrive tile with at most one live
			// neighbour, and a supply with an open bottom counts its battery as one extra
			// neighbour. A tile marked earlier in a pass already counts as dead for later tiles in
			// the same pass. Passes repeat until one marks nothing. Example: supply (0,0), then
			// (0,1), then arrive (0,2), with a spur at (1,1) linked only to (0,1). The spur is
			// marked, and the supply and (0,1) each keep two links.
			while(len != 0)
			{
				len = 0;
				for(int count = 0; count < poweredTile.Count; count++)
				{
					int numOfConnected = 0;
					Tile connectedTile = poweredTile[count];
					if(connectedTile.isSubBranch || connectedTile.typeOfTile == Tile.TypeOfTile.ArriveTile)
						continue;
					
					//공급지점이고 아래가 열려있으면 연결 하나로 센다
					if((connectedTile.typeOfTile == Tile.TypeOfTile.SupplyTile) && connectedTile.isOpenGateBottom == true)
					{	numOfConnected++;	}
					
					if(connectedTile.connectTileBottom != null && connectedTile.connectTileBottom.isSubBranch == false) {	numOfConnected++;	}
					if(connectedTile.connectTileLeft != null && connectedTile.connectTileLeft.isSubBranch == false)	{	numOfConnected++;	}
					if(connectedTile.connectTileRight != null && connectedTile.connectTileRight.isSubBranch == false){	numOfConnected++;	}
					if(connectedTile.connectTileTop != null && connectedTile.connectTileTop.isSubBranch == false)	{	numOfConnected++;	}
					
					
					//연결된게 1개 이하인 타일은 불필요한 가지로 표시한다
					if(numOfConnected <= 1) {
						connectedTile.isSubBranch	= true;
						len++;
					}
				}
			}
			
			
			// Returns the powered tiles left unmarked, arrive tiles included.
			List<Tile>		subBranchChecked	= new List<Tile>();
			for(int count = 0; count < poweredTile.Count; count++)
			{
				Tile tile = poweredTile[count];
				if(tile.isSubBranch == false)
				{
					subBranchChecked.Add(tile);
				}
			}

			//SubBranch 체크된 tiles 리턴
			return subBranchChecked;
		}
		
		
		return null;
	}
	
	
	
	
	
	//연결타일 중 매트릭스 값으로 해당 타일을 리턴
	public Tile GetTileWithMatrix(Vector2 _matrix)
	{
		// A position outside the grid gives null. Inside the grid, a missing key still throws.
		Tile			aResult		= null;
		if(_matrix.x >= 0 && _matrix.x < GlobalConfig.TILESET_GARO_COUNT &&
		   _matrix.y >= 0 && _matrix.y < GlobalConfig.TILESET_SERO_COUNT)
		{
			Tile		tile		= dictOfTiles[_matrix];
			aResult					= tile;
		}
		return aResult;
	}


	//충전이 완료된 상황의 연결 중(SubBranch 체크된 타일들 중) 각각 공급타일에서 목표 도착타일까지 가장 빨리 연결된 최단거리 타일들을 뽑아낸다
	public List<Tile> GetFromSupplyTileToArriveTileShortiestTiles(Tile _supplyTile, Tile _arriveTile)
	{
		// Reuses the links from the last CheckConnectTiles. It first revives every tile in this
		// supply's charged list, which changes the shared isSubBranch flags until
		// CheckConnectTiles resets them on its next run.
		for(int count = 0; count < _supplyTile.arrayOfChargedTilesFromSupplyTile.Count; count++)
		{
			Tile		tile		= _supplyTile.arrayOfChargedTilesFromSupplyTile[count];
			tile.isSubBranch		= false;
		}
		
		
		List<Tile>		aResult		= new List<Tile>();
		

		// Same leaf pruning, limited to this supply's charged tiles. The supply and the chosen
		// arrive tile are never marked, but other arrive tiles can be. A neighbour outside the
		// list counts while its flag is false. Only dead ends are removed, so every tile on a loop
		// between the two ends survives.
		int		len				= 9999;
		while(len != 0) {
			len = 0;
			for(int count = 0; count < _supplyTile.arrayOfChargedTilesFromSupplyTile.Count; count++) {
				int numOfConnected = 0;
				Tile connectedTile = _supplyTile.arrayOfChargedTilesFromSupplyTile[count];
				
				if(connectedTile.isSubBranch || connectedTile == _supplyTile || connectedTile == _arriveTile)		continue;	// 이미 방향 정해진 타일, 처음 서플라이 타일, 도착지 타일은 filter
				if(connectedTile.connectTileBottom != null && !connectedTile.connectTileBottom.isSubBranch) {	numOfConnected++;	}
				if(connectedTile.connectTileLeft != null && !connectedTile.connectTileLeft.isSubBranch)	{	numOfConnected++;	}
				if(connectedTile.connectTileRight != null && !connectedTile.connectTileRight.isSubBranch){	numOfConnected++;	}
				if(connectedTile.connectTileTop != null && !connectedTile.connectTileTop.isSubBranch)	{	numOfConnected++;	}
				
				if(numOfConnected <= 1) {			// 막다른 가지를 제거
					connectedTile.isSubBranch	= true;
					len++;
				}
			}
		}
		
		
		// Result keeps charged-list order and includes the supply, which is never marked.
		for(int count = 0; count < _supplyTile.arrayOfChargedTilesFromSupplyTile.Count; count++) {
			Tile tile = _supplyTile.arrayOfChargedTilesFromSupplyTile[count];
			if(tile.isSubBranch == false) {		aResult.Add(tile);			}
		}
		return aResult;
	}


	//지정한 열의 도착 지점이 충전되었으면 그 타일을 준다
	public Tile GetChargedArriveTile(int _tileIndex_Start_0)
	{
		Tile		aResult						= null;
		// Takes the top-row tile of the given column and returns it only when Connected. A column
		// outside the grid throws.
		Tile		tile						= dictOfTiles[new Vector2(_tileIndex_Start_0, GlobalConfig.TILESET_SERO_COUNT - 1)];
		if(tile.powerState == Tile.PowerState.Connected)		{	aResult = tile;		}
		return		aResult;
	}


	//도착 지점 도달 후 애니메이션 이벤트
	public void callback_AfterTileFall(TweenEvent _e)
	{
		// parms[0] must be the Tile. Its GameObject is destroyed, but its dictionary entry is left
		// in place.
		Tile		tile						= _e.parms[0] as Tile;
		Destroy(tile.gameObject);
	}
	
	
	
	//전진해나가면서 옆에 타일이 연결되어있으면 그 타일로 찾아나가고 그 흔적을 찾아낸다
	//[중요 재귀함수 : 서플라이 타일, 회귀하는 타일, 회귀대상 타일, 출발지점에서 도착지점까지 인자의 T/F 상황표, 검색할 때  몇번째 depth 였는지 [이타일이면 충전되야하므로 다른 타일들과 비교하여 가장 빨리 연결되어있는지 알아야해서]
	private void FindElecRoad(Tile _firstSupplyTile, Tile _fromTile, Tile _checkTile, bool[,] _arrayOfTileStatus, int _depth)
	{
		// Depth-first search. Depth is incremented on entry, so the supply tile sits at depth 1
		// and each step adds one. Every visited cell is marked in the current supply's flag grid.
		_depth++;
		
		//방문함을 체크
		_arrayOfTileStatus[(int)_checkTile.matrixPos.x, (int)_checkTile.matrixPos.y] = true;

		//도착지점 타일이면 더 가까운 경로일 때 서플라이 타일과 거리를 기록한다
		if(_checkTile.typeOfTile == Tile.TypeOfTile.ArriveTile && _checkTile.distanceBetweenSupplyAndArrive > _depth)
			{		_checkTile.cp_SupplyTileConnectWithMe = _firstSupplyTile;	_checkTile.distanceBetweenSupplyAndArrive = _depth;	}

		
		//상단에 열려있는 "게이트"
		if(_checkTile.isOpenGateTop)
		{
			// Neighbours come from ContainsKey lookups, so an edge cell has none beyond the grid.
			// Unity's bool test of the tile is false for null or destroyed objects. A move needs
			// the neighbour's facing gate open and must not go straight back to _fromTile. The
			// neighbour must also be unvisited, except top-row cells, which are re-entered so a
			// shorter path can lower their distance.
			Vector2	topTileMatrix = _checkTile.matrixPos + new Vector2(0, +1);
			
			Tile	goingTile		= null;
			if(dictOfTiles.ContainsKey(topTileMatrix)) {
				goingTile			= dictOfTiles[topTileMatrix];
			}
			
			
			//만약 던져진 오브젝트가 있으면 (나자신을 포함하지 않으면), 도착지가 열려있고 && 아직 검사 안한 노드면 해당 타일을 타고 전진한다
			if(goingTile && goingTile != (_fromTile) && goingTile.isOpenGateBottom) {
				//도착지 순환구조 = 재귀 중지 방법 2개 추가 [순환 or 도착지]
				if (_arrayOfTileStatus[(int)goingTile.matrixPos.x, (int)goingTile.matrixPos.y] == false || (goingTile.matrixPos.y == GlobalConfig.TILESET_SERO_COUNT - 1) ){
					FindElecRoad(_firstSupplyTile, _checkTile, goingTile, _arrayOfTileStatus, _depth);		//타일의 go Top~
				}
			}
		}
		
		
		//왼쪽에 열려있는 "게이트"
		if(_checkTile.isOpenGateLeft)
		{
			// Leftward moves follow the same rules, requiring the left neighbour's right gate to
			// be open.
			Vector2	leftTileMatrix = _checkTile.matrixPos + new Vector2(-1, 0);
			
			Tile	connectedTile		= null;
			if(dictOfTiles.ContainsKey(leftTileMatrix))
			{
				connectedTile		= dictOfTiles[leftTileMatrix];
			}
			
			
			//만약 던져진 오브젝트가 있으면 (나자신을 포함하지 않으면), 도착지가 열려있고 && 아직 검사 안한 노드면 해당 타일을 타고 전진한다
			if(connectedTile && connectedTile != _fromTile && connectedTile.isOpenGateRight)
			{
				//도착지 순환구조 = 재귀 중지 방법 2개 추가 [순환 or 도착지]
				if (_arrayOfTileStatus[(int)connectedTile.matrixPos.x, (int)connectedTile.matrixPos.y] == false || (connectedTile.matrixPos.y == GlobalConfig.TILESET_SERO_COUNT - 1) ){
					FindElecRoad(_firstSupplyTile, _checkTile, connectedTile, _arrayOfTileStatus, _depth);		//타일의 go Left~
				}
			}
		}
		
		
		//전위타일이 없고(==시작지점) 도착지에 도달하지 않았으므로 && 아래쪽에 열려있는 "게이트"
		if(_fromTile != null && _fromTile.matrixPos.y != 5f && _checkTile.isOpenGateBottom)
		{
			// Downward moves are skipped for the starting call (_fromTile null), whose bottom gate
			// faces the battery. They are also skipped when the previous tile is in row 5, a fixed
			// index.
			Vector2	bottomTileMatrix = _checkTile.matrixPos + new Vector2(0, -1);

			Tile	goingTile		= null;
			if(dictOfTiles.ContainsKey(bottomTileMatrix))
			{
				goingTile		= dictOfTiles[bottomTileMatrix];
			}
			
			
			//만약 던져진 오브젝트가 있으면 (나자신을 포함하지 않으면), 도착지가 열려있고 && 아직 검사 안한 노드면 해당 타일을 타고 전진한다
			if(goingTile && goingTile != _fromTile && goingTile.isOpenGateTop)
			{
				//도착지 순환구조 = 재귀 중지 방법 2개 추가 [순환 or 도착지]
				if (_arrayOfTileStatus[(int)goingTile.matrixPos.x, (int)goingTile.matrixPos.y] == false || (goingTile.matrixPos.y == GlobalConfig.TILESET_SERO_COUNT - 1) ){
					FindElecRoad(_firstSupplyTile, _checkTile, goingTile, _arrayOfTileStatus, _depth);		//타일의 go Bottom~
				}
			}
		}
		
		
		//오른쪽에 열려있는 "게이트"
		if(_checkTile.isOpenGateRight)
		{
			// Rightward moves follow the same rules and are tried last, after top, left and
			// bottom. This order decides which path first reaches each cell and therefore which
			// depth is recorded.
			Vector2	rightTileMatrix = _checkTile.matrixPos + new Vector2(+1, 0);

			Tile	connectedTile		= null;
			if(dictOfTiles.ContainsKey(rightTileMatrix))
			{
				connectedTile		= dictOfTiles[rightTileMatrix];
			}


			//만약 던져진 오브젝트가 있으면 (나자신을 포함하지 않으면), 도착지가 열려있고 && 아직 검사 안한 노드면 해당 타일을 타고 전진한다
			if(connectedTile && connectedTile != _fromTile && connectedTile.isOpenGateLeft)
			{
				//도착지 순환구조 = 재귀 중지 방법 2개 추가 [순환 or 도착지]
				if (_arrayOfTileStatus[(int)connectedTile.matrixPos.x, (int)connectedTile.matrixPos.y] == false || (connectedTile.matrixPos.y == GlobalConfig.TILESET_SERO_COUNT - 1) ){
					FindElecRoad(_firstSupplyTile, _checkTile, connectedTile, _arrayOfTileStatus, _depth);	//타일의 go Right~
				}
			}
		}
	}
	
}
