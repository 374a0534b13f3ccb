/*
 * A tile in a grid where power is routed through open gates on up to four sides. InitTile sets the
 * tile's role from its row, places it from its grid position and calls SetTileData. SetTileData
 * sets the open-side flags and builds a sprite name from the mission zone, the power state and the
 * shape, then rotates the sprite to match. SetPowerState reuses SetTileData with the current
 * shape. MoveTo animates the tile and marks it Moving until it arrives. Neighbour links, the
 * supply reference, the distance and the charged list are public fields that this file does not
 * touch.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class Tile : MonoBehaviour
{
	//=============================================================
	//					전력여부에 따른 spriteName
	//=============================================================
	// 2_1		: 	2게이트			예		아니오
	// 2_2		:	꺾음			예		아니오
	// 3_1		:	3게이트			예		아니오
	// 4_1		:  	4게이트(십자가)	예		아니오
	
	
	//=============================================
	//					게이트의 종류
	//=============================================
	public enum KindOfTile {
		Gate2_LR,		// 좌우만 게이트가 열린거
		Gate2_BT,		// 상하만 게이트가 열린거
		Gate2_Bend_RT,	// 우-상 게이트가 열린거
		Gate2_Bend_LT,	// 좌-상 게이트가 열린거
		Gate2_Bend_LB,	// 좌-하 게이트가 열린거
		Gate2_Bend_BR,	// 하-우 게이트가 열린거

		Gate3_BRT,		// 하우상 게이트 3개가 열림
		Gate3_LRT,		// 좌우상
		Gate3_LBT,		// 좌하상
		Gate3_LBR,		// 좌하우
		Gate4,			// 상하좌우
		NonGate			// 게이트없음
	}

	//=============================================
	//					전력상태
	//=============================================
	public enum PowerState {
		None,		// 이거는 타일이 생성되어서 초기화가되기이전에 있는 상태임
		Off,		// 전력이 오프상태
		Connected,	// 전력이 연결완료상태
		On			// 전력이 온상태
	}

	//=============================================
	//					타일상태
	//=============================================
	public enum StateOfTile
	{
		Normal,		// 일반적인 상황에서의 타일
		PickUp,		// 화면에서 드래그되어 옮

		Rotation,	// 회전중

		Moving		// 하단 타일버튼에서 이동중
	}

	//=============================================================
	//						
	//=============================================================
	public enum TypeOfTile {
		SupplyTile,	// 전력 공급 타일
		RoadTile,	// 배터리맨이 이동해 가는 평탄화타일(이동전력체크)
		ArriveTile	// 최종 도착지 타일
	}


	//=============================================================
	//						
	//=============================================================
	public PowerState powerState;




	/// <summary>
	/// Cached in Awake; InitTile and MoveTo use it, so Awake must have run first.
	/// </summary>
	private Transform 		OWN_transform;
	private BBActionManager cp_actionManager;
	/// <summary>
	/// Assigned in InitTile and read by SetTileData, so SetTileData must not run before InitTile.
	/// </summary>
	private tk2dSpriteCollection collectionOfTiles;
	public tk2dSprite		cp_sprite;
	public KindOfTile		kindOf;

	/// <summary>
	/// Holds the last shape other than NonGate, so the earlier shape is still known after the tile
	/// is set to NonGate.
	/// </summary>
	public KindOfTile		originalKindOf;

	public TypeOfTile		typeOfTile;
	public StateOfTile		stateOfTile;

	// 이타일은 결국에 이 서플라이 타일과 연결이 되어있단 뜻이 된다. 서플라이 타일을 추적하기 위한 정보가 된다.
	public Tile				cp_SupplyTileConnectWithMe;

	/// <summary>
	/// x is the column and y the row; row 0 makes a supply tile and the last row an arrive tile.
	/// </summary>
	public Vector2	matrixPos;

	//=============================================
	//					하단, 좌측, 우측, 상단
	//=============================================
	public bool		isOpenGateBottom;
	public bool		isOpenGateLeft;
	public bool		isOpenGateRight;
	public bool		isOpenGateTop;

	/// <summary>
	/// Starts at 99999, a value larger than any real distance.
	/// </summary>
	public int distanceBetweenSupplyAndArrive = 99999;
	public List<Tile> arrayOfChargedTilesFromSupplyTile = new List<Tile>();

	//참조변수
	public Tile connectTileTop;
	public Tile connectTileLeft;
	public Tile connectTileBottom;
	public Tile connectTileRight;

	public bool isSubBranch;


	void	Awake()
	{
		this.OWN_transform = this.transform;
		this.cp_actionManager = BBActionManager.shared();
	}
	
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void InitTile(Transform _parentTransform, KindOfTile _kindOfTile, PowerState _powerState, Vector2 _matrixPos, tk2dSpriteCollection _collectionOfTile)
	{
		this.collectionOfTiles = _collectionOfTile;

		// Row 0 supplies power and row TILESET_SERO_COUNT - 1 is the destination; for example,
		// with 8 rows, row 7 becomes ArriveTile and rows 1 to 6 become RoadTile.
		if (_matrixPos.y == 0) {
			this.typeOfTile = TypeOfTile.SupplyTile;
		}
		else if (_matrixPos.y == GlobalConfig.TILESET_SERO_COUNT - 1) {
			this.typeOfTile = TypeOfTile.ArriveTile;
		}
		else {
			this.typeOfTile = TypeOfTile.RoadTile;
		}

		this.OWN_transform.parent = _parentTransform;
		this.matrixPos = _matrixPos;
		// World position is the first-tile position plus the index times the spacing on each axis;
		// z is the fixed tileset depth.
		this.OWN_transform.position = new Vector3(
			GlobalConfig.TILESET_FIRSTPOS.x + this.matrixPos.x * GlobalConfig.TILESET_INTERVAL_GARO,
			GlobalConfig.TILESET_FIRSTPOS.y + this.matrixPos.y * GlobalConfig.TILESET_INTERVAL_SERO,
			GlobalConfig.DEPTH__GAMESCENE_TILESET
		);

		this.SetTileData(_kindOfTile, _powerState);

		this.OWN_transform.gameObject.name = "Tile" + _matrixPos.x + ":" + _matrixPos.y;
	}

	//*************************************************************
	//							함수
	//*************************************************************
	// 타일의 실제 종류 + 현재 전기가 흐르는지 안흐르는지 상태..
	public void SetTileData(KindOfTile _tileKindOf, PowerState _powerState)
	{
		// An unchanged shape and power state return at once, leaving the sprite and gate flags as
		// they are. On a new component, kindOf starts at Gate2_LR and powerState at None, the
		// first value of each enum.
		if ((_tileKindOf == this.kindOf && this.powerState == _powerState)) {
			return;
		}

		if (_tileKindOf != KindOfTile.NonGate) {

			this.originalKindOf = _tileKindOf;
		}

		tk2dSpriteCollection _tileSet	= this.collectionOfTiles;
		this.powerState			= _powerState;
		this.kindOf				= _tileKindOf;

		// All four flags are cleared first, so each shape branch below only needs to set its open
		// sides.
		this.isOpenGateLeft		= false;
		this.isOpenGateRight	= false;
		this.isOpenGateTop		= false;
		this.isOpenGateBottom	= false;

		string str_zone = string.Empty;
		// The zone prefix comes from the selected mission group; any other group leaves the prefix
		// empty.
		if (MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Photon) {
			str_zone = "photon";
		}
		else if (MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Graviton) {
			str_zone = "graviton";
		}
		else if (MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Gluon) {
			str_zone = "gluon";
		}
		else if (MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.Boson) {
			str_zone = "boson";
		}
		else if (MyShared.shared().selectedMissionGroupForMissionPlay == GlobalConfig.MissionZoneKindOf.DarkSpace) {
			str_zone = "darkspace";
		}
		

		string str_powerStateSp = string.Empty;

		// None leaves the infix empty. Example: the Photon zone, the On state and the Gate4 shape
		// give the name "photon_active_002".
		if (powerState == PowerState.Off) {
			str_powerStateSp = "_dim_";
		}
		else if (powerState == PowerState.Connected) {
			str_powerStateSp = "_";
		}
		else if (powerState == PowerState.On) {
			str_powerStateSp = "_active_";
		}

		// The sprite suffixes are 004 for bends, 001 for straights, 003 for three-way tiles and
		// 002 for the cross. Each variant of a shape reuses one sprite, rotated about z to match
		// its open sides.
		if (kindOf == KindOfTile.Gate2_Bend_BR) {
			this.isOpenGateBottom	= true;
			this.isOpenGateRight	= true;
			this.cp_sprite.SetSprite(_tileSet.spriteCollection, str_zone + str_powerStateSp + "004");
			this.cp_sprite.transform.localRotation			= Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
		}
		else if (kindOf == KindOfTile.Gate2_Bend_LB) {
			this.isOpenGateLeft		= true;
			this.isOpenGateBottom	= true;
			this.cp_sprite.SetSprite(_tileSet.spriteCollection, str_zone + str_powerStateSp + "004");
			this.cp_sprite.transform.localRotation			= Quaternion.Euler(new Vector3(0.0f, 0.0f, 270.0f));
		}
		else if (kindOf == KindOfTile.Gate2_Bend_LT) {
			this.isOpenGateLeft		= true;
			this.isOpenGateTop		= true;
			this.cp_sprite.SetSprite(_tileSet.spriteCollection, str_zone + str_powerStateSp + "004");
			this.cp_sprite.transform.localRotation			= Quaternion.Euler(new Vector3(0.0f, 0.0f, 180.0f));
		}
		else if (kindOf == KindOfTile.Gate2_Bend_RT) {
			this.isOpenGateRight	= true;
			this.isOpenGateTop		= true;
			this.cp_sprite.SetSprite(_tileSet.spriteCollection, str_zone + str_powerStateSp + "004");
			this.cp_sprite.transform.localRotation			= Quaternion.Euler(new Vector3(0.0f, 0.0f, 90.0f));
		}
		else if (kindOf == KindOfTile.Gate2_BT) {
			this.isOpenGateBottom	= true;
			this.isOpenGateTop		= true;
			this.cp_sprite.SetSprite(_tileSet.spriteCollection, str_zone + str_powerStateSp + "001");
			this.cp_sprite.transform.localRotation			= Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
		}
		else if (kindOf == KindOfTile.Gate2_LR) {
			this.isOpenGateLeft		= true;
			this.isOpenGateRight	= true;
			this.cp_sprite.SetSprite(_tileSet.spriteCollection, str_zone + str_powerStateSp + "001");
			this.cp_sprite.transform.localRotation			= Quaternion.Euler(new Vector3(0.0f, 0.0f, 90.0f));
		}
		else if (kindOf == KindOfTile.Gate3_BRT) {
			this.isOpenGateBottom	= true;
			this.isOpenGateRight	= true;
			this.isOpenGateTop		= true;
			this.cp_sprite.SetSprite(_tileSet.spriteCollection, str_zone + str_powerStateSp + "003");
			this.cp_sprite.transform.localRotation			= Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
		}
		else if (kindOf == KindOfTile.Gate3_LBR) {
			this.isOpenGateLeft		= true;
			this.isOpenGateBottom	= true;
			this.isOpenGateRight	= true;
			this.cp_sprite.SetSprite(_tileSet.spriteCollection, str_zone + str_powerStateSp + "003");
			this.cp_sprite.transform.localRotation			= Quaternion.Euler(new Vector3(0.0f, 0.0f, 270.0f));
		}
		else if (kindOf == KindOfTile.Gate3_LBT) {
			this.isOpenGateLeft		= true;
			this.isOpenGateBottom	= true;
			this.isOpenGateTop		= true;
			this.cp_sprite.SetSprite(_tileSet.spriteCollection, str_zone + str_powerStateSp + "003");
			this.cp_sprite.transform.localRotation			= Quaternion.Euler(new Vector3(0.0f, 0.0f, 180.0f));
		}
		else if (kindOf == KindOfTile.Gate3_LRT) {
			this.isOpenGateLeft		= true;
			this.isOpenGateRight	= true;
			this.isOpenGateTop		= true;
			this.cp_sprite.SetSprite(_tileSet.spriteCollection, str_zone + str_powerStateSp + "003");
			this.cp_sprite.transform.localRotation			= Quaternion.Euler(new Vector3(0.0f, 0.0f, 90.0f));
		}
		else if (kindOf == KindOfTile.Gate4) {
			this.isOpenGateLeft		= true;
			this.isOpenGateRight	= true;
			this.isOpenGateTop		= true;
			this.isOpenGateBottom	= true;
			this.cp_sprite.SetSprite(_tileSet.spriteCollection, str_zone + str_powerStateSp + "002");
			this.cp_sprite.transform.localRotation			= Quaternion.Euler(new Vector3(0.0f, 0.0f, 180.0f));
		}
		else if (kindOf == KindOfTile.NonGate) {
			// NonGate closes every side but does not change the sprite or its rotation, so the
			// previous image stays.
			this.isOpenGateLeft		= false;
			this.isOpenGateRight	= false;
			this.isOpenGateTop		= false;
			this.isOpenGateBottom	= false;
		}
	}

	public void SetPowerState(PowerState _stateOfPower)
	{
		// The shape is unchanged, so this returns early whenever the power state is already the
		// requested one.
		this.SetTileData(this.kindOf, _stateOfPower);
	}

	//=============================================
	//				해당 타일을 지정 위치로 이동시킨다.
	//=============================================
	public void	MoveTo(Vector3 _targetPos, float _moveTime)
	{
		// Marked Moving until the completion callback sets the state back to Normal.
		this.stateOfTile = StateOfTile.Moving;
		
		// Stops any action still running on this tile, so a new move does not fight an unfinished
		// one and starts from the current position.
		this.cp_actionManager.StopAction(this.OWN_transform.gameObject);

		BBActionForTime action1 = this.cp_actionManager.BBAction_MoveTo(this.OWN_transform.gameObject, _moveTime, 0.0f, _targetPos);

		action1.completeCallback += delegate() {
			this.stateOfTile = StateOfTile.Normal;
		};

		action1.RunAction();
	}
}
