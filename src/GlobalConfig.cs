/*
 * Shared game constants and enums: damage rates, scene, skin, drone, weapon, damage and
 * special-weapon kinds, mission zones, game modes, board layout values and store amounts.
 * GetRaceKindOf depends on the declaration order of DroneKindOf, so a new drone kind must go
 * inside its race block.
 */
using UnityEngine;


public class GlobalConfig : MonoBehaviour {
	
	public const float BONK_DMG_RATE		= 1f;
	public const float ACHO_DMG_RATE		= 1.5f;
	public const float ACHO_SMALL_DMG_RATE	= 0.7f;
	public const float NEEDL_DMG_RATE		= 2f;
	public const float ATOM_DMG_RATE		= 2.5f;
	
	
	// Scene 열거형
	public enum SceneKindOf {
		LogoScene,
		StoryScene,
		TitleScene,
		LobbyScene,
		GameScene
	}
	
	
	
	
	// GameOption 열거형
	public enum SkinKindOf {
		Skin1,
		Skin2,
		Skin3
	}
	
	
	public enum DroneType {
		AttackType,
		DefenseType
	}
	
	
	public enum DronePurchaseType {
		gold, battery
	}
	
	
	
	// 드론 스펙 열거형 ( 드론의 종류가 늘수록 누적 )
	public enum DroneKindOf {
		
		/// <summary>
		/// None is 0, so an unassigned DroneKindOf field defaults to None.
		/// </summary>
		None,
		
		// 포톤
		Photon1_Lumicact,
		Photon2_Stingbin,
		Photon3_Foxtail,
		Photon4_Phantom,
		Photon5_Halfback,
		
		Photon6_CCSpy,
		Photon7_Planafron,
		Photon8_Starhead,
		Photon9_SubLeader_Triton,
		Photon10_Leader_Magnone,
		
		Photon11_Leader_Blackbun,
		
		// 그라비톤
		Graviton1_MaskedInmates,
		Graviton2_TapTap,
		Graviton3_Whomp,
		Graviton4_Vosh,
		Graviton5_DEighter,
		
		Graviton6_Blash,
		Graviton7_CaulnetWarrior,
		Graviton8_SafeTubbie,
		Graviton9_SubLeader_BigButt,
		Graviton10_Leader_Basher,
		
		// 글루온
		Gluon1_ToothPick,
		Gluon2_Quickhurl,
		Gluon3_RR,
		Gluon4_Stingray,
		Gluon5_LandMine,
		
		Gluon6_Trickster,
		Gluon7_Chunky,
		Gluon8_Panelket,
		Gluon9_SubLeader_Pared,
		Gluon10_Leader_Blaster,
		
		// 보존
		Boson1_RhinoCroach,
		Boson2_Fantom,
		Boson3_PlasmaCroach,
		Boson4_TheHornet,
		Boson5_Sweeper,
		
		Boson6_QuickSilver,
		Boson7_VenCroach,
		Boson8_Tank,
		Boson9_SubLeader_MinoT,
		Boson10_LightCroach,
		
		// 암흑
		DarkSpace1_Eego,
		DarkSpace2_Blackpearl,
		DarkSpace3_Vulture,
		DarkSpace4_Siafu,
		DarkSpace5_Tyson,
		
		DarkSpace6_SilentDeath,
		DarkSpace7_Lynx,
		DarkSpace8_Flum,
		DarkSpace9_SubLeader_Vane,
		DarkSpace10_Leader_Crux,
		
		// 암흑타워
		DarkSpace11_Small_Tower,
		DarkSpace12_Middle_Tower,
		DarkSpace13_High_Tower
		
	}
	
	
	
