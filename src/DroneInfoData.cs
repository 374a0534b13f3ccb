/*
 * Defines the serializable record for one drone: identity and type, combat stats, level and
 * upgrade costs, skin choice, and a life and time value for each numbered stage of four series.
 * Every new instance gets its own uuid, so records can be told apart by that string. Defaults come
 * from field initializers, and enum fields start at their zero member.
 */
using System;
using UnityEngine;

// 드론의 정보가 담긴 클래스.
[Serializable]
public class DroneInfoData
{
	//Instance Variable Area

	//DB_Drone_Data Column과 관계되는 변수들
	public string uuid = string.Empty; //각 드론들의 고유번호를 UUID로 식별하기
	public GlobalConfig.DroneKindOf kindOfDrone; //드론종류
	public string displayName = string.Empty; //드론이름
	public GlobalConfig.WeaponKindOf wp_id; //무기종류 io. 일반무기9종과 특수무기4class
	public GlobalConfig.DroneRankKindOf rank; //드론분류

	public GlobalConfig.SpecialWeaponType dmg_type;  //1은 독가스계열. 2는 디버프계열
	public int dmg; //데미지수
	public int life; //드론의 체력
	public int def; //드론의 방어력

	public int dmg_turn;
	public int dmg_value;
	public int dmg_current_turn;

	public int sell_price;
	/// <summary>
	/// Levels start at 1, while the sell price, upgrade cost and experience fields start at 0.
	/// </summary>
	public int droneLevel = 1; //드론의 레벨
	public int lvup_gold;
	public int lvup_exp;
	public int exp_now;
	public int time; //투입시간

	public GlobalConfig.DroneRaceKindOf kindOfRace; //드론 종족(외계인족, 지구족)

	//드론 스킨 관련
	public GlobalConfig.SkinKindOf selectedSkinKindOf; //현재 사용하고있는 스킨
	/// <summary>
	/// Only the first skin is available by default; skins 2 and 3 start unavailable.
	/// </summary>
	public bool isAvailableSkin1 = true; //스킨1 사용가능여부
	public bool isAvailableSkin2;
	public bool isAvailableSkin3;

	//포톤시리즈
	public int photon_1_life;
	/// <summary>
	/// Each series holds nine numbered life and time pairs, and the same layout repeats for
	/// graviton, gluon and boson, giving 4 × 9 × 2 = 72 ints.
	/// </summary>
	public int photon_1_time;

	public int photon_2_life;
	public int photon_2_time;

	public int photon_3_life;
	public int photon_3_time;

	public int photon_4_life;
	public int photon_4_time;

	public int photon_5_life;
	public int photon_5_time;

	public int photon_6_life;
	public int photon_6_time;

	public int photon_7_life;
	public int photon_7_time;

	public int photon_8_life;
	public int photon_8_time;

	public int photon_9_life;
	public int photon_9_time;

	//중력자 시리즈
	public int graviton_1_life;
	public int graviton_1_time;

	public int graviton_2_life;
	public int graviton_2_time;

	public int graviton_3_life;
	public int graviton_3_time;

	public int graviton_4_life;
	public int graviton_4_time;

	public int graviton_5_life;
	public int graviton_5_time;

	public int graviton_6_life;
	public int graviton_6_time;

	public int graviton_7_life;
	public int graviton_7_time;

	public int graviton_8_life;
	public int graviton_8_time;

	public int graviton_9_life;
	public int graviton_9_time;

	//글루온 시리즈
	public int gluon_1_life;
	public int gluon_1_time;

	public int gluon_2_life;
	public int gluon_2_time;

	public int gluon_3_life;
	public int gluon_3_time;

	public int gluon_4_life;
	public int gluon_4_time;

	public int gluon_5_life;
	public int gluon_5_time;

	public int gluon_6_life;
	public int gluon_6_time;

	public int gluon_7_life;
	public int gluon_7_time;

	public int gluon_8_life;
	public int gluon_8_time;

	public int gluon_9_life;
	public int gluon_9_time;

	//보슨 시리즈
	public int boson_1_life;
	public int boson_1_time;

	public int boson_2_life;
	public int boson_2_time;

	public int boson_3_life;
	public int boson_3_time;

	public int boson_4_life;
	public int boson_4_time;

	public int boson_5_life;
	public int boson_5_time;

	public int boson_6_life;
	public int boson_6_time;

	public int boson_7_life;
	public int boson_7_time;

	public int boson_8_life;
	public int boson_8_time;

	public int boson_9_life;
	public int boson_9_time;

	//Instance Initialization Area
	public DroneInfoData()
	{
		// Replaces the empty initializer with a fresh random Guid in its 36-character hyphenated
		// form, five hex groups of 8-4-4-4-12.
		uuid = Guid.NewGuid().ToString();
	}
}
