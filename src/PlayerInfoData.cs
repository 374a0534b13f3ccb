/*
 * Defines the serializable saved player record: level and experience, mission progress, boost
 * counts, the drone uuids chosen for the attack and defense teams and their leaders, per-series
 * mission values, and account fields for the Facebook link. The lobby popup reads this record,
 * sets facebookAccount and nickName, and saves it back.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerInfoData
{
	//Instance Variable Area

	//DB_PlayerInfo_Data Column과 관계되는 변수들
	public string nickName = string.Empty; //플레이어 닉네임
	/// <summary>
	/// A new player starts at level 1 and mission group 1, with the mission count and experience at
	/// 0.
	/// </summary>
	public int level = 1; //플레이어 레벨
	public int exp; //플레이어 경험치
	public int progressMissionNumber; //메인미션 진행카운트
	public int progressMissionGroupNumber = 1;
	public int tutorial;
	public GlobalConfig.DroneKindOf kindOfSelectedLeaderDrone; //공격팀 리더의 드론종류
	public string uuidOfSelectedAttakLeaderDrone = string.Empty; //공격팀 리더의 uuid
	public int boostCountAp;
	public int boostCountAtk;
	public int boostCountDef;

	/// <summary>
	/// Five attack slots and one defense slot, each defaulting to string.Empty like the leader
	/// uuids.
	/// </summary>
	public string uuidOfAtckTeamDrone1 = string.Empty;
	public string uuidOfAtckTeamDrone2 = string.Empty;
	public string uuidOfAtckTeamDrone3 = string.Empty;
	public string uuidOfAtckTeamDrone4 = string.Empty;
	public string uuidOfAtckTeamDrone5 = string.Empty;
	public string uuidOfDefenseTeamDrone = string.Empty;
	public string uuidOfSelectedDefenseLeaderDrone = string.Empty;

	//유저 아티팩트 관련
	public int artifact;

	//포톤시리즈
	public int photon_mission_1;
	/// <summary>
	/// Each of the five series here has ten numbered mission values, 1 through 10, making 50 ints
	/// in all, against nine stages per series in DroneInfoData.
	/// </summary>
	public int photon_mission_2;
	public int photon_mission_3;
	public int photon_mission_4;
	public int photon_mission_5;
	public int photon_mission_6;
	public int photon_mission_7;
	public int photon_mission_8;
	public int photon_mission_9;
	public int photon_mission_10;

	//중력자 시리즈
	public int graviton_mission_1;
	public int graviton_mission_2;
	public int graviton_mission_3;
	public int graviton_mission_4;
	public int graviton_mission_5;
	public int graviton_mission_6;
	public int graviton_mission_7;
	public int graviton_mission_8;
	public int graviton_mission_9;
	public int graviton_mission_10;

	//글루온 시리즈
	public int gluon_mission_1;
	public int gluon_mission_2;
	public int gluon_mission_3;
	public int gluon_mission_4;
	public int gluon_mission_5;
	public int gluon_mission_6;
	public int gluon_mission_7;
	public int gluon_mission_8;
	public int gluon_mission_9;
	public int gluon_mission_10;

	//보슨 시리즈
	public int boson_mission_1;
	public int boson_mission_2;
	public int boson_mission_3;
	public int boson_mission_4;
	public int boson_mission_5;
	public int boson_mission_6;
	public int boson_mission_7;
	public int boson_mission_8;
	public int boson_mission_9;
	public int boson_mission_10;

	//다크스페이스 시리즈
	public int darkspace_mission_1;
	public int darkspace_mission_2;
	public int darkspace_mission_3;
	public int darkspace_mission_4;
	public int darkspace_mission_5;
	public int darkspace_mission_6;
	public int darkspace_mission_7;
	public int darkspace_mission_8;
	public int darkspace_mission_9;
	public int darkspace_mission_10;

	//페이스북벌크
	public string usr_token = string.Empty;
	public string usr_key = string.Empty;
	/// <summary>
	/// Set from the id returned after a successful login; the popup does not write usr_token or
	/// usr_key.
	/// </summary>
	public string facebookAccount = string.Empty;

	//Instance Initialization Area
	public PlayerInfoData()
	{
		// The body is empty, so every default comes from the field initializers, unlike
		// DroneInfoData, whose constructor also assigns a uuid.
	}
}