	/// <summary>
	/// Uses an explicit list rather than the names: the six kinds listed, including
	/// Boson10_LightCroach, return BOSS, the three towers return WALL, and everything else, None
	/// included, returns DRONE.
	/// </summary>
	public static string GetDroneType(DroneKindOf _droneKindOf) {
		
		if( _droneKindOf == DroneKindOf.Photon10_Leader_Magnone ||
			_droneKindOf == DroneKindOf.Photon11_Leader_Blackbun ||
			_droneKindOf == DroneKindOf.Graviton10_Leader_Basher ||
			_droneKindOf == DroneKindOf.Gluon10_Leader_Blaster ||
			_droneKindOf == DroneKindOf.Boson10_LightCroach ||
			_droneKindOf == DroneKindOf.DarkSpace10_Leader_Crux ) {
				return "BOSS";
			
		} else if(	_droneKindOf == DroneKindOf.DarkSpace11_Small_Tower ||
					_droneKindOf == DroneKindOf.DarkSpace12_Middle_Tower ||
					_droneKindOf == DroneKindOf.DarkSpace13_High_Tower ) {
						return "WALL";
			
		} else {
			return "DRONE";
		}
		
	}
	
	
	/// <summary>
	/// Uses ranges in declaration order; for example, Gluon3_RR lies between Gluon1_ToothPick and
	/// Gluon10_Leader_Blaster, so it returns Gluon. The DarkSpace range runs to
	/// DarkSpace13_High_Tower; None returns None.
	/// </summary>
	public static DroneRaceKindOf GetRaceKindOf(DroneKindOf _kindOfDrone) {
		
		
		DroneRaceKindOf resultKindOf = DroneRaceKindOf.None;
		
		if( _kindOfDrone >= DroneKindOf.Photon1_Lumicact && _kindOfDrone <= DroneKindOf.Photon11_Leader_Blackbun ) {
			
			resultKindOf = DroneRaceKindOf.Photon;
		} else if( _kindOfDrone >= DroneKindOf.Graviton1_MaskedInmates && _kindOfDrone <= DroneKindOf.Graviton10_Leader_Basher ) {
			
			resultKindOf = DroneRaceKindOf.Graviton;
		}  else if( _kindOfDrone >= DroneKindOf.Gluon1_ToothPick && _kindOfDrone <= DroneKindOf.Gluon10_Leader_Blaster ) {
			
			resultKindOf = DroneRaceKindOf.Gluon;
		}  else if( _kindOfDrone >= DroneKindOf.Boson1_RhinoCroach && _kindOfDrone <= DroneKindOf.Boson10_LightCroach ) {
			
			resultKindOf = DroneRaceKindOf.Boson;
		}  else if( _kindOfDrone >= DroneKindOf.DarkSpace1_Eego && _kindOfDrone <= DroneKindOf.DarkSpace13_High_Tower ) {
			
			resultKindOf = DroneRaceKindOf.DarkSpace;
			
		} else {
			resultKindOf = DroneRaceKindOf.None;
		}
		
		
		
		return resultKindOf;
	}
	
	
	
	public enum DroneRaceKindOf {
		None,
		Photon,
		Graviton,
		Gluon,
		Boson,
		DarkSpace
	}
	
	// 드론 계급
	public enum DroneRankKindOf {
		
		Base,
		SubLeader,
		Leader
	}
	
	
	
	// 웨폰 종류 열거형
	public enum WeaponKindOf {
		
		None,
		
		// 포톤
		LightningStrike,
		RailGun,
		Sword,
		Hammer,
		Missile,
		
		FollowMissile,
		IonCanon,
		BeamGun,
		
		// 적색에니지
		RedEnergy,
		// 흑색에니지
		BlackEnergy,
		
		// 타워무기
		PhotonTower,
		GravitonTower,
		GluonTower,
		BosonTower
	}
	
	
	// 무기 방어 열거형
	public enum DamageType {
		
		// 혹시모를 에러를 대비하기위한 None
		None,
		
		DEFDOWN,
		
		DMGUPGLUON,
		
		APUPPHOTON,
		
		DMGDOWNGLUON,
		
		// 드론무력화
		NOCTL,
		
		AVDUPGLUON,
		
		APRCV,
		
		APALL,
		
		// 2번의 공격을한다
		DBLATK,
		
		// 치명타
		CRTDMG,
		
		MCHATK,
		
		APUP,
		
		DMGUPPHOTON,
		
		MLTWPATK1,
		MLTWPATK2,
		MLTWPATK3,
		
