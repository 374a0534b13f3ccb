/*
 * Client for the game server. Each public method gives a command name and name/value pairs to
 * Post, which starts a coroutine. The coroutine POSTs a form to serverAddress plus the command,
 * waits up to a timeout and parses the JSON reply into a dictionary. That dictionary, or null on
 * error, timeout or invalid JSON, goes to the method's own lambda, which builds typed results and
 * reports success as answer != null. Every request also carries the stored usr_key and usr_token,
 * and callbacks run only after at least one frame has passed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// 게임서버 통신 : serverAddress + 명령이름 으로 usr_key, usr_token 과 인자들을 POST 하고 JSON 응답을 받는다.
// 실패(에러, 타임아웃)하면 콜백에 isSuccess = false
public class HttpsManager : MonoBehaviour
{
	public string serverAddress = "http://localhost:8080/";

	void Awake ()
	{
		// The object is kept across scene loads, so coroutines for requests still in flight are
		// not stopped by a scene change.
		DontDestroyOnLoad (gameObject);
	}

	public void CreateAccount (Action<string, string, bool> callback)
	{
		Post ("CreateAccount", (answer) => {
			// On failure the callback gets empty strings for the key and token, and false.
			if (answer == null) {
				callback (string.Empty, string.Empty, false);
			} else {
				callback (answer ["usr_key"] as string, answer ["usr_token"] as string, true);
			}
		});
	}

	// 서버에 내 정보 전체를 올린다 (복원용)
	public void SaveMyInfos (Action<bool> callback)
	{
		PlayerInfoData playerInfo = FileDataManager.GetPlayerUserInfoData ();
		// These values are read while the argument list is built, before the request is sent. Each
		// drone list goes out as JSON text inside a single form field, produced by DronesToJson.
		Post ("SaveMyInfos", (answer) => {
			// A null callback is allowed here; the request is still sent and its result dropped.
			if (callback != null) callback (answer != null);
		}, "fb_id", playerInfo.facebookAccount, "nickname", playerInfo.nickName,
			"mission_group", playerInfo.progressMissionGroupNumber, "mission_number", playerInfo.progressMissionNumber,
			"gold", FileDataManager.GetGoldCount (), "battery", FileDataManager.GetBatteryCount (), "artifact", FileDataManager.GetArtifactCount (),
			"leaders", DronesToJson (FileDataManager.GetHaveLeaderDroneInfoAll_FormLeaderDroneData ()),
			"drones", DronesToJson (FileDataManager.GetHaveDroneInfoAll_FormDroneData ()),
			"def_leader", playerInfo.uuidOfSelectedDefenseLeaderDrone, "def_drone", playerInfo.uuidOfDefenseTeamDrone);
	}

	public void BackupAvailableCheck (string _fbId, Action<bool, bool> callback)
	{
		Post ("BackupAvailableCheck", (answer) => {
			// The first value is the server's available flag, forced to false when the request
			// failed; the second says whether the request succeeded. The (bool) cast needs a JSON
			// true/false under "available".
			callback (answer != null && (bool)answer ["available"], answer != null);
		}, "fb_id", _fbId);
	}

	public void FacebookConnect (string _fbId, string _name, Action<int, bool> callback)
	{
		Post ("FacebookConnect", (answer) => {
			// On failure the callback gets the local battery count unchanged; on success it gets
			// the server's battery value.
			callback (answer == null ? FileDataManager.GetBatteryCount () : Convert.ToInt32 (answer ["battery"]), answer != null);
		}, "fb_id", _fbId, "name", _name, "battery", FileDataManager.GetBatteryCount ());
	}

	public void GetRestoreDatas (string _fbId, Action<HttpsReturnValue_RestoreData, bool> callback)
	{
		Post ("GetRestoreDatas", (answer) => {
			// The object is created even on failure and is then passed on with its fields left at
			// their default values.
			HttpsReturnValue_RestoreData restoreData = new HttpsReturnValue_RestoreData ();
			if (answer != null) {
				restoreData.usr_key = answer ["usr_key"] as string;
				restoreData.usr_token = answer ["usr_token"] as string;
				// The server's mission_group number is cast straight to the zone enum.
				restoreData.missionGroupKindOf = (GlobalConfig.MissionZoneKindOf)Convert.ToInt32 (answer ["mission_group"]);
				restoreData.missionNumber = Convert.ToInt32 (answer ["mission_number"]);
				restoreData.gold = Convert.ToInt32 (answer ["gold"]);
				restoreData.battery = Convert.ToInt32 (answer ["battery"]);
				restoreData.artifact = Convert.ToInt32 (answer ["artifact"]);
				// Each drone list is rebuilt through DronesFromList, which takes the drone stats
				// from the schema.
				restoreData.arrayOfLeaderDroneInfo = DronesFromList (Items (answer, "leaders"));
				restoreData.arrayOfDroneInfos = DronesFromList (Items (answer, "drones"));
			}
			callback (restoreData, answer != null);
		}, "fb_id", _fbId);
	}

	// 같은 페이스북 아이디를 가진 다른 계정들을 서버에서 지운다
	public void RemoveEqualFacebookIDAccountFromConyServer ()
	{
		// Fire-and-forget: the reply is ignored.
		Post ("RemoveEqualFacebookIDAccount", (answer) => {}, "fb_id", FileDataManager.GetPlayerUserInfoData ().facebookAccount);
	}

	public void FirstLeaderDroneSelect (string _uuid, GlobalConfig.DroneKindOf _kindOfDrone, GlobalConfig.DroneRaceKindOf _kindOfRace, Action<bool> callback)
	{
		Post ("FirstLeaderDroneSelect", (answer) => callback (answer != null), "uuid", _uuid, "drn_id", (int)_kindOfDrone, "race", (int)_kindOfRace);
	}

	public void PurchaseDrone (DroneInfoData _droneData, Action<bool> callback)
	{
		// The single drone is sent as JSON object text in the "drone" field.
		Post ("PurchaseDrone", (answer) => callback (answer != null), "drone", BBJson.Serialize (DroneToDict (_droneData)));
	}

	public void MissionCompleted (int _missionGroup, int _missionNumber, Action<bool> callback)
	{
		Post ("MissionCompleted", (answer) => callback (answer != null), "mission_group", _missionGroup, "mission_number", _missionNumber);
	}

	// 나에게 온 도움요청 목록
	public void GetHelpMissionList (Action<List<HttpsReturnValue_GetHelpMissionList>, bool> callback)
	{
		Post ("GetHelpMissionList", (answer) => {
			List<HttpsReturnValue_GetHelpMissionList> list = new List<HttpsReturnValue_GetHelpMissionList> ();
			// When answer is null, Items returns an empty list, so the callback gets an empty list
			// together with false.
			foreach (Dictionary<string, object> item in Items (answer, "requests")) {
				HttpsReturnValue_GetHelpMissionList request = new HttpsReturnValue_GetHelpMissionList ();
				request.request_facebook_id = item ["request_facebook_id"] as string;
				request.req_mission_id = item ["req_mission_id"] as string;
				request.fb_friend1_id = item ["fb_friend1_id"] as string;
				request.fb_friend2_id = item ["fb_friend2_id"] as string;
				request.fb_friend3_id = item ["fb_friend3_id"] as string;
				request.fb_friend4_id = item ["fb_friend4_id"] as string;
				list.Add (request);
			}
			callback (list, answer != null);
		});
	}

	public void RequestHelpMission (string _friendIDs, int _missionNumber, int _missionGroup, Action<bool> callback)
	{
		Post ("RequestHelpMission", (answer) => callback (answer != null), "friend_ids", _friendIDs, "mission_number", _missionNumber, "mission_group", _missionGroup);
	}

	public void IWillHelpMission (string _reqMissionId, Action<bool, int, bool> callback)
	{
		Post ("IWillHelpMission", (answer) => {
			if (answer == null) {
				callback (false, FileDataManager.GetBatteryCount (), false);
			} else {
				// The "helped" value must be a JSON boolean for the (bool) cast. Battery then
				// takes the server's count.
				callback ((bool)answer ["helped"], Convert.ToInt32 (answer ["battery"]), true);
			}
		}, "req_mission_id", _reqMissionId, "battery", FileDataManager.GetBatteryCount ());
	}

	public void GetFacebookFriendsListForUsingThisGame (int _missionGroup, int _missionNumber, Action<List<HttpsReturnValue_GetFacebookFriendsListUsingGame>, bool> callback)
	{
		Post ("GetFacebookFriendsListForUsingThisGame", (answer) => {
			List<HttpsReturnValue_GetFacebookFriendsListUsingGame> list = new List<HttpsReturnValue_GetFacebookFriendsListUsingGame> ();
			foreach (Dictionary<string, object> item in Items (answer, "friends")) {
				HttpsReturnValue_GetFacebookFriendsListUsingGame friend = new HttpsReturnValue_GetFacebookFriendsListUsingGame ();
				friend.facebookID = item ["facebookID"] as string;
				friend.facebookNickName = item ["facebookNickName"] as string;
				friend.imageURL = item ["imageURL"] as string;
				list.Add (friend);
			}
			callback (list, answer != null);
		}, "mission_group", _missionGroup, "mission_number", _missionNumber);
	}

	// PVP 상대 목록
	public void LoadPVPUserInfos (Action<List<HttpsReturnValue_LoadPVPUserInfos>, bool> callback)
	{
		Post ("LoadPVPUserInfos", (answer) => {
			List<HttpsReturnValue_LoadPVPUserInfos> list = new List<HttpsReturnValue_LoadPVPUserInfos> ();
			foreach (Dictionary<string, object> item in Items (answer, "users")) {
				HttpsReturnValue_LoadPVPUserInfos user = new HttpsReturnValue_LoadPVPUserInfos ();
				user.pvp_id = item ["pvp_id"] as string;
				user.facebook_id = item ["facebook_id"] as string;
				// Convert.ToInt32 accepts the long or double that BBJson produces. A double is
				// rounded to the nearest even integer, so 2.5 becomes 2 and 3.5 becomes 4.
				user.leaderDrone_AP = Convert.ToInt32 (item ["leaderDrone_AP"]);
				user.leaderDrone_ATK = Convert.ToInt32 (item ["leaderDrone_ATK"]);
				user.leaderDrone_DEF = Convert.ToInt32 (item ["leaderDrone_DEF"]);
				user.leaderDrone_drn_id = (GlobalConfig.DroneKindOf)Convert.ToInt32 (item ["leaderDrone_drn_id"]);
				user.leaderDrone_gradeLevel = Convert.ToInt32 (item ["leaderDrone_gradeLevel"]);
				user.leaderDrone_wp_id = (GlobalConfig.WeaponKindOf)Convert.ToInt32 (item ["leaderDrone_wp_id"]);
				user.drone_AP = Convert.ToInt32 (item ["drone_AP"]);
				user.drone_ATK = Convert.ToInt32 (item ["drone_ATK"]);
				user.drone_DEF = Convert.ToInt32 (item ["drone_DEF"]);
				user.drone_drn_id = (GlobalConfig.DroneKindOf)Convert.ToInt32 (item ["drone_drn_id"]);
				user.gold = Convert.ToInt32 (item ["gold"]);
				list.Add (user);
			}
			callback (list, answer != null);
		});
	}

	public void ProcessPvpResult (string _pvpId, bool _isWin, Action<HttpsReturnValue_ProcessPvpResult, bool> callback)
	{
		// is_win is sent as 1 or 0, because Convert.ToString(true) in Post would send "True".
		Post ("ProcessPvpResult", (answer) => {
			HttpsReturnValue_ProcessPvpResult result = new HttpsReturnValue_ProcessPvpResult ();
			if (answer != null) {
				result.win_atk = Convert.ToInt32 (answer ["win_atk"]);
				result.lose_atk = Convert.ToInt32 (answer ["lose_atk"]);
				result.win_def = Convert.ToInt32 (answer ["win_def"]);
				result.lose_def = Convert.ToInt32 (answer ["lose_def"]);
				result.gold = Convert.ToInt32 (answer ["gold"]);
			}
			callback (result, answer != null);
		}, "pvp_id", _pvpId, "is_win", _isWin ? 1 : 0);
	}

	public void GetRankingDatas (Action<HttpsReturnValue_RankingData, bool> callback)
	{
		Post ("GetRankingDatas", (answer) => {
			HttpsReturnValue_RankingData rankingData = new HttpsReturnValue_RankingData ();
			if (answer != null) {
				rankingData.myAtkPoint = Convert.ToInt32 (answer ["myAtkPoint"]);
				rankingData.myDefPoint = Convert.ToInt32 (answer ["myDefPoint"]);
				rankingData.myAtkRanking = Convert.ToInt32 (answer ["myAtkRanking"]);
				rankingData.myDefRanking = Convert.ToInt32 (answer ["myDefRanking"]);
				// Each entry is tagged with the list it came from, ATK or DEF.
				rankingData.arrayOfAtkRankingData = RankingsFromList (Items (answer, "atk"), HttpsReturnValue_RankingData.Type.ATK);
				rankingData.arrayOfDefRankingData = RankingsFromList (Items (answer, "def"), HttpsReturnValue_RankingData.Type.DEF);
			}
			callback (rankingData, answer != null);
		});
	}

	//---------------------------------------------------------------------

	// _fields : 이름, 값, 이름, 값 ...
	void Post (string _command, Action<Dictionary<string, object>> callback, params object[] _fields)
	{
		// _fields must hold an even number of items, each name a string followed by its value.
		StartCoroutine (Coroutine_Post (_command, callback, _fields));
	}

	IEnumerator Coroutine_Post (string _command, Action<Dictionary<string, object>> callback, object[] _fields)
	{
		PlayerInfoData playerInfo = FileDataManager.GetPlayerUserInfoData ();
		WWWForm form = new WWWForm ();
		form.AddField ("usr_key", playerInfo.usr_key);
		form.AddField ("usr_token", playerInfo.usr_token);
		for (int i = 0; i < _fields.Length; i += 2) {
			// Values become text through Convert.ToString: the int 5 becomes "5", strings pass
			// through unchanged, and null becomes an empty string.
			form.AddField ((string)_fields [i], Convert.ToString (_fields [i + 1]));
		}

		WWW www = new WWW (serverAddress + _command, form);
		// If Time.time is 10 and the timeout constant is 15, waiting stops at 25 even if the
		// download is not finished.
		float timeOut = Time.time + DF.TIMEOUT_FROM_SERVER_RESPONSE;
		// The do-while yields before its first check, so the callback never runs in the same frame
		// as the call.
		do {
			yield return null;
		} while (www.isDone == false && Time.time < timeOut);

		Dictionary<string, object> answer = null;
		// Only a finished request without an error is parsed. The as cast also gives null when the
		// top-level JSON is an array or a scalar, so callers treat that as a failure.
		if (www.isDone == true && string.IsNullOrEmpty (www.error) == true) {
			answer = BBJson.Deserialize (www.text) as Dictionary<string, object>;
		}
		// The log shows the raw reply on success; otherwise it shows the WWW error, or "timeout"
		// if the request never finished.
		BBDebug.Log ("HttpsManager> " + _command + " : " + (answer != null ? www.text : "fail " + (www.isDone ? www.error : "timeout")));
		callback (answer);
	}

	/// <summary>
	/// Returns the object entries of the array under _key, or an empty list when _answer is null.
	/// The casts expect that key to hold an array of JSON objects.
	/// </summary>
	static List<Dictionary<string, object>> Items (Dictionary<string, object> _answer, string _key)
	{
		List<Dictionary<string, object>> items = new List<Dictionary<string, object>> ();
		if (_answer != null) {
			foreach (object item in (List<object>)_answer [_key]) {
				items.Add ((Dictionary<string, object>)item);
			}
		}
		return items;
	}

	/// <summary>
	/// Enums are cast to int so that BBJson writes numbers and not names; the skin flags are
	/// written as JSON booleans.
	/// </summary>
	static Dictionary<string, object> DroneToDict (DroneInfoData _drone)
	{
		Dictionary<string, object> dict = new Dictionary<string, object> ();
		dict.Add ("uuid", _drone.uuid);
		dict.Add ("drn_id", (int)_drone.kindOfDrone);
		dict.Add ("level", _drone.droneLevel);
		dict.Add ("exp", _drone.exp_now);
		// The server keys differ from the field names: "ap" carries life and "atk" carries dmg.
		dict.Add ("ap", _drone.life);
		dict.Add ("atk", _drone.dmg);
		dict.Add ("def", _drone.def);
		dict.Add ("wp_id", (int)_drone.wp_id);
		dict.Add ("skin2", _drone.isAvailableSkin2);
		dict.Add ("skin3", _drone.isAvailableSkin3);
		dict.Add ("skin", (int)_drone.selectedSkinKindOf);
		return dict;
	}

	static string DronesToJson (List<DroneInfoData> _drones)
	{
		List<object> list = new List<object> ();
		foreach (DroneInfoData drone in _drones) {
			list.Add (DroneToDict (drone));
		}
		return BBJson.Serialize (list);
	}

	// 서버에는 종류, 레벨, 경험치만 있으므로 나머지는 스키마에서 다시 만든다
	static List<DroneInfoData> DronesFromList (List<Dictionary<string, object>> _items)
	{
		List<DroneInfoData> drones = new List<DroneInfoData> ();
		foreach (Dictionary<string, object> item in _items) {
			// The schema builds the drone from its kind, level and exp; uuid and the skin fields
			// are then taken from the server.
			DroneInfoData drone = SchemaFileManager.GetDroneInfoData ((GlobalConfig.DroneKindOf)Convert.ToInt32 (item ["drn_id"]), Convert.ToInt32 (item ["level"]), Convert.ToInt32 (item ["exp"]));
			drone.uuid = item ["uuid"] as string;
			drone.isAvailableSkin2 = (bool)item ["skin2"];
			drone.isAvailableSkin3 = (bool)item ["skin3"];
			drone.selectedSkinKindOf = (GlobalConfig.SkinKindOf)Convert.ToInt32 (item ["skin"]);
			drones.Add (drone);
		}
		return drones;
	}

	static List<HttpsReturnValue_RankingData.RankingData> RankingsFromList (List<Dictionary<string, object>> _items, HttpsReturnValue_RankingData.Type _type)
	{
		List<HttpsReturnValue_RankingData.RankingData> rankings = new List<HttpsReturnValue_RankingData.RankingData> ();
		foreach (Dictionary<string, object> item in _items) {
			HttpsReturnValue_RankingData.RankingData ranking = new HttpsReturnValue_RankingData.RankingData ();
			ranking.type = _type;
			ranking.rank = Convert.ToInt32 (item ["rank"]);
			ranking.rankPoints = Convert.ToInt32 (item ["rankPoints"]);
			ranking.facebookAccount = item ["facebookAccount"] as string;
			ranking.atkPoint = Convert.ToInt32 (item ["atkPoint"]);
			ranking.defPoint = Convert.ToInt32 (item ["defPoint"]);
			rankings.Add (ranking);
		}
		return rankings;
	}
}
