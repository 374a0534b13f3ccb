/*
 * Lazily created singleton held in a static field, so its values last across scene loads. It holds
 * the sound switches and the mission or PVP opponent chosen before the game scene starts.
 */
using System.Collections.Generic;
using UnityEngine;

// 씬 사이에 공유되는 게임 설정과 선택된 미션 정보 (싱글톤)
public class MyShared
{
	private static MyShared single;
	
	public bool is_iPhone5;
	public bool isSoundEffectAvailable = true;
	public bool isSoundBackMusicAvailable = true;
	public bool isChartboostAD;
	
	public GlobalConfig.GameMode gameMode = GlobalConfig.GameMode.None;
	public GlobalConfig.MissionZoneKindOf selectedMissionGroupForMissionPlay = GlobalConfig.MissionZoneKindOf.Photon;
	public int selectedMissionNumber;
	public bool isBossThisMission;
	public List<string> arrayOfBossMissionHelperFriends;
	public HttpsReturnValue_LoadPVPUserInfos pvpUserInfo;
	
	public static MyShared shared()
	{
		if(single == null)
		{
			single = new MyShared();
			// This is evaluated once, on first access: a screen 1136 pixels tall gives true.
			single.is_iPhone5 = (Screen.height == 1136);
		}
		return single;
	}
	
	// 게임씬에 들어가기 전에 플레이할 미션(또는 PVP 상대)을 세팅한다
	public void SettingBeforeGameStart(GlobalConfig.MissionZoneKindOf _zone, int _missionNumber, GlobalConfig.GameMode _gameMode, bool _isBoss, List<string> _helperIds, HttpsReturnValue_LoadPVPUserInfos _pvpUserInfo)
	{
		// Every call overwrites all six fields, so nothing from an earlier selection is carried
		// over; PVP, for example, passes null helpers.
		selectedMissionGroupForMissionPlay = _zone;
		selectedMissionNumber = _missionNumber;
		gameMode = _gameMode;
		isBossThisMission = _isBoss;
		arrayOfBossMissionHelperFriends = _helperIds;
		pvpUserInfo = _pvpUserInfo;
	}
}