		// 스페셜웨폰파워업
		SWPWRUP,
		
		DMGDOWNPHOTON,
		
		ALLDMGUP,
		
		APDOWN,
		
		DMGUPBOSON,
		
		ATKUPGLUON,
		
		DMGDOWN,
		
		AVDUPBOSON,
		
		APUPGLUON,
		
		DEFUPGLUON,
		
		DMGUP,
		
		STAP,
		
		STDEF,
		
		ATKGRAVITON,
		
		DMGDOWNGRAVITON,
		
		AVDUPGRAVITON,
		
		RCVDEF,
		RCVAP,
		
		ALLDEFUP,
		
		DMG,
		
		EMP,
		
		DRNNOCTL,
		
		AVD,
		
		DMGUPGRAVITON,
		
		/// <summary>
		/// Removing these placeholder entries would shift the numeric values of ATK and of every
		/// later member.
		/// </summary>
		Reserved2,
		Reserved3,
		Reserved4,
		Reserved5,
		
		// 공격력 증가 에니지공격리액션 정상아이콘
		ATK,
		
		// 이모션아이콘리액션
		DRNNOCTL2,
		
		// 강공격
		BONKHAMMER,
		ATOMICBANG,
		
		
		DEFUPBOSON
	}
	
	
	
	// 특수무기 열거형
	public enum SpecialWeaponKindOf {

		/// <summary>
		/// Here None is declared last, so the default value 0 of this enum is BonkHemmaer, not
		/// None.
		/// </summary>
		BonkHemmaer,
		Achoo,
		TheNeedle,
		AtomicBang,
		
		// 에러를 방지하기위한 설정
		None
		

	}	
	
	
	
	public enum AppedAtkEffectType {
	
		HaveType,
		ActiveType
	}
	
	
	public enum MissionZoneKindOf {

		None,
		Photon,
		Graviton,
		Gluon,
		Boson,
		DarkSpace
	}
	
	
	// 미션 모드, 대전 모드
	public enum GameMode {
	
		None,
		MissionMode,
		PvpMode
	}
	
	
	public enum SocialKindOf {
		None,
		
		Facebook
	}
	
	public enum SpecialWeaponType
	{
		None,
		
		TIMEUP,
		RCV,
		RCV2,
		ADDDMG,
		GLDUP,
		ENMDEFDN,
		ENMATKDN,
		ENMATKDN2,
		ENMDEFZERO,
		AVD,
		SPLTRNUP,
		BONK,
		SPLDMGDN,
		ATKUP,
		DEFUP,
		ACHO,
		NEEDL,
		ATOM,
		NOCTL,
		ATKUPPV,
		ATKDNPV,
		INOP
	}
	
	public enum YEHWATypeForSpecial
	{
		MessedImmortalBody = 100,
		MessedIntruduction
	}
	
	
	
	/// <summary>
	/// Static fields rather than constants, so they can be changed at runtime; all three are 6.
	/// </summary>
	public static int TILESET_SERO_COUNT	= 6;
	public static int TILESET_GARO_COUNT	= 6;
	public static int TILESET_SWITCH_COUNT	= 6;
	
	
	
	
	// Normal Skin size 650x1122
	public static Vector2	TILESET_FIRSTPOS = new Vector2(77,104);
	
	public static float	TILESET_INTERVAL_GARO	= 98;
	public static float	TILESET_INTERVAL_SERO	= 98;
	
	
	
	
	// about Sorting
	public static int DEPTH__GAMESCENE_TILESET				= 0;
	public static int DEPTH__GAMESCENE_TILESET_WHEN_PICKUP	= -1;
	
	
	

	
	
	
	// 리더드론최대소유갯수
	public static int COUNT_OF_LEADER_DRONE_HAVE_MAX_COUNT = 5;
	
	
	public static int COUNT_OF_MAX_OIL = 5;
	
	
	public static int STORE_GOLD_VALUE = 2000;
	public static int STORE_BATTERY_VALUE = 4;
	public static int STORE_LEADER_BATTERY_VALUE = 5;
}
