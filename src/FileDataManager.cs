/*
 * Keeps the game's saved state in ES2 storage, with each constant key naming its own entry and
 * carrying its storage settings in the query part. Counts and flags are single values, and their
 * getters return 0, false or an empty string when the key is absent. Owned drones and leader
 * drones are each one JSON array string. The Add, Edit and Remove methods load that array as
 * dictionaries, change it, and serialize the whole array back. The player record is one JSON
 * object, and team-edit and mission methods follow the same load, change, save pattern on it. The
 * only shared in-memory state is the cached cp_httpsManager, which is looked up by tag on first
 * use.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using Ionic.Zlib;
using UnityEngine;

/// <summary>
/// Every member is static and called on the type itself; no method here reads or writes instance
/// state.
/// </summary>
public class FileDataManager : MonoBehaviour
{
    /// <summary>
    /// Starts null and is filled the first time SetMissionCleared or ClearAllPlayerUserInfoData
    /// needs it, from the scene object tagged HttpsManager; after that the same reference is reused
    /// by every caller. The lookup requires such a tagged object with an HttpsManager component in
    /// the scene.
    /// </summary>
    public static HttpsManager cp_httpsManager = null;

    #region KEYS

    // 드론 정보 리스트
    private const string KEY_MY_DRONE_INFO              = "have_droneinfo.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";

    // LeaderDrone 리스트
    private const string KEY_MY_LEADER_DRONE_INFO       = "have_leaderdroneinfo.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    
    // 유저 정보
    private const string KEY_USER_INFODATA              = "user_info.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";

    // 기름관련
    private const string KEY_OIL_CHARGE_TIME            = "oilchargetime.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";

    // ETC 정보
    private const string KEY_COMPENSATION_FACEBOOK_BATTERY = "etcinfo.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    /// <summary>
    /// Holds a plain int saved by SetPatrolRemainCount; GetPatrolRemainCount reads 0 while the key
    /// is absent.
    /// </summary>
    private const string KEY_PATROL_REMAIN_COUNT = "patrolRemainCnt.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";

    // 페이스북 친구들 리스트
    private const string KEY_FACEBOOK_FRIENDS_LIST      = "friendFriendList.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";

    // 재화 개수
    private const string KEY_COUNT_BATTERY              = "batteryCnt.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    /// <summary>
    /// Oil is the only count with an upper bound: SetOilCount clamps to
    /// GlobalConfig.COUNT_OF_MAX_OIL before writing to this key.
    /// </summary>
    private const string KEY_COUNT_OIL                  = "oilCnt.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    /// <summary>
    /// Gold, battery and artifact counts are written exactly as passed, with no upper or lower
    /// bound.
    /// </summary>
    private const string KEY_COUNT_GOLD                 = "goldCnt.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    /// <summary>
    /// ClearAllPlayerUserInfoData resets this count by saving 0 rather than deleting the key, so
    /// the stored value afterwards is a real 0.
    /// </summary>
    private const string KEY_COUNT_ARTIFACT             = "artifact.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";

    // 특별 무기 획득 여부
    private const string KEY_IS_GOT_ACHOO               = "achoo.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    /// <summary>
    /// Each special-weapon key stores true once GotSpecialWeapon runs for that kind, and an absent
    /// key reads as false.
    /// </summary>
    private const string KEY_IS_GOT_BONK_HAMMER         = "bonkHammer.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    private const string KEY_IS_GOT_THE_NEEDLE          = "theNeedle.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    private const string KEY_IS_GOT_ATOMIC_BANG         = "atomicBang.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";

    // 배터리맨 획득 여부
    private const string KEY_IS_GOT_BATTERYMAN_ATTACK   = "batAttack.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    /// <summary>
    /// BatteryMan flags follow the same rule as the weapon flags: true once obtained, false while
    /// the key is absent.
    /// </summary>
    private const string KEY_IS_GOT_BATTERYMAN_GOLD     = "batGold.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    /// <summary>
    /// Deleted together with the Attack and Gold flags by ClearBatteryMans.
    /// </summary>
    private const string KEY_IS_GOT_BATTERYMAN_MULTI    = "batMulti.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";

    // 푸시 알람 토큰 
    private const string KEY_PUSHALARM_TOKEN            = "pushAlarmToken.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";

    // Opening Scene 을 보았는지
    private const string KEY_OPENINGSCENE_IS_SEE        = "openingSceneSee.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";

    /// <summary>
    /// One reward-received flag per mission zone; the set and get methods in the
    /// MISSION_ISLAND_REWARD region map each handled MissionZoneKindOf value to one of these five
    /// keys.
    /// </summary>
    private const string KEY_MISSION_ISLAND_CLEAR_REWARD_PHOTON         = "prwd.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    private const string KEY_MISSION_ISLAND_CLEAR_REWARD_GRAVITON       = "grrwd.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    private const string KEY_MISSION_ISLAND_CLEAR_REWARD_GLUON          = "glrwd.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    private const string KEY_MISSION_ISLAND_CLEAR_REWARD_BOSON          = "brwd.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    private const string KEY_MISSION_ISLAND_CLEAR_REWARD_DARKSPACE      = "darkrwd.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";

    // 첫 전투를 했는지?
    private const string KEY_PLAY_FIRST_BATTLE          = "plfirstmission.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";

    // 받은 영수증 데이터 중 체크 안한 데이터  키
    private const string KEY_IAB_NOT_CHCKED_PURCHASE_DATA  = "IABpurchaseData.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    /// <summary>
    /// Paired with the purchase-data key above; each holds a single string, so a later save
    /// replaces the earlier one and ClearIABNotCheckedReceipt removes both together.
    /// </summary>
    private const string KEY_IAB_NOT_CHCKED_SIGNATURE      = "IABsignature.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";

    // 튜토리얼을 확인 했는지
    private const string KEY_UI_TUTORIAL_MISSION_ISLAND_BASE   = "UITutoMissionBase.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    /// <summary>
    /// Each tutorial key holds true after its SetUITutorial method runs; the matching getter reads
    /// false while the key is absent, and ClearAllPlayerUserInfoData deletes all six.
    /// </summary>
    private const string KEY_UI_TUTORIAL_MISSION_LIST_ZOOM     = "UITutoMissionListZoom.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    private const string KEY_UI_TUTORIAL_MISSION_INFO_WND      = "UITutoMissionInfoWnd.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    private const string KEY_UI_TUTORIAL_BASE                  = "UITutoBase.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    private const string KEY_UI_TUTORIAL_TEAM                  = "UITutoTeam.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";
    private const string KEY_UI_TUTORIAL_STORE                 = "UITutoStore.usr?encrypt=true&password=PASSWORD_PLACEHOLDER";

    #endregion

    #region RESCOURCE Functions

    // 기름 개수
    public static void SetOilCount(int count)
    {
        // Only the upper bound is enforced. If the maximum were 100, a request for 130 would save
        // 100, while a negative count is saved unchanged.
        if(count > GlobalConfig.COUNT_OF_MAX_OIL)
        {
            count = GlobalConfig.COUNT_OF_MAX_OIL;
        }
        // Overwrites the stored int outright; callers that want to add go through AddOilCount.
        ES2.Save(count, KEY_COUNT_OIL);
    }
    public static void AddOilCount(int count)  // 현재 기름 값에 더해서 저장
    {
        // Read, add, save: the stored value (0 when absent) plus count is passed to SetOilCount,
        // so the clamp applies to the sum. For example, with stored 90, a maximum of 100 and an
        // add of 20, the sum 110 is saved as 100.
        int currCnt = GetOilCount();
        currCnt += count;
        SetOilCount(currCnt);
    }
    public static int GetOilCount()
    {
        // An absent key means nothing has been saved yet or it was deleted, so the count reads as
        // 0 instead of calling ES2.Load on a missing entry.
        if (false == ES2.Exists(KEY_COUNT_OIL))
        {
            return 0;
        }
        return ES2.Load<int>(KEY_COUNT_OIL);
    }

    // 골드 개수
    public static void SetGoldCount(int count)
    {
        // No clamp here, so any value AddGoldCount computes is stored as given, including a
        // negative one.
        ES2.Save(count, KEY_COUNT_GOLD);
    }
    public static void AddGoldCount(int count) // 현재 골드 값에 더해서 저장
    {
        // Same read-add-save pattern as AddOilCount but without a cap. For example, stored 500
        // plus -700 saves -200. The int addition runs unchecked by default, so a sum past
        // int.MaxValue wraps to a negative number.
        int currCnt = GetGoldCount();
        currCnt += count;
        SetGoldCount(currCnt);
    }
    public static int GetGoldCount()
    {
        if (false == ES2.Exists(KEY_COUNT_GOLD))
        {
            return 0;
        }
        return ES2.Load<int>(KEY_COUNT_GOLD);
    }

    // 배터리 개수
    public static void SetBatteryCount(int count)
    {
        // Written as given; ClearAllPlayerUserInfoData calls this with 0 to reset the battery
        // count.
        ES2.Save(count, KEY_COUNT_BATTERY);
    }
    public static void AddBatteryCount(int count) // 현재 배터리 값에 더해서 저장
    {
        // Adds to the stored battery count (0 when absent) and saves the sum with no bounds check.
        int currCnt = GetBatteryCount();
        currCnt += count;
        SetBatteryCount(currCnt);
    }
    public static int GetBatteryCount()
    {
        if (false == ES2.Exists(KEY_COUNT_BATTERY))
        {
            return 0;
        }
        return ES2.Load<int>(KEY_COUNT_BATTERY);
    }

    // 아티팩트 개수
    public static void SetArtifactCount(int count)
    {
        // Written as given; there is no cap for artifacts.
        ES2.Save(count, KEY_COUNT_ARTIFACT);
    }
    public static void AddArtifactCount(int count) // 현재 아티팩트 값에 더해서 저장
    {
        // Adds to the stored artifact count (0 when absent); a negative count removes artifacts
        // and can leave a negative total.
        int currCnt = GetArtifactCount();
        currCnt += count;
        SetArtifactCount(currCnt);
    }
    public static int GetArtifactCount()
    {
        if (false == ES2.Exists(KEY_COUNT_ARTIFACT))
        {
            return 0;
        }
        return ES2.Load<int>(KEY_COUNT_ARTIFACT);
    }

    #endregion

    #region DRONE Functions
    /// <summary>
    /// Appends one owned drone to the JSON array under KEY_MY_DRONE_INFO after a field check. The
    /// whole array is loaded, extended and written back, so every call rewrites the full list.
    /// </summary>
    public static void AddNewHaveDrone(DroneInfoData droneData)
    {
        // Rejects an empty uuid, a level below 1, negative current exp, non-positive level-up exp,
        // kind None, or a zero dmg, life or def. The uuid is compared only with string.Empty, so a
        // null uuid passes this check. Rejected data is logged and nothing is written.
        if (droneData.uuid == string.Empty || 
            droneData.droneLevel <= 0 ||
            droneData.exp_now < 0 || 
            droneData.lvup_exp <= 0 || 
            droneData.kindOfDrone == GlobalConfig.DroneKindOf.None || 
            droneData.dmg == 0 ||
            droneData.life == 0 ||
            droneData.def == 0)
        {
            Debug.LogError("드론을 저장할 데이터가 올바르지 않습니다");
            return;
        }

        BBDebug.Log("드론을 저장함 : " + droneData.displayName);

        // Starts from the stored dictionaries as parsed. No uuid lookup happens, so adding a uuid
        // that is already stored leaves two entries with it.
        List<Dictionary<string, object>> arrayOfDroneData = GetHaveDroneInfoAll_FormDictionary();

        // Enum fields are stored as their int values. These key names must match the ones
        // GetHaveDroneInfoAll_FormDroneData reads, because that loader indexes each key directly
        // and throws KeyNotFoundException on a missing one.
        Dictionary<string, object> newDict = new Dictionary<string, object>();
        newDict.Add("uuid", droneData.uuid);
        newDict.Add("kindOfDrone", (int)droneData.kindOfDrone);
        newDict.Add("wp_id", (int)droneData.wp_id);
        newDict.Add("rank", (int)droneData.rank);
        newDict.Add("displayName", droneData.displayName);
        newDict.Add("droneLevel", droneData.droneLevel);
        newDict.Add("dmg", droneData.dmg);
        newDict.Add("life", droneData.life);
        newDict.Add("def", droneData.def);
        newDict.Add("dmg_type", (int)droneData.dmg_type);
        newDict.Add("dmg_turn", droneData.dmg_turn);
        newDict.Add("dmg_value", droneData.dmg_value);
        newDict.Add("sell_price", droneData.sell_price);
        newDict.Add("lvup_gold", droneData.lvup_gold);
        newDict.Add("lvup_exp", droneData.lvup_exp);
        newDict.Add("exp_now", droneData.exp_now);

        // The new entry goes to the end, so the stored list keeps insertion order and
        // GetHaveDroneInfoAll_FormDroneData returns drones in that order.
        arrayOfDroneData.Add(newDict);

        // Serializing the full list and saving it as one string replaces the previous contents of
        // the key entirely.
        string strJson = BBJson.Serialize(arrayOfDroneData);
        BBDebug.Log("Save JSON : " + strJson);

        ES2.Save(strJson, KEY_MY_DRONE_INFO);
    }

    // 가지고 있는 드론 정보 디버그 출력 해보기
    public static void DisplayHaveDronesInfo()
    {
        // Uses the typed loader, so the values logged are the ones after the int-to-enum casts.
        List<DroneInfoData> dataArray = GetHaveDroneInfoAll_FormDroneData();

        foreach(DroneInfoData data in dataArray)
        {
            Debug.Log("******************************");

            BBDebug.Log("uuid: " + data.uuid);
            BBDebug.Log("kindOfDrone: " + data.kindOfDrone);
            BBDebug.Log("wp_id: " + data.wp_id);
            BBDebug.Log("rank: " + data.rank);
            BBDebug.Log("dmg_type: " + data.dmg_type);

            BBDebug.Log("displayName: " + data.displayName);
            BBDebug.Log("droneLevel: " + data.droneLevel);

            BBDebug.Log("dmg: " + data.dmg);
            BBDebug.Log("life: " + data.life);
            BBDebug.Log("def: " + data.def);
            BBDebug.Log("dmg_turn: " + data.dmg_turn);
            BBDebug.Log("dmg_value: " + data.dmg_value);
            BBDebug.Log("sell_price: " + data.sell_price); 
            BBDebug.Log("lvup_gold: " + data.lvup_gold);
            BBDebug.Log("lvup_exp: " + data.lvup_exp);
            BBDebug.Log("exp_now: " + data.exp_now);

            Debug.Log("******************************");
        }
    }

    // 소유하고 있는 드론의 개수를 카운트 한다
    public static int GetHaveDroneCount()
    {
        // Counts by fully parsing every stored entry into DroneInfoData; a missing key or empty
        // array gives 0.
        List<DroneInfoData> droneList = GetHaveDroneInfoAll_FormDroneData();
        return droneList.Count;
    }

    // DroneData 를 수정한다
    public static void EditHaveDroneData(DroneInfoData _editDroneData, bool _isServerSend)
    {
        // Works on the raw dictionaries, not DroneInfoData, so each entry keeps its place in the
        // list and can be rewritten in place before the whole list is serialized back.
        List<Dictionary<string, object>> arrayOfDroneData = GetHaveDroneInfoAll_FormDictionary();

        for (int index = 0; index < arrayOfDroneData.Count; ++index)
        {
            // An entry without a uuid key is skipped and stays as it was.
            Dictionary<string, object> dictDroneData = arrayOfDroneData[index] as Dictionary<string, object>;
            string uuid = string.Empty;
            if (dictDroneData.ContainsKey("uuid"))
            {
                uuid = dictDroneData["uuid"] as string;
            }
            else continue;
            
            // The loop does not stop at the first match, so if two entries share a uuid, both are
            // overwritten with the same values. If none matches, the list is saved back unchanged.
            if(_editDroneData.uuid == uuid)
            {
                BBDebug.Log("드론 정보를 수정함");
                // Clear followed by Add rewrites the dictionary object already in the list, so its
                // position is kept, and no Add can hit a duplicate key. The key order differs from
                // AddNewHaveDrone, which does not matter because loading reads each field by name.
                dictDroneData.Clear();
                dictDroneData.Add("uuid", _editDroneData.uuid);
                dictDroneData.Add("kindOfDrone", (int)_editDroneData.kindOfDrone);
                dictDroneData.Add("wp_id", (int)_editDroneData.wp_id);
                dictDroneData.Add("rank", (int)_editDroneData.rank);
                dictDroneData.Add("dmg_type", (int)_editDroneData.dmg_type);
                dictDroneData.Add("displayName", _editDroneData.displayName);
                dictDroneData.Add("droneLevel", _editDroneData.droneLevel);
                dictDroneData.Add("dmg", _editDroneData.dmg);
                dictDroneData.Add("life", _editDroneData.life);
                dictDroneData.Add("def", _editDroneData.def);
                dictDroneData.Add("dmg_turn", _editDroneData.dmg_turn);
                dictDroneData.Add("dmg_value", _editDroneData.dmg_value);
                dictDroneData.Add("sell_price", _editDroneData.sell_price);
                dictDroneData.Add("lvup_gold", _editDroneData.lvup_gold);
                dictDroneData.Add("lvup_exp", _editDroneData.lvup_exp);
                dictDroneData.Add("exp_now", _editDroneData.exp_now);
            }
        }

        // Saved even when no entry matched, which writes the same data back.
        string strJson = BBJson.Serialize(arrayOfDroneData);
        BBDebug.Log("Save JSON : " + strJson);

        ES2.Save(strJson, KEY_MY_DRONE_INFO);
    }

    // 지워야할 uuid로 된 데이터를 지운다
    public static void RemoveHaveDroneDataWithUUID(string _uuid)
    {
        // Loads the raw dictionaries so the matching entry can be dropped from the list itself
        // before the list is saved back.
        List<Dictionary<string, object>> arrayOfDroneData = GetHaveDroneInfoAll_FormDictionary();

        for (int index = 0; index < arrayOfDroneData.Count; ++index)
        {
            Dictionary<string, object> dictDroneData = arrayOfDroneData[index] as Dictionary<string, object>;
            string uuid = string.Empty;
            if (dictDroneData.ContainsKey("uuid"))
            {
                uuid = dictDroneData["uuid"] as string;
            }
            else continue;

            // Removes the first entry whose uuid matches; entries without a uuid key never match.
            if (_uuid == uuid)
            {
                // Remove finds the dictionary by reference and deletes exactly this entry. The
                // break right after it keeps the loop from running on the shifted list, and it
                // also means a duplicated uuid keeps its later copies.
                arrayOfDroneData.Remove(dictDroneData);
                break;
            }
        }

        // The list is rewritten even when nothing was removed, leaving the stored data as it was.
        string strJson = BBJson.Serialize(arrayOfDroneData);
        BBDebug.Log("Save JSON : " + strJson);

        ES2.Save(strJson, KEY_MY_DRONE_INFO);

        BBDebug.Log("드론을 제거했음! UUID: " + _uuid);
    }

    /// <summary>
    /// Scans the typed list for the first drone whose uuid equals _uuid and returns it, or null
    /// when none matches. The returned object is freshly parsed, so changing it alters nothing
    /// stored until it is passed to EditHaveDroneData.
    /// </summary>
    public static DroneInfoData GetDroneDataWithUUID(string _uuid)
    {
        DroneInfoData reqDroneData = null;

        List<DroneInfoData> arrayOfDroneData = GetHaveDroneInfoAll_FormDroneData();

        if (arrayOfDroneData != null)
        {
            foreach (DroneInfoData droneData in arrayOfDroneData)
            {
                if (_uuid == droneData.uuid)
                {
                    reqDroneData = droneData;
                    break;
                }
            }
        }

        return reqDroneData;
    }

    
    // 가지고 있는 드론 정보 리스트를 DroneInfoData 리스트로 로드함
    public static List<DroneInfoData> GetHaveDroneInfoAll_FormDroneData()
    {
        // An empty list rather than null is returned when nothing is stored, so callers can count
        // and iterate without a null check.
        List<DroneInfoData> arrayOfDroneData = new List<DroneInfoData>();

        if (false == ES2.Exists(KEY_MY_DRONE_INFO))
        {
            return arrayOfDroneData;
        }

        string strDroneData = ES2.Load<string>(KEY_MY_DRONE_INFO);

        BBDebug.Log("###### root json =" + strDroneData);

        // The stored string must parse to a JSON array; each element is expected to be an object
        // holding every field read below.
        List<object> jsonObjList = BBJson.Deserialize(strDroneData) as List<object>;

        for(int i = 0; i < jsonObjList.Count; ++i)
        {
            // Each field is read with the dictionary indexer, so an entry missing any key throws
            // KeyNotFoundException and aborts the whole load.
            Dictionary<string, object> jDictionary = jsonObjList[i] as Dictionary<string, object>;

            DroneInfoData droneData = new DroneInfoData();
            droneData.uuid = jDictionary["uuid"] as string;
            // Convert.ToInt32 accepts whatever numeric type the JSON parser produced and converts
            // it to int, which is then cast to the enum. A number with no matching enum member
            // still casts without error.
            droneData.kindOfDrone = (GlobalConfig.DroneKindOf)Convert.ToInt32(jDictionary["kindOfDrone"]);
            droneData.wp_id = (GlobalConfig.WeaponKindOf)Convert.ToInt32(jDictionary["wp_id"]);
            droneData.rank = (GlobalConfig.DroneRankKindOf)Convert.ToInt32(jDictionary["rank"]);
            droneData.dmg_type = (GlobalConfig.SpecialWeaponType)Convert.ToInt32(jDictionary["dmg_type"]);
            // The as cast gives null if the stored displayName is not a string.
            droneData.displayName = jDictionary["displayName"] as string;
            droneData.droneLevel = Convert.ToInt32(jDictionary["droneLevel"]);
            droneData.dmg = Convert.ToInt32(jDictionary["dmg"]);
            droneData.life = Convert.ToInt32(jDictionary["life"]);
            droneData.def = Convert.ToInt32(jDictionary["def"]);
            droneData.dmg_turn = Convert.ToInt32(jDictionary["dmg_turn"]);
            droneData.dmg_value = Convert.ToInt32(jDictionary["dmg_value"]);
            droneData.sell_price = Convert.ToInt32(jDictionary["sell_price"]);
            droneData.lvup_gold = Convert.ToInt32(jDictionary["lvup_gold"]);
            droneData.lvup_exp = Convert.ToInt32(jDictionary["lvup_exp"]);
            droneData.exp_now = Convert.ToInt32(jDictionary["exp_now"]);

            arrayOfDroneData.Add(droneData);
        }

        return arrayOfDroneData;
    }



    /// <summary>
    /// Returns rep when value is null or empty and value itself otherwise. For example, nvl("",
    /// "x") gives "x" and nvl("a", "x") gives "a".
    /// </summary>
    private static string nvl(string value, string rep)
    {
        if(string.IsNullOrEmpty(value)){
            return rep;
        }
        return value;
    }

    // 가지고 있는 드론 정보 리스트를 로드함
    private static List<Dictionary<string, object>> GetHaveDroneInfoAll_FormDictionary()
    {
        // Returns the parsed dictionaries with no field conversion. Callers can change them and
        // serialize them straight back, which is what the drone Add, Edit and Remove methods rely
        // on.
        List<Dictionary<string, object>> arrayOfDroneData = new List<Dictionary<string, object>>();

        if (false == ES2.Exists(KEY_MY_DRONE_INFO))
        {
            return arrayOfDroneData;
        }

        string strDroneData = ES2.Load<string>(KEY_MY_DRONE_INFO);
        BBDebug.Log("Load Json :" + strDroneData);

        // Unlike the typed loader, no key is read here, so entries with missing fields still load
        // and are written back untouched by the Add and Remove methods.
        List<object> jsonObjList = BBJson.Deserialize(strDroneData) as List<object>;

        for (int i = 0; i < jsonObjList.Count; ++i)
        {
            // An element that is not a JSON object becomes null after the as cast and is added as
            // null.
            Dictionary<string, object> jDictionary = jsonObjList[i] as Dictionary<string, object>;
            arrayOfDroneData.Add(jDictionary);
        }

        return arrayOfDroneData;
    }


    /// <summary>
    /// 드론을 레벨업함 (아이템 교환) 
    /// </summary>
    /// <param name="_droneData">레벨업할 드론 데이터</param>
    /// <returns>레벨업 된 드론정보(UUID유지)</returns>
    public static DroneInfoData UpgradeDrone(DroneInfoData _droneData)
    {
        DroneInfoData retData = null;

        // Upgrading is refused at the last level for the drone's rank, as decided by
        // IsLastGradeLevel. In that case the method returns null and saves nothing.
        if (false == IsLastGradeLevel(_droneData))
        {
            BBDebug.Log("드론 레벨업함! : " + _droneData.kindOfDrone);

            string tempUUid = _droneData.uuid;

            Debug.Log("Drone Level    : " + _droneData.droneLevel);
            // The new stats come from SchemaFileManager for the same kind at level + 1, with a
            // third argument of 0. Every stat is replaced rather than adjusted, including exp_now
            // and lvup_exp. A drone at level 2 becomes the schema's level-3 entry.
            retData = SchemaFileManager.GetDroneInfoData(_droneData.kindOfDrone, _droneData.droneLevel + 1, 0);
            // Copying the old uuid onto the schema data is what lets EditHaveDroneData find and
            // overwrite the stored entry. Without it the edit would match nothing, and the stored
            // drone would stay at its old level.
            retData.uuid = tempUUid;
            Debug.Log("!@#!@#@!#!@# !@#QWDEQWEDF    : " + retData.droneLevel);

            // Stores the upgraded drone in place of the old one, in the same list position.
            EditHaveDroneData(retData, true);
        }
        else
        {
            BBDebug.Log("드론 레벨업함! 실패함(마지막레벨이야함!!)");
        }

        // Callers get null at the last level and otherwise the upgraded data with the original
        // uuid.
        return (retData);
    }

    // 드론에 경험치를 추가함
    public static void AddExpValueForDroneProcess(DroneInfoData _droneData, int _addExp)
    {
        // A null drone is ignored. Otherwise the passed object itself is changed, so the caller's
        // instance shows the new exp after the call.
        if (_droneData != null)
        {
            BBDebug.Log("드론에 경험치를 추가함. 드론처리용이지 리더인 드론처리가 아닌 소모처리임. : " + _droneData.kindOfDrone);
            _droneData.exp_now += _addExp;

            // Caps exp at lvup_exp. For example, exp_now 80, lvup_exp 100 and an add of 30 give
            // 110, which is stored as 100. Only the upper bound is checked, so a negative add can
            // push exp below zero.
            if (_droneData.exp_now > _droneData.lvup_exp)
            {
                // 최대치로 교정한다
                _droneData.exp_now = _droneData.lvup_exp;
            }

            // Writes the whole object back by uuid, which also stores any other field the caller
            // changed on it.
            EditHaveDroneData(_droneData, true);
        }
    }

    // 데이터가 마지막 레벨이면 true 리턴
    public static bool IsLastGradeLevel(DroneInfoData droneData)
    {
        // The last level depends on rank. Base counts as last at level 3 or above, and SubLeader
        // and Leader only at exactly 4. Any other rank value returns false, so UpgradeDrone and
        // UpgradeLeaderDrone keep allowing upgrades for it.
        bool retFlag = false;

        if (droneData.rank == GlobalConfig.DroneRankKindOf.Base)
        {
            if (droneData.droneLevel >= 3)
            {
                retFlag = true;
            }
        }
        else if (droneData.rank == GlobalConfig.DroneRankKindOf.SubLeader)
        {
            if (droneData.droneLevel == 4)
            {
                retFlag = true;
            }
        }
        else if (droneData.rank == GlobalConfig.DroneRankKindOf.Leader)
        {
            if (droneData.droneLevel == 4)
            {
                retFlag = true;
            }
        }

        return (retFlag);
    }

    // 소유하고 있는 모든 드론을 삭제함
    public static void ClearHaveDroneInfoAll()
    {
        // Deletes the whole stored list at once; afterwards both loaders return empty lists.
        ES2.Delete(KEY_MY_DRONE_INFO);
    }


    #endregion

    #region LEADER_DRONE Functions

    // 새로보유한 리더드론 정보 추가
    public static void AddNewHaveLeaderDrone(DroneInfoData leaderDroneData)
    {
        BBDebug.Log("###### leaderDroneData = " + leaderDroneData.ToString() );
        // Same field checks as AddNewHaveDrone. Race, skin flags and the selected skin are not
        // checked.
        if (leaderDroneData.uuid == string.Empty ||
            leaderDroneData.droneLevel <= 0 || 
            leaderDroneData.exp_now < 0 ||
            leaderDroneData.lvup_exp <= 0 || 
            leaderDroneData.kindOfDrone == GlobalConfig.DroneKindOf.None ||
            leaderDroneData.dmg == 0 ||
            leaderDroneData.life == 0 ||
            leaderDroneData.def == 0)
        {
            Debug.LogError("리더드론 저장할 데이터가 올바르지 않습니다");
            return;
        }

        // Loaded first so the count below reflects what is already stored under the leader key.
        List<Dictionary<string, object>> arrayOfLeaderDroneData = GetHaveLeaderDroneInfoAll_FormDictionary();

        // 현재 보유한 리더데이터가 최대값 이하일때
        if (arrayOfLeaderDroneData.Count < GlobalConfig.COUNT_OF_LEADER_DRONE_HAVE_MAX_COUNT)
        {
            // Reached only below the cap. At or above
            // GlobalConfig.COUNT_OF_LEADER_DRONE_HAVE_MAX_COUNT, the else branch only logs, so the
            // new leader is dropped. For example, with a cap of 3 and 3 stored, nothing is
            // written.
            Dictionary<string, object> newDict = new Dictionary<string, object>();
            newDict.Add("uuid",         leaderDroneData.uuid);
            newDict.Add("droneLevel",   leaderDroneData.droneLevel);
            newDict.Add("kindOfDrone",  (int)leaderDroneData.kindOfDrone);
            newDict.Add("wp_id",        (int)leaderDroneData.wp_id);
            newDict.Add("rank", (int)leaderDroneData.rank);
            newDict.Add("displayName", leaderDroneData.displayName);
            newDict.Add("exp_now",      leaderDroneData.exp_now);
            newDict.Add("dmg",          leaderDroneData.dmg);
            newDict.Add("life",         leaderDroneData.life);
            newDict.Add("def",          leaderDroneData.def);
            newDict.Add("dmg_type",     (int)leaderDroneData.dmg_type);
            newDict.Add("dmg_turn",     leaderDroneData.dmg_turn);
            newDict.Add("dmg_value",    leaderDroneData.dmg_value);
            newDict.Add("lvup_exp",     leaderDroneData.lvup_exp);
            newDict.Add("lvup_gold",    leaderDroneData.lvup_gold);
            newDict.Add("kindOfRace",   (int)leaderDroneData.kindOfRace);
            newDict.Add("sell_price",   leaderDroneData.sell_price);
            // Skin flags are stored as JSON booleans. The typed loader unboxes them with (bool),
            // so they must stay bools and not be written as ints.
            newDict.Add("isAvailableSkin1", leaderDroneData.isAvailableSkin1);
            newDict.Add("isAvailableSkin2", leaderDroneData.isAvailableSkin2);
            newDict.Add("isAvailableSkin3", leaderDroneData.isAvailableSkin3);
            newDict.Add("selectedSkinKindOf", (int)leaderDroneData.selectedSkinKindOf);
            arrayOfLeaderDroneData.Add(newDict);

            // As with the drone list, the full leader array is rewritten on every successful add.
            string strJson = BBJson.Serialize(arrayOfLeaderDroneData);
            ES2.Save(strJson, KEY_MY_LEADER_DRONE_INFO);
            BBDebug.Log("리더드론 정보를 저장함! : "+ leaderDroneData.kindOfDrone);
        }
        else
        {
            BBDebug.Log("리더드론은 최대갯수보다  많아요!");
        }
    }
    
    // 소유하고 있는 리더드론의 개수를 카운트 한다
    public static int GetHaveLeaderDroneCount()
    {
        // Counts by parsing every stored leader; a missing key gives 0.
        List<DroneInfoData> drnArray = GetHaveLeaderDroneInfoAll_FormLeaderDroneData();
        return drnArray.Count;
    }

    public static void EditHaveLeaderDroneData(DroneInfoData _editLeaderDroneData, bool _isServerSend)
    {
        // Same in-place rewrite as EditHaveDroneData but with the leader keys, including race and
        // skin fields. Every entry with the matching uuid is overwritten, and the list is saved
        // even when none matched.
        List<Dictionary<string, object>> arrayOfLeaderDroneData = GetHaveLeaderDroneInfoAll_FormDictionary();

        for (int index = 0; index < arrayOfLeaderDroneData.Count; ++index)
        {
            Dictionary<string, object> dictLeaderDroneData = arrayOfLeaderDroneData[index] as Dictionary<string, object>;
            string uuid = string.Empty;
            if (dictLeaderDroneData.ContainsKey("uuid"))
            {
                uuid = dictLeaderDroneData["uuid"] as string;
            }
            else continue;

            if (_editLeaderDroneData.uuid == uuid)
            {
                BBDebug.Log("리더드론 정보를 수정함");
                // This key set must stay in step with AddNewHaveLeaderDrone and
                // GetHaveLeaderDroneInfoAll_FormLeaderDroneData, because the loader reads each of
                // these keys by name and throws on a missing one.
                dictLeaderDroneData.Clear();
                dictLeaderDroneData.Add("uuid",         _editLeaderDroneData.uuid);
                dictLeaderDroneData.Add("droneLevel",   _editLeaderDroneData.droneLevel);
                dictLeaderDroneData.Add("kindOfDrone",  (int)_editLeaderDroneData.kindOfDrone);
                dictLeaderDroneData.Add("wp_id",        (int)_editLeaderDroneData.wp_id);
                dictLeaderDroneData.Add("rank", (int)_editLeaderDroneData.rank);
                dictLeaderDroneData.Add("displayName", _editLeaderDroneData.displayName);
                dictLeaderDroneData.Add("exp_now",      _editLeaderDroneData.exp_now);
                dictLeaderDroneData.Add("dmg",          _editLeaderDroneData.dmg);
                dictLeaderDroneData.Add("life",         _editLeaderDroneData.life);
                dictLeaderDroneData.Add("def",          _editLeaderDroneData.def);
                dictLeaderDroneData.Add("dmg_type",     (int)_editLeaderDroneData.dmg_type);
                dictLeaderDroneData.Add("dmg_turn",     _editLeaderDroneData.dmg_turn);
                dictLeaderDroneData.Add("dmg_value",    _editLeaderDroneData.dmg_value);
                dictLeaderDroneData.Add("lvup_exp",     _editLeaderDroneData.lvup_exp);
                dictLeaderDroneData.Add("lvup_gold",    _editLeaderDroneData.lvup_gold);
                dictLeaderDroneData.Add("kindOfRace",   (int)_editLeaderDroneData.kindOfRace);
                dictLeaderDroneData.Add("sell_price",   _editLeaderDroneData.sell_price);
                dictLeaderDroneData.Add("isAvailableSkin1", _editLeaderDroneData.isAvailableSkin1);
                dictLeaderDroneData.Add("isAvailableSkin2", _editLeaderDroneData.isAvailableSkin2);
                dictLeaderDroneData.Add("isAvailableSkin3", _editLeaderDroneData.isAvailableSkin3);
                dictLeaderDroneData.Add("selectedSkinKindOf", (int)_editLeaderDroneData.selectedSkinKindOf);
            }
        }

        string strJson = BBJson.Serialize(arrayOfLeaderDroneData);
        ES2.Save(strJson, KEY_MY_LEADER_DRONE_INFO);
    }

    //uuid로된 데이터를 지운다
    public static void RemoveHaveLeaderDroneDataWithUUID(string _uuid)
    {
        // Loads raw dictionaries so the matching entry can be removed from the list before it is
        // saved back.
        List<Dictionary<string, object>> arrayOfLeaderDroneData = GetHaveLeaderDroneInfoAll_FormDictionary();

        for (int index = 0; index < arrayOfLeaderDroneData.Count; ++index)
        {
            Dictionary<string, object> dictLederDroneData = arrayOfLeaderDroneData[index] as Dictionary<string, object>;
            string uuid = string.Empty;
            if (dictLederDroneData.ContainsKey("uuid"))
            {
                uuid = dictLederDroneData["uuid"] as string;
            }
            else continue;

            if (_uuid == uuid)
            {
                // Removes this exact dictionary by reference, and the break stops the loop on the
                // shifted list. Only the first entry with the uuid goes.
                arrayOfLeaderDroneData.Remove(dictLederDroneData);
                break;
            }
        }

        // Rewritten even when nothing matched, which leaves the stored leaders as they were.
        string strJson = BBJson.Serialize(arrayOfLeaderDroneData);
        ES2.Save(strJson, KEY_MY_LEADER_DRONE_INFO);

        BBDebug.Log("리더드론 제거했음! UUID: " + _uuid);
    }

    // UUID 에 해당하는 리더드론을 구함
    public static DroneInfoData GetLeaderDroneDataWithUUID(string _uuid)
    {
        // Returns the first stored leader whose uuid matches, or null. An empty or unknown uuid
        // from the player record therefore gives null to GetAttackTeamLeaderDroneData and
        // GetLeaderDroneDataForDefenseTeamEquip.
        DroneInfoData reqDroneData = null;

        List<DroneInfoData> arrayOfLeaderDroneData = GetHaveLeaderDroneInfoAll_FormLeaderDroneData();

        if (arrayOfLeaderDroneData != null)
        {
            foreach (DroneInfoData droneData in arrayOfLeaderDroneData)
            {
                if (_uuid == droneData.uuid)
                {
                    reqDroneData = droneData;
                    break;
                }
            }
        }

        return reqDroneData;
    }



    // 리더드론에 exp를 추가함
    public static void AddExpValueForLeaderDroneProcess(DroneInfoData _droneData, int _addExp)
    {
        // A null drone is ignored; otherwise the caller's object is changed and then saved by uuid
        // into the leader list, not the drone list.
        if (_droneData != null)
        {
            BBDebug.Log("Leader 드론에 경험치를 추가함. 드론처리용이지 리더인 드론처리가 아닌 소모처리임. : " + _droneData.kindOfDrone);
            _droneData.exp_now += _addExp;

            // Same cap as the drone version: exp_now is clamped to lvup_exp, and there is no lower
            // bound.
            if (_droneData.exp_now > _droneData.lvup_exp)
            {
                // 최대치로 교정한다
                _droneData.exp_now = _droneData.lvup_exp;
            }

            EditHaveLeaderDroneData(_droneData, true);
        }
    }


    // 공격 팀에 장착된 리더드론을 가져옴
    public static DroneInfoData GetAttackTeamLeaderDroneData()
    {
        // Reads the saved player record for the chosen attack leader uuid and looks it up in the
        // leader list. The result is null when nothing is equipped or the uuid is no longer
        // stored.
        PlayerInfoData usrPlayerData = FileDataManager.GetPlayerUserInfoData();
        return GetLeaderDroneDataWithUUID(usrPlayerData.uuidOfSelectedAttakLeaderDrone);
    }

    // 현재 소유하고 있는 리더드론 정보 리스트를 로드함
    public static List<DroneInfoData> GetHaveLeaderDroneInfoAll_FormLeaderDroneData()
    {
        // An empty list rather than null is returned when no leaders are stored.
        List<DroneInfoData> arrayOfDroneData = new List<DroneInfoData>();

        if (false == ES2.Exists(KEY_MY_LEADER_DRONE_INFO))
        {
            return arrayOfDroneData;
        }

        string strLeaderDroneData = ES2.Load<string>(KEY_MY_LEADER_DRONE_INFO);
        BBDebug.Log("#### drone data = "+ strLeaderDroneData);

        // The stored string must parse to a JSON array of objects, and every key read below must
        // be present, or the load throws.
        List<object> jsonObjList = BBJson.Deserialize(strLeaderDroneData) as List<object>;

        for (int i = 0; i < jsonObjList.Count; ++i)
        {
            Dictionary<string, object> jDictionary = jsonObjList[i] as Dictionary<string, object>;

            DroneInfoData droneData = new DroneInfoData();
            droneData.uuid = jDictionary["uuid"] as string;

            droneData.droneLevel        = Convert.ToInt32(jDictionary["droneLevel"]);
            droneData.kindOfDrone       = (GlobalConfig.DroneKindOf)Convert.ToInt32(jDictionary["kindOfDrone"]);
            droneData.wp_id             = (GlobalConfig.WeaponKindOf)Convert.ToInt32(jDictionary["wp_id"]);
            droneData.rank              = (GlobalConfig.DroneRankKindOf)Convert.ToInt32(jDictionary["rank"]);
            droneData.displayName       = jDictionary["displayName"] as string;
            droneData.exp_now           = Convert.ToInt32(jDictionary["exp_now"]);
            droneData.dmg               = Convert.ToInt32(jDictionary["dmg"]);
            droneData.def               = Convert.ToInt32(jDictionary["def"]);
            droneData.life              = Convert.ToInt32(jDictionary["life"]);
            droneData.dmg_type          = (GlobalConfig.SpecialWeaponType)Convert.ToInt32(jDictionary["dmg_type"]);
            droneData.dmg_turn          = Convert.ToInt32(jDictionary["dmg_turn"]);
            droneData.dmg_value         = Convert.ToInt32(jDictionary["dmg_value"]);
            droneData.lvup_exp          = Convert.ToInt32(jDictionary["lvup_exp"]);
            droneData.lvup_gold         = Convert.ToInt32(jDictionary["lvup_gold"]);
            droneData.kindOfRace        = (GlobalConfig.DroneRaceKindOf)Convert.ToInt32(jDictionary["kindOfRace"]);
            droneData.sell_price        = Convert.ToInt32(jDictionary["sell_price"]);
            // (bool) is an unboxing cast, so it throws InvalidCastException if the parser stored
            // the value as anything other than a bool.
            droneData.isAvailableSkin1  = (bool)jDictionary["isAvailableSkin1"];
            droneData.isAvailableSkin2  = (bool)jDictionary["isAvailableSkin2"];
            droneData.isAvailableSkin3  = (bool)jDictionary["isAvailableSkin3"];
            // The selected skin is stored as an int and cast back to SkinKindOf without a range
            // check.
            droneData.selectedSkinKindOf = (GlobalConfig.SkinKindOf)Convert.ToInt32(jDictionary["selectedSkinKindOf"]);

            arrayOfDroneData.Add(droneData);
        }

        return arrayOfDroneData;
    }

    // 리더드론정보 리스트를 Dictionary 타입으로 가져옴
    private static List<Dictionary<string, object>> GetHaveLeaderDroneInfoAll_FormDictionary()
    {
        // Raw dictionary view of the leader list, used by the Add, Edit and Remove methods so they
        // can change entries and write them straight back.
        List<Dictionary<string, object>> arrayOfLeaderDroneData = new List<Dictionary<string, object>>();

        if (false == ES2.Exists(KEY_MY_LEADER_DRONE_INFO))
        {
            return arrayOfLeaderDroneData;
        }

        string strLeaderDroneData = ES2.Load<string>(KEY_MY_LEADER_DRONE_INFO);

        List<object> jsonObjList = BBJson.Deserialize(strLeaderDroneData) as List<object>;

        for (int i = 0; i < jsonObjList.Count; ++i)
        {
            Dictionary<string, object> jDictionary = jsonObjList[i] as Dictionary<string, object>;
            // A non-object element becomes null after the as cast and is kept in the list as null.
            arrayOfLeaderDroneData.Add(jDictionary);
        }

        return arrayOfLeaderDroneData;
    }


    // 리더드론 레벨 업함!
    public static DroneInfoData UpgradeLeaderDrone(DroneInfoData _leaderDroneData)
    {
        DroneInfoData retData = null;

        // Refused at the last level for the rank, with null returned and nothing saved.
        if (false == IsLastGradeLevel(_leaderDroneData))
        {
            BBDebug.Log("Leader 드론 레벨업함! : " + _leaderDroneData.kindOfDrone);

            string tempUUid = _leaderDroneData.uuid;
            // Stats are replaced by the schema's entry for the next level, with the same third
            // argument of 0 as UpgradeDrone.
            retData = SchemaFileManager.GetDroneInfoData(_leaderDroneData.kindOfDrone, _leaderDroneData.droneLevel + 1, 0);
            // The old uuid is needed so EditHaveLeaderDroneData overwrites the stored leader
            // rather than matching nothing.
            retData.uuid = tempUUid;
            // Skin 2, skin 3 and the selected skin are carried over from the old record.
            // isAvailableSkin1 is not copied and takes the schema's value.
            retData.isAvailableSkin2 = _leaderDroneData.isAvailableSkin2;
            retData.isAvailableSkin3 = _leaderDroneData.isAvailableSkin3;
            retData.selectedSkinKindOf = _leaderDroneData.selectedSkinKindOf;

            EditHaveLeaderDroneData(retData, true);
        }
        else
        {
            BBDebug.Log("드론 레벨업함! 실패함(마지막레벨이야함!!)");
        }

        return (retData);
    }

    // 소유하고 있는 모든 리더 드론을 삭제함
    public static void ClearHaveLeaderDroneInfoAll()
    {
        // Deletes the whole leader list; both leader loaders then return empty lists.
        ES2.Delete(KEY_MY_LEADER_DRONE_INFO);
    }

    #endregion  // LEADER_DRONE





    #region Player_Info Functions

    // 유저정보를 저장함
    public static void SetPlayerUserInfoData(PlayerInfoData data)
    {
        // Builds one flat JSON object for the whole player record. GetPlayerUserInfoData reads it
        // back key by key, so a key renamed on only one side is read back as its default.
        Dictionary<string, object> jDictionary = new Dictionary<string, object>();

        jDictionary.Add("nickName", data.nickName);
        jDictionary.Add("level", data.level);
        jDictionary.Add("exp", data.exp);
        jDictionary.Add("progressMissionNumber", data.progressMissionNumber);
        jDictionary.Add("progressMissionGroupNumber", data.progressMissionGroupNumber);
        jDictionary.Add("kindOfSelectedLeaderDrone", (int)data.kindOfSelectedLeaderDrone);
        
        jDictionary.Add("usr_token", data.usr_token);    //인증토큰
        jDictionary.Add("usr_key", data.usr_key);        //AES 번호키
        jDictionary.Add("facebookAccount", data.facebookAccount); // 페이스북 아이디

        // The attack leader uuid is stored under uuidOfSelectedLeaderDrone, the key
        // GetPlayerUserInfoData reads, not under the field's own name; both sides must keep that
        // key.
        jDictionary.Add("uuidOfSelectedLeaderDrone", data.uuidOfSelectedAttakLeaderDrone);

        jDictionary.Add("uuidOfAtckTeamDrone1", data.uuidOfAtckTeamDrone1);
        jDictionary.Add("uuidOfAtckTeamDrone2", data.uuidOfAtckTeamDrone2);
        jDictionary.Add("uuidOfAtckTeamDrone3", data.uuidOfAtckTeamDrone3);
        jDictionary.Add("uuidOfAtckTeamDrone4", data.uuidOfAtckTeamDrone4);
        jDictionary.Add("uuidOfAtckTeamDrone5", data.uuidOfAtckTeamDrone5);

        jDictionary.Add("uuidOfDefenseTeamDrone", data.uuidOfDefenseTeamDrone);
        jDictionary.Add("uuidOfSelectedDefenseLeaderDrone", data.uuidOfSelectedDefenseLeaderDrone);

        jDictionary.Add("boostCountAp", data.boostCountAp);
        jDictionary.Add("boostCountAtk", data.boostCountAtk);
        jDictionary.Add("boostCountDef", data.boostCountDef);

        jDictionary.Add("artifact", data.artifact);

        // Fifty per-mission values, ten for each of five zones, are stored as ints and read back
        // through StarPoint, which gives 0 for a missing key.
        jDictionary.Add("photon_mission_1", data.photon_mission_1);
        jDictionary.Add("photon_mission_2", data.photon_mission_2);
        jDictionary.Add("photon_mission_3", data.photon_mission_3);
        jDictionary.Add("photon_mission_4", data.photon_mission_4);
        jDictionary.Add("photon_mission_5", data.photon_mission_5);
        jDictionary.Add("photon_mission_6", data.photon_mission_6);
        jDictionary.Add("photon_mission_7", data.photon_mission_7);
        jDictionary.Add("photon_mission_8", data.photon_mission_8);
        jDictionary.Add("photon_mission_9", data.photon_mission_9);
        jDictionary.Add("photon_mission_10", data.photon_mission_10);

        jDictionary.Add("graviton_mission_1", data.graviton_mission_1);
        jDictionary.Add("graviton_mission_2", data.graviton_mission_2);
        jDictionary.Add("graviton_mission_3", data.graviton_mission_3);
        jDictionary.Add("graviton_mission_4", data.graviton_mission_4);
        jDictionary.Add("graviton_mission_5", data.graviton_mission_5);
        jDictionary.Add("graviton_mission_6", data.graviton_mission_6);
        jDictionary.Add("graviton_mission_7", data.graviton_mission_7);
        jDictionary.Add("graviton_mission_8", data.graviton_mission_8);
        jDictionary.Add("graviton_mission_9", data.graviton_mission_9);
        jDictionary.Add("graviton_mission_10", data.graviton_mission_10);

        jDictionary.Add("gluon_mission_1", data.gluon_mission_1);
        jDictionary.Add("gluon_mission_2", data.gluon_mission_2);
        jDictionary.Add("gluon_mission_3", data.gluon_mission_3);
        jDictionary.Add("gluon_mission_4", data.gluon_mission_4);
        jDictionary.Add("gluon_mission_5", data.gluon_mission_5);
        jDictionary.Add("gluon_mission_6", data.gluon_mission_6);
        jDictionary.Add("gluon_mission_7", data.gluon_mission_7);
        jDictionary.Add("gluon_mission_8", data.gluon_mission_8);
        jDictionary.Add("gluon_mission_9", data.gluon_mission_9);
        jDictionary.Add("gluon_mission_10", data.gluon_mission_10);
        
        jDictionary.Add("boson_mission_1", data.boson_mission_1);
        jDictionary.Add("boson_mission_2", data.boson_mission_2);
        jDictionary.Add("boson_mission_3", data.boson_mission_3);
        jDictionary.Add("boson_mission_4", data.boson_mission_4);
        jDictionary.Add("boson_mission_5", data.boson_mission_5);
        jDictionary.Add("boson_mission_6", data.boson_mission_6);
        jDictionary.Add("boson_mission_7", data.boson_mission_7);
        jDictionary.Add("boson_mission_8", data.boson_mission_8);
        jDictionary.Add("boson_mission_9", data.boson_mission_9);
        jDictionary.Add("boson_mission_10", data.boson_mission_10);

        jDictionary.Add("darkspace_mission_1", data.darkspace_mission_1);
        jDictionary.Add("darkspace_mission_2", data.darkspace_mission_2);
        jDictionary.Add("darkspace_mission_3", data.darkspace_mission_3);
        jDictionary.Add("darkspace_mission_4", data.darkspace_mission_4);
        jDictionary.Add("darkspace_mission_5", data.darkspace_mission_5);
        jDictionary.Add("darkspace_mission_6", data.darkspace_mission_6);
        jDictionary.Add("darkspace_mission_7", data.darkspace_mission_7);
        jDictionary.Add("darkspace_mission_8", data.darkspace_mission_8);
        jDictionary.Add("darkspace_mission_9", data.darkspace_mission_9);
        jDictionary.Add("darkspace_mission_10", data.darkspace_mission_10);

        // Each save replaces the full record, so callers must load, change and save the whole
        // PlayerInfoData. Saving a partly filled object would overwrite the fields it leaves
        // unset.
        string strJson = BBJson.Serialize(jDictionary);

        ES2.Save(strJson, KEY_USER_INFODATA);
    }

    // 유저정보를 로드함
    public static PlayerInfoData GetPlayerUserInfoData()
    {
        // The returned object is new on every call, so callers must pass it to
        // SetPlayerUserInfoData for changes to persist.
        PlayerInfoData retData = new PlayerInfoData();

        if (false == ES2.Exists(KEY_USER_INFODATA))
        {
            // With no stored record, a new PlayerInfoData with its constructor defaults is saved
            // right away and returned. The fallback values below apply only to keys missing from
            // an existing record.
            SetPlayerUserInfoData(retData);
            return retData;
        }

        string strPlayerInfoData = ES2.Load<string>(KEY_USER_INFODATA);

        // The stored string must parse to a JSON object. Each key the record lacks falls back on
        // its own to the default beside it, so a new field can be added without breaking saved
        // records.
        Dictionary<string, object> jDictionary = BBJson.Deserialize(strPlayerInfoData) as Dictionary<string, object>;

        // A missing nickName gives the literal fallback name, a missing level gives 1 and a
        // missing exp gives 0.
        if (jDictionary.ContainsKey("nickName"))      retData.nickName = jDictionary["nickName"] as string;
        else retData.nickName = "Unname";

        if(jDictionary.ContainsKey("level"))          retData.level = Convert.ToInt32(jDictionary["level"]);
        else retData.level = 1;     // 기본 1레벨

        if(jDictionary.ContainsKey("exp"))            retData.exp = Convert.ToInt32(jDictionary["exp"]);
        else retData.exp = 0;    // 초기값 0

        // Missing progress keys give mission 1 in group 1.
        if(jDictionary.ContainsKey("progressMissionNumber"))
        {
            retData.progressMissionNumber = Convert.ToInt32(jDictionary["progressMissionNumber"]);
        }
        else retData.progressMissionNumber = 1;    // 기본 1스테이지      // 기본 미션 있는 섬

        if (jDictionary.ContainsKey("progressMissionGroupNumber"))
        {
            retData.progressMissionGroupNumber = Convert.ToInt32(jDictionary["progressMissionGroupNumber"]);
        }
        else retData.progressMissionGroupNumber = 1;    // 기본 첫번째 섬

        // A missing leader kind gives DroneKindOf.None.
        if(jDictionary.ContainsKey("kindOfSelectedLeaderDrone")) retData.kindOfSelectedLeaderDrone = (GlobalConfig.DroneKindOf)Convert.ToInt32(jDictionary["kindOfSelectedLeaderDrone"]);
        else retData.kindOfSelectedLeaderDrone = GlobalConfig.DroneKindOf.None;

        // Missing string keys give string.Empty, while a stored JSON null becomes null through the
        // as cast, and the team methods do not treat null as an empty slot.
        if (jDictionary.ContainsKey("usr_token"))       retData.usr_token = jDictionary["usr_token"] as string;
        else retData.usr_token = string.Empty;

        if (jDictionary.ContainsKey("usr_key"))         retData.usr_key = jDictionary["usr_key"] as string;
        else retData.usr_key = string.Empty;

        if (jDictionary.ContainsKey("facebookAccount")) retData.facebookAccount = jDictionary["facebookAccount"] as string;
        else retData.facebookAccount = string.Empty;

        // Read from the same key name that SetPlayerUserInfoData writes for the attack leader
        // uuid.
        if (jDictionary.ContainsKey("uuidOfSelectedLeaderDrone")) retData.uuidOfSelectedAttakLeaderDrone = jDictionary["uuidOfSelectedLeaderDrone"] as string;
        else retData.uuidOfSelectedAttakLeaderDrone = string.Empty;

        if (jDictionary.ContainsKey("uuidOfAtckTeamDrone1")) retData.uuidOfAtckTeamDrone1 = jDictionary["uuidOfAtckTeamDrone1"] as string;
        else retData.uuidOfAtckTeamDrone1 = string.Empty;

        if (jDictionary.ContainsKey("uuidOfAtckTeamDrone2")) retData.uuidOfAtckTeamDrone2 = jDictionary["uuidOfAtckTeamDrone2"] as string;
        else retData.uuidOfAtckTeamDrone2 = string.Empty;

        if (jDictionary.ContainsKey("uuidOfAtckTeamDrone3")) retData.uuidOfAtckTeamDrone3 = jDictionary["uuidOfAtckTeamDrone3"] as string;
        else retData.uuidOfAtckTeamDrone3 = string.Empty;

        if (jDictionary.ContainsKey("uuidOfAtckTeamDrone4")) retData.uuidOfAtckTeamDrone4 = jDictionary["uuidOfAtckTeamDrone4"] as string;
        else retData.uuidOfAtckTeamDrone4 = string.Empty;

        if (jDictionary.ContainsKey("uuidOfAtckTeamDrone5")) retData.uuidOfAtckTeamDrone5 = jDictionary["uuidOfAtckTeamDrone5"] as string;
        else retData.uuidOfAtckTeamDrone5 = string.Empty;

        if (jDictionary.ContainsKey("uuidOfDefenseTeamDrone")) retData.uuidOfDefenseTeamDrone = jDictionary["uuidOfDefenseTeamDrone"] as string;
        else retData.uuidOfDefenseTeamDrone = string.Empty;

        if (jDictionary.ContainsKey("uuidOfSelectedDefenseLeaderDrone")) retData.uuidOfSelectedDefenseLeaderDrone = jDictionary["uuidOfSelectedDefenseLeaderDrone"] as string;
        else retData.uuidOfSelectedDefenseLeaderDrone = string.Empty;

        // Boost counts and the artifact value fall back to 0 when absent.
        if(jDictionary.ContainsKey("boostCountAp"))  retData.boostCountAp = Convert.ToInt32(jDictionary["boostCountAp"]);
        else retData.boostCountAp = 0;

        if (jDictionary.ContainsKey("boostCountAtk"))  retData.boostCountAtk = Convert.ToInt32(jDictionary["boostCountAtk"]);
        else retData.boostCountAtk = 0;

        if (jDictionary.ContainsKey("boostCountDef"))  retData.boostCountDef = Convert.ToInt32(jDictionary["boostCountDef"]);
        else retData.boostCountDef = 0;

        if (jDictionary.ContainsKey("artifact"))  retData.artifact = Convert.ToInt32(jDictionary["artifact"]);
        else retData.artifact = 0;

        // All fifty mission values go through StarPoint, so each missing key reads as 0 on its
        // own.
        retData.photon_mission_1    = StarPoint("photon_mission_1",  jDictionary);
        retData.photon_mission_2    = StarPoint("photon_mission_2",  jDictionary);
        retData.photon_mission_3    = StarPoint("photon_mission_3",  jDictionary);
        retData.photon_mission_4    = StarPoint("photon_mission_4",  jDictionary);
        retData.photon_mission_5    = StarPoint("photon_mission_5",  jDictionary);
        retData.photon_mission_6    = StarPoint("photon_mission_6",  jDictionary);
        retData.photon_mission_7    = StarPoint("photon_mission_7",  jDictionary);
        retData.photon_mission_8    = StarPoint("photon_mission_8",  jDictionary);
        retData.photon_mission_9    = StarPoint("photon_mission_9",  jDictionary);
        retData.photon_mission_10   = StarPoint("photon_mission_10", jDictionary);

        retData.graviton_mission_1  = StarPoint("graviton_mission_1", jDictionary);
        retData.graviton_mission_2  = StarPoint("graviton_mission_2", jDictionary);
        retData.graviton_mission_3  = StarPoint("graviton_mission_3", jDictionary);
        retData.graviton_mission_4  = StarPoint("graviton_mission_4", jDictionary);
        retData.graviton_mission_5  = StarPoint("graviton_mission_5", jDictionary);
        retData.graviton_mission_6  = StarPoint("graviton_mission_6", jDictionary);
        retData.graviton_mission_7  = StarPoint("graviton_mission_7", jDictionary);
        retData.graviton_mission_8  = StarPoint("graviton_mission_8", jDictionary);
        retData.graviton_mission_9  = StarPoint("graviton_mission_9", jDictionary);
        retData.graviton_mission_10 = StarPoint("graviton_mission_10", jDictionary);

        retData.gluon_mission_1     = StarPoint("gluon_mission_1", jDictionary);
        retData.gluon_mission_2     = StarPoint("gluon_mission_2", jDictionary);
        retData.gluon_mission_3     = StarPoint("gluon_mission_3", jDictionary);
        retData.gluon_mission_4     = StarPoint("gluon_mission_4", jDictionary);
        retData.gluon_mission_5     = StarPoint("gluon_mission_5", jDictionary);
        retData.gluon_mission_6     = StarPoint("gluon_mission_6", jDictionary);
        retData.gluon_mission_7     = StarPoint("gluon_mission_7", jDictionary);
        retData.gluon_mission_8     = StarPoint("gluon_mission_8", jDictionary);
        retData.gluon_mission_9     = StarPoint("gluon_mission_9", jDictionary);
        retData.gluon_mission_10    = StarPoint("gluon_mission_10", jDictionary);

        retData.boson_mission_1     = StarPoint("boson_mission_1", jDictionary);
        retData.boson_mission_2     = StarPoint("boson_mission_2", jDictionary);
        retData.boson_mission_3     = StarPoint("boson_mission_3", jDictionary);
        retData.boson_mission_4     = StarPoint("boson_mission_4", jDictionary);
        retData.boson_mission_5     = StarPoint("boson_mission_5", jDictionary);
        retData.boson_mission_6     = StarPoint("boson_mission_6", jDictionary);
        retData.boson_mission_7     = StarPoint("boson_mission_7", jDictionary);
        retData.boson_mission_8     = StarPoint("boson_mission_8", jDictionary);
        retData.boson_mission_9     = StarPoint("boson_mission_9", jDictionary);
        retData.boson_mission_10    = StarPoint("boson_mission_10", jDictionary);

        retData.darkspace_mission_1     = StarPoint("darkspace_mission_1", jDictionary);
        retData.darkspace_mission_2     = StarPoint("darkspace_mission_2", jDictionary);
        retData.darkspace_mission_3     = StarPoint("darkspace_mission_3", jDictionary);
        retData.darkspace_mission_4     = StarPoint("darkspace_mission_4", jDictionary);
        retData.darkspace_mission_5     = StarPoint("darkspace_mission_5", jDictionary);
        retData.darkspace_mission_6     = StarPoint("darkspace_mission_6", jDictionary);
        retData.darkspace_mission_7     = StarPoint("darkspace_mission_7", jDictionary);
        retData.darkspace_mission_8     = StarPoint("darkspace_mission_8", jDictionary);
        retData.darkspace_mission_9     = StarPoint("darkspace_mission_9", jDictionary);
        retData.darkspace_mission_10    = StarPoint("darkspace_mission_10", jDictionary);

        return retData;
    }

    /// <summary>
    /// Returns the stored value as an int, or 0 when the key is missing. For example, a record
    /// without darkspace_mission_3 gives 0 for that field.
    /// </summary>
    private static int StarPoint(string missionLevel, Dictionary<string, object> rootDict)
    {
        int retValue = 0;

        if (rootDict.ContainsKey(missionLevel))
        {
            return Convert.ToInt32(rootDict[missionLevel]);
        }
        else
        {
            return retValue;
        }
    }

    // 방어팀에 장착된 리더드론을 반환한다
    public static DroneInfoData GetLeaderDroneDataForDefenseTeamEquip()
    {
        // Looks up the defense leader uuid from the player record in the leader list and returns
        // null when it is empty or not stored.
        DroneInfoData retDroneData = null;
        PlayerInfoData playerData = FileDataManager.GetPlayerUserInfoData();
        retDroneData = FileDataManager.GetLeaderDroneDataWithUUID(playerData.uuidOfSelectedDefenseLeaderDrone);

        return retDroneData;
    }

    // 스테이지를 클리어 처리해줌
    // 클리어처리가 성공적으로 끝나면 true, 실패하면 false
    public static bool SetMissionCleared(GlobalConfig.MissionZoneKindOf _missionGroup, int _missionNumber)
    {
        // Loads the current progress so the checks below compare against what is saved.
        PlayerInfoData playerData = FileDataManager.GetPlayerUserInfoData();

        // Clearing a mission in a group before the current progress group is refused, with false
        // returned and nothing saved. Group values are compared as the enum's underlying ints.
        if (_missionGroup < (GlobalConfig.MissionZoneKindOf)playerData.progressMissionGroupNumber)
        {
            BBDebug.Log("클리어 처릴하지 못했습니다! : "+_missionGroup + "  :  "+ _missionNumber);
            return (false);
        }
        else
        {
            // This check also runs when _missionGroup is past the progress group, and then
            // compares against the number stored for the older group. For example, with progress
            // group 1 and mission 3, clearing mission 3 again fails and mission 4 passes.
            if (_missionNumber <= playerData.progressMissionNumber)
            {
                BBDebug.Log("클리어 처릴하지 못했습니다! : " + _missionGroup + "  :  " + _missionNumber);
                return (false);
            }
        }

        // Progress becomes exactly the cleared group and number, so it jumps ahead when a later
        // mission is passed in.
        playerData.progressMissionGroupNumber = (int)_missionGroup;
        playerData.progressMissionNumber = _missionNumber;

        // 1. 광자섬 섬 끝났을때 : 다음섬 중력섬 첫미션
        if (_missionGroup == GlobalConfig.MissionZoneKindOf.Photon
            && _missionNumber == SchemaFileManager.GetMissionCount(_missionGroup))
        {
            // After a zone's last mission, where the number equals
            // SchemaFileManager.GetMissionCount for that zone, progress moves to the next zone
            // with number 0, so that zone's mission 1 then passes the number check (1 > 0). For
            // example, if Photon had 10 missions, clearing Photon 10 stores Graviton, 0.
            playerData.progressMissionGroupNumber = (int)GlobalConfig.MissionZoneKindOf.Graviton;
            playerData.progressMissionNumber = 0;
            BBDebug.Log("광자섬 끝!");
        }

        // 2. 중력섬 섬 끝났을때 : 다음섬 글루온 첫미션
        if (_missionGroup == GlobalConfig.MissionZoneKindOf.Graviton
            && _missionNumber == SchemaFileManager.GetMissionCount(_missionGroup))
        {
            // Each of these blocks tests the _missionGroup argument, not the updated progress, so
            // at most one of them runs per call.
            playerData.progressMissionGroupNumber = (int)GlobalConfig.MissionZoneKindOf.Gluon;
            playerData.progressMissionNumber = 0;
            BBDebug.Log("중력섬 끝!");
        }

        // 3. 글루온 섬 끝났을때 : 다음섬 보존 첫미션
        if (_missionGroup == GlobalConfig.MissionZoneKindOf.Gluon
            && _missionNumber == SchemaFileManager.GetMissionCount(_missionGroup))
        {
            playerData.progressMissionGroupNumber = (int)GlobalConfig.MissionZoneKindOf.Boson;
            playerData.progressMissionNumber = 0;
            BBDebug.Log("글루온 섬 끝!");
        }

        // 4. 보존 섬 끝났을때 : 다음섬 다크스페이스 첫미션
        if (_missionGroup == GlobalConfig.MissionZoneKindOf.Boson
            && _missionNumber == SchemaFileManager.GetMissionCount(_missionGroup))
        {
            // There is no block for DarkSpace, so clearing its last mission keeps DarkSpace and
            // that number as progress.
            playerData.progressMissionGroupNumber = (int)GlobalConfig.MissionZoneKindOf.DarkSpace;
            playerData.progressMissionNumber = 0;
            BBDebug.Log("보존 섬 끝!");
        }

        // Progress is saved locally before the server call, so a failed server report does not
        // undo it.
        SetPlayerUserInfoData(playerData);

        BBDebug.Log("미션을 클리어 시켰습니다! : " + _missionGroup + "  :  " + _missionNumber);

        // 서버로 미션 클리어했다고 보낸다.
        if (cp_httpsManager == null)
        {
            // Looks up the tagged scene object only while the cached reference is null and then
            // reuses it.
            cp_httpsManager = GameObject.FindGameObjectWithTag("HttpsManager").GetComponent<HttpsManager>();
        }
        // The callback only logs the outcome; the method's return value does not depend on the
        // server result.
        cp_httpsManager.MissionCompleted((int)_missionGroup, _missionNumber, (bool isSuccess) =>
        {
            if (isSuccess == true)
            {
                BBDebug.Log("Mission Clear Server Success!");
            }
            else
            {
                BBDebug.Log("Mission Clear Server Fail!");
            }
        });

        return (true);
    }

    // 유저정보를 완전히 밀어버림 (리셋)
    public static void ClearAllPlayerUserInfoData()
    {
        BBDebug.Log("Clear PlayerInfoData");
        // Checks Exists before deleting the player record; most other keys below are deleted
        // directly.
        if(ES2.Exists(KEY_USER_INFODATA))
        {
            ES2.Delete(KEY_USER_INFODATA);
        }

        // Resets each saved area through its own clear method. The three currency counts are set
        // to 0 rather than deleted. Oil count, patrol count, push token, the friends list and the
        // battery-compensation flag are left as they are.
        ClearOilChargeTime();
        ClearSpecialWeapon();
        ClearBatteryMans();
        ClearHaveDroneInfoAll();
        ClearHaveLeaderDroneInfoAll();
        ClearIABNotCheckedReceipt();
        AchivementCheckManager.ClearAchivementDataStatic();
        ClearOpeningSceneSee();
        ClearMissionZoneClearRewardReceived();
        SetArtifactCount(0);
        SetBatteryCount(0);
        SetGoldCount(0);
        
        // 전투했는지 여부
        ES2.Delete(KEY_PLAY_FIRST_BATTLE);
        
        // Resolves and caches the HttpsManager here as well, with the same tag lookup as
        // SetMissionCleared.
        if (cp_httpsManager == null)
        {
            cp_httpsManager = GameObject.FindGameObjectWithTag("HttpsManager").GetComponent<HttpsManager>();
        }

        // Deleting all six tutorial flags makes every tutorial getter read false again.
        ES2.Delete(KEY_UI_TUTORIAL_BASE);
        ES2.Delete(KEY_UI_TUTORIAL_MISSION_INFO_WND);
        ES2.Delete(KEY_UI_TUTORIAL_MISSION_ISLAND_BASE);
        ES2.Delete(KEY_UI_TUTORIAL_MISSION_LIST_ZOOM);
        ES2.Delete(KEY_UI_TUTORIAL_STORE);
        ES2.Delete(KEY_UI_TUTORIAL_TEAM);
    }

    #endregion


    #region Special Weapon

    // 스페셜 웹던을 획득했음!
    public static void GotSpecialWeapon(GlobalConfig.SpecialWeaponKindOf _kindOf)
    {
        // Each handled kind sets its own flag to true; a kind without a branch is logged and
        // nothing is saved. No method here writes false, so a flag stays true until
        // ClearSpecialWeapon deletes it.
        BBDebug.Log("무기 준비되었음! : " + _kindOf);
        if(_kindOf == GlobalConfig.SpecialWeaponKindOf.Achoo)
        {
            ES2.Save(true, KEY_IS_GOT_ACHOO);
        }
        else if(_kindOf == GlobalConfig.SpecialWeaponKindOf.AtomicBang)
        {
            ES2.Save(true, KEY_IS_GOT_ATOMIC_BANG);
        }
        else if(_kindOf == GlobalConfig.SpecialWeaponKindOf.BonkHemmaer)
        {
            ES2.Save(true, KEY_IS_GOT_BONK_HAMMER);
        }
        else if(_kindOf == GlobalConfig.SpecialWeaponKindOf.TheNeedle)
        {
            ES2.Save(true, KEY_IS_GOT_THE_NEEDLE);
        }
    }

    // 스페셜 무기를 가지고 있는지 여부를 리턴함
    public static bool IsHaveSpecialWeapon(GlobalConfig.SpecialWeaponKindOf _kindOf)
    {
        // A missing flag reads as false, and kinds without a branch keep retFlag at false.
        bool retFlag = false;

        if (_kindOf == GlobalConfig.SpecialWeaponKindOf.Achoo)
        {
            if (false == ES2.Exists(KEY_IS_GOT_ACHOO))
            {
                return false;
            }
            retFlag = ES2.Load<bool>(KEY_IS_GOT_ACHOO);
        }
        else if (_kindOf == GlobalConfig.SpecialWeaponKindOf.AtomicBang)
        {
            if (false == ES2.Exists(KEY_IS_GOT_ATOMIC_BANG))
            {
                return false;
            }
            retFlag = ES2.Load<bool>(KEY_IS_GOT_ATOMIC_BANG);
        }
        else if (_kindOf == GlobalConfig.SpecialWeaponKindOf.BonkHemmaer)
        {
            if (false == ES2.Exists(KEY_IS_GOT_BONK_HAMMER))
            {
                return false;
            }
            retFlag = ES2.Load<bool>(KEY_IS_GOT_BONK_HAMMER);
        }
        else if (_kindOf == GlobalConfig.SpecialWeaponKindOf.TheNeedle)
        {
            if (false == ES2.Exists(KEY_IS_GOT_THE_NEEDLE))
            {
                return false;
            }
            retFlag = ES2.Load<bool>(KEY_IS_GOT_THE_NEEDLE);
        }
        return retFlag;
    }

    public static void ClearSpecialWeapon()
    {
        BBDebug.Log("Have SpecialWeapon Clear!!");

        // Deletes all four weapon flags, after which IsHaveSpecialWeapon returns false for every
        // kind.
        ES2.Delete(KEY_IS_GOT_ACHOO);
        ES2.Delete(KEY_IS_GOT_ATOMIC_BANG);
        ES2.Delete(KEY_IS_GOT_BONK_HAMMER);
        ES2.Delete(KEY_IS_GOT_THE_NEEDLE);
    }
    #endregion


    #region BatteryMan
    
    // BatteryMan를 획득했음!
    public static void GotBatteryMan(BatteryMan.KindOfBatteryMan _kindOf)
    {
        // Only Attack and Gold set a flag; any other kind is just logged.
        BBDebug.Log("획득 BatteryMan : " + _kindOf);
        if (_kindOf == BatteryMan.KindOfBatteryMan.Attack)
        {
            ES2.Save(true, KEY_IS_GOT_BATTERYMAN_ATTACK);
        }
        else if (_kindOf == BatteryMan.KindOfBatteryMan.Gold)
        {
            ES2.Save(true, KEY_IS_GOT_BATTERYMAN_GOLD);
        }
    }

    // 배터리맨를 가지고 있는지 여부를 리턴함
    public static bool IsHaveBatteryMan(BatteryMan.KindOfBatteryMan _kindOf)
    {
        // A missing flag or an unhandled kind gives false.
        bool retFlag = false;

        if (_kindOf == BatteryMan.KindOfBatteryMan.Attack)
        {
            if (false == ES2.Exists(KEY_IS_GOT_BATTERYMAN_ATTACK))
            {
                return false;
            }
            retFlag = ES2.Load<bool>(KEY_IS_GOT_BATTERYMAN_ATTACK);
        }
        else if (_kindOf == BatteryMan.KindOfBatteryMan.Gold)
        {
            if (false == ES2.Exists(KEY_IS_GOT_BATTERYMAN_GOLD))
            {
                return false;
            }
            retFlag = ES2.Load<bool>(KEY_IS_GOT_BATTERYMAN_GOLD);
        }
        return retFlag;
    }

    public static void ClearBatteryMans()
    {
        BBDebug.Log("Have BatteryMans Clear!!");

        // Deletes the Attack, Gold and Multi flags alike.
        ES2.Delete(KEY_IS_GOT_BATTERYMAN_ATTACK);
        ES2.Delete(KEY_IS_GOT_BATTERYMAN_GOLD);
        ES2.Delete(KEY_IS_GOT_BATTERYMAN_MULTI);
    }

    #endregion

    
    #region AttackTeamEdit

    // 전투팀의 빈자리에 드론을 장착시킨다
    public static void AttackTeamEdit_AutoEquipDrone_IfEmptyPlace(string _uuid)
    {
        // Takes the lowest-numbered slot holding string.Empty; a slot holding null does not count
        // as empty. If all five are filled, nothing happens. The uuid is not compared with the
        // filled slots, so the same drone can end up in two slots.
        PlayerInfoData playerData = FileDataManager.GetPlayerUserInfoData();

        if (playerData.uuidOfAtckTeamDrone1 == string.Empty)
        {
            AttackTeamEdit_EquipDrone(_uuid, 1, true);
            BBDebug.Log("전투팀에서 빈자리를 감지했어요 장착했음! 1");
        }
        else if (playerData.uuidOfAtckTeamDrone2 == string.Empty)
        {
            AttackTeamEdit_EquipDrone(_uuid, 2, true);
            BBDebug.Log("전투팀에서 빈자리를 감지했어요 장착했음! 2");
        }
        else if (playerData.uuidOfAtckTeamDrone3 == string.Empty)
        {
            AttackTeamEdit_EquipDrone(_uuid, 3, true);
            BBDebug.Log("전투팀에서 빈자리를 감지했어요 장착했음! 3");
        }
        else if (playerData.uuidOfAtckTeamDrone4 == string.Empty)
        {
            AttackTeamEdit_EquipDrone(_uuid, 4, true);
            BBDebug.Log("전투팀에서 빈자리를 감지했어요 장착했음! 4");
        }
        else if (playerData.uuidOfAtckTeamDrone5 == string.Empty)
        {
            AttackTeamEdit_EquipDrone(_uuid, 5, true);
            BBDebug.Log("전투팀에서 빈자리를 감지했어요 장착했음! 5");
        }
    }

    public static void AttackTeamEdit_EquipDrone(string uuid, int posNumber, bool isServerSend)
    {
        // Refuses only string.Empty, so a null uuid is written into the slot.
        if(uuid == string.Empty)
        {
            BBDebug.Log("AttackTeamEdit_EquipDrone> 드론없음 장착안함 ㅅㄱ");
            return;
        }

        PlayerInfoData playerinfo = FileDataManager.GetPlayerUserInfoData();

        // Slots 1 to 5 map to the five uuid fields. Any other number only logs, and the record is
        // saved back unchanged.
        if (posNumber == 1)         playerinfo.uuidOfAtckTeamDrone1 = uuid;
        else if (posNumber == 2)    playerinfo.uuidOfAtckTeamDrone2 = uuid;
        else if (posNumber == 3)    playerinfo.uuidOfAtckTeamDrone3 = uuid;
        else if (posNumber == 4)    playerinfo.uuidOfAtckTeamDrone4 = uuid;
        else if (posNumber == 5)    playerinfo.uuidOfAtckTeamDrone5 = uuid;
        else
        {
            BBDebug.Log("AttackTeamEdit_EquipDrone> 드론없음 장착안함 ㅅㄱ(오류가능성)");
        }

        SetPlayerUserInfoData(playerinfo);
    }

    // 번호위치의 공격팀 해제
    public static void AttackTeamEdit_UnEquipDrone(int posNumber, bool isServerSend)
    {
        // Clears one slot by number. An out-of-range number changes nothing, but the record is
        // still rewritten.
        PlayerInfoData playerinfo = FileDataManager.GetPlayerUserInfoData();

        if (posNumber == 1) playerinfo.uuidOfAtckTeamDrone1 = string.Empty;
        else if (posNumber == 2) playerinfo.uuidOfAtckTeamDrone2 = string.Empty;
        else if (posNumber == 3) playerinfo.uuidOfAtckTeamDrone3 = string.Empty;
        else if (posNumber == 4) playerinfo.uuidOfAtckTeamDrone4 = string.Empty;
        else if (posNumber == 5) playerinfo.uuidOfAtckTeamDrone5 = string.Empty;
        else
        {
        }

        SetPlayerUserInfoData(playerinfo);
    }

    // 전투팀원 드론 순서대로 드론을 찾아서 제거함
    public static void AttackTeamEdit_UnEquipDrone(string _droneUUId, bool isServerSend)
    {
        // Every slot holding the uuid is cleared, not just the first, and the record is saved
        // after each cleared slot. Passing string.Empty matches every empty slot, and those slots
        // stay empty.
        bool isDone = false;
        PlayerInfoData playerinfo = FileDataManager.GetPlayerUserInfoData();

        if (playerinfo.uuidOfAtckTeamDrone1 == _droneUUId)
        {
            playerinfo.uuidOfAtckTeamDrone1 = string.Empty;
            SetPlayerUserInfoData(playerinfo);
            isDone = true;
        }

        if (playerinfo.uuidOfAtckTeamDrone2 == _droneUUId)
        {
            playerinfo.uuidOfAtckTeamDrone2 = string.Empty;
            SetPlayerUserInfoData(playerinfo);
            isDone = true;
        }

        if (playerinfo.uuidOfAtckTeamDrone3 == _droneUUId)
        {
            playerinfo.uuidOfAtckTeamDrone3 = string.Empty;
            SetPlayerUserInfoData(playerinfo);
            isDone = true;
        }

        if (playerinfo.uuidOfAtckTeamDrone4 == _droneUUId)
        {
            playerinfo.uuidOfAtckTeamDrone4 = string.Empty;
            SetPlayerUserInfoData(playerinfo);
            isDone = true;
        }

        if (playerinfo.uuidOfAtckTeamDrone5 == _droneUUId)
        {
            playerinfo.uuidOfAtckTeamDrone5 = string.Empty;
            SetPlayerUserInfoData(playerinfo);
            isDone = true;
        }

        if(isDone == true)
        {
            BBDebug.Log("공격리더드론이 쇼크를 받았어요");
        }
    }

    // 공격팀 드론 리더 장착
    public static void AttackTeamEdit_EquipLeaderDrone(string uuid, bool isServerSend)
    {
        // The uuid is not checked against the stored leaders. An empty uuid is refused and the old
        // leader is kept.
        PlayerInfoData playerinfo = FileDataManager.GetPlayerUserInfoData();

        if (uuid == string.Empty)
        {
            BBDebug.Log("AttackTeamEdit_EquipLeaderDrone> 드론없음 LeaderDrone 장착안함 ㅅㄱ");
            return;
        }

        playerinfo.uuidOfSelectedAttakLeaderDrone = uuid;
        SetPlayerUserInfoData(playerinfo);
    }
    #endregion

    #region DefenseTeamEdit

    // 방어팀 리더 드론 장착
    public static void DefenseTeamEdit_EquipLeaderDrone(string uuid, bool isServerSend)
    {
        // Same rule as the attack leader: string.Empty is refused, and any other value, including
        // an unknown uuid, is saved.
        PlayerInfoData playerinfo = FileDataManager.GetPlayerUserInfoData();

        if (uuid == string.Empty)
        {
            BBDebug.Log("DefenseTeamEdit_EquipLeaderDrone> 드론없음 LeaderDrone 장착안함 ㅅㄱ");
            return;
        }

        playerinfo.uuidOfSelectedDefenseLeaderDrone = uuid;
        SetPlayerUserInfoData(playerinfo);
    }

    // 방어팀에 드론을 장착함
    public static void DefenseTeamEdit_EquipDrone(string uuid, bool isServerSend)
    {
        // No empty check, so passing string.Empty clears the defense drone.
        PlayerInfoData playerinfo = FileDataManager.GetPlayerUserInfoData();
        playerinfo.uuidOfDefenseTeamDrone = uuid;
        SetPlayerUserInfoData(playerinfo);
    }

    // 자동으로 방어팀에 드론을 장착함 (hp가 가장 높은 드론으로)
    public static void DefenseTeamEdit_AutoEquipDrone_BestApDroneChoice(bool isServerSend)
    {
        // Picks the owned drone with the highest life. On a tie the earlier drone wins, because
        // only a strictly greater life replaces the current pick. Drones with life 0 or less are
        // never chosen, and if none is chosen the current defense drone is kept. For example,
        // lives 120, 300 and 300 pick the second drone.
        string retUUID = string.Empty;
        List<DroneInfoData> dronList = GetHaveDroneInfoAll_FormDroneData();

        int retMaxAp = 0;
        for(int i = 0; i < dronList.Count; ++i)
        {
            DroneInfoData curData = dronList[i];
            if(curData.life > retMaxAp)
            {
                retMaxAp = curData.life;
                retUUID = curData.uuid;
            }
        }
        if (retUUID != string.Empty)
        {
            BBDebug.Log("AP가 가장높은 드론을 방어팀에 장착시켜요");
            FileDataManager.DefenseTeamEdit_EquipDrone(retUUID, isServerSend);
        }
    }

    // 방어팀에서 장착된 드론을 제거함
    public static void DefenseTeamEdit_UnEquipDrone(bool isServerSend)
    {
        bool isDone = false;
        // The record is saved only when a defense drone was actually set, so calling this with an
        // empty slot writes nothing.
        PlayerInfoData playerinfo = FileDataManager.GetPlayerUserInfoData();

        if (playerinfo.uuidOfDefenseTeamDrone != string.Empty)
        {
            playerinfo.uuidOfDefenseTeamDrone = string.Empty;
            SetPlayerUserInfoData(playerinfo);
            isDone = true;
        }

        if (isDone == true)
        {
            BBDebug.Log("방어리더드론이 쇼크를 받았어요");
        }
    }
    #endregion

    
    #region Facebook
    // 저장된 페이스북 친구 리스트에서 ids 만 따로 리스트로 뽑아온다.
    public static List<string> GetFacebookFriendsListIds_Saved()
    {
        // The stored list is a JSON array of objects. The foreach casts each element to a
        // dictionary, so a non-object element throws InvalidCastException, and each element must
        // carry an id key.
        List<object> facebookFriendsInfos = null;
        List<string> ids = new List<string>();
        if (false == ES2.Exists(KEY_FACEBOOK_FRIENDS_LIST))
        {
            return ids;
        }

        string strFriendList = ES2.Load<string>(KEY_FACEBOOK_FRIENDS_LIST);
        facebookFriendsInfos = BBJson.Deserialize(strFriendList) as List<object>;

        foreach (Dictionary<string, object> item in facebookFriendsInfos)
        {
            string id = item["id"] as string;
            ids.Add(id);
        }
        return ids;
    }

    public static string GetFacebookFriendNickName(string _friendID)
    {
        List<object> facebookFriendsInfos = null;
        if (false == ES2.Exists(KEY_FACEBOOK_FRIENDS_LIST))
        {
            return "JohnDoe";
        }

        string strFriendList = ES2.Load<string>(KEY_FACEBOOK_FRIENDS_LIST);
        facebookFriendsInfos = BBJson.Deserialize(strFriendList) as List<object>;

        // With no stored list or no matching id, the literal fallback name is returned.
        string strRetObj = "JohnDoe";
        foreach (Dictionary<string, object> item in facebookFriendsInfos)
        {
            string id = item["id"] as string;

            // The loop does not break, so if several entries carry the id, the last one's name is
            // returned. A null _friendID throws here.
            if(_friendID.Equals(id))
            {
                strRetObj = item["name"] as string;
            }
        }
        return strRetObj;
    }

    public static void SetFacebookFriendsInfos(List<object> _arrayOfFacebookFriendsInfos)
    {
        // The list is serialized exactly as given and replaces the stored friends list; the two
        // getters above expect each element to be an object with id and name keys.
        string strJson = BBJson.Serialize(_arrayOfFacebookFriendsInfos);
        BBDebug.Log("페이스북 친구 데이터 저장정보 : " + strJson);
        ES2.Save(strJson, KEY_FACEBOOK_FRIENDS_LIST);
    }
    #endregion

    #region OIL_CHARGETIME

    // 기름 충전 시간을 저장함
    public static void SetOilChargeTime(long _oilChargeTimeSec)
    {
        BBDebug.Log("기름저장 당시의 저장된 시간 정보 : " + _oilChargeTimeSec);
        // Saved as decimal text and parsed back with long.Parse, which keeps the full 64-bit
        // value.
        ES2.Save(_oilChargeTimeSec.ToString(), KEY_OIL_CHARGE_TIME);
    }

    // 기름 보상 받은 시간 정보를 가져옴
    public static long GetOilChargeTimeSec()
    {
        if(false == ES2.Exists(KEY_OIL_CHARGE_TIME))
        {
            return 0;
        }

        // long.Parse throws FormatException if the stored text is not a number.
        long retData = long.Parse(ES2.Load<string>(KEY_OIL_CHARGE_TIME));
        return retData;
    }

    // 기름시간 정보를 지움
    public static void ClearOilChargeTime()
    {
        // Checks Exists before deleting, then logs whether or not anything was removed.
        if(ES2.Exists(KEY_OIL_CHARGE_TIME))
        {
            ES2.Delete(KEY_OIL_CHARGE_TIME);
        }
        BBDebug.Log("Clear Oil ChargeTime data");
    }
    #endregion

    #region COMPENSATION_FACEBOOK_BATTERY
    public static void SetHaveEverFacebookBatteryCompensation()
    {
        BBDebug.Log("페이스북의 배터리 보상을 챙겨갔어요");
        // Once saved, GetHaveEverFacebookBatteryCompensation returns true, and no method here
        // resets it.
        ES2.Save(true, KEY_COMPENSATION_FACEBOOK_BATTERY);
    }

    public static bool GetHaveEverFacebookBatteryCompensation()
    {
        if (false == ES2.Exists(KEY_COMPENSATION_FACEBOOK_BATTERY))
        {
            return false;
        }

        // Returns the stored flag; an absent key reads as false.
        bool isFlag = ES2.Load<bool>(KEY_COMPENSATION_FACEBOOK_BATTERY);
        return isFlag;
    }
    #endregion

    #region PATROL_REMAIN_COUNT
    public static void SetPatrolRemainCount(int _remainCount)
    {
        BBDebug.Log("PVP 배터리 소모한사람은 Patrol 정보를 저장해요");
        // Stored as a plain int with no range check.
        ES2.Save(_remainCount, KEY_PATROL_REMAIN_COUNT);
    }

    public static int GetPatrolRemainCount()
    {
        if (false == ES2.Exists(KEY_PATROL_REMAIN_COUNT))
        {
            return 0;
        }

        // Returns the stored count; 0 while the key is absent or after ClearPatrolRemainCount.
        int numRet = ES2.Load<int>(KEY_PATROL_REMAIN_COUNT);
        return numRet;
    }

    public static void ClearPatrolRemainCount()
    {
        // Deletes only if present, so GetPatrolRemainCount reads 0 afterwards.
        if (ES2.Exists(KEY_PATROL_REMAIN_COUNT))
        {
            ES2.Delete(KEY_PATROL_REMAIN_COUNT);
        }
        BBDebug.Log("Clear! PVP 배터리를 소모한사람은 Patrol 삭제");
    }
    #endregion

    #region Play_First_Battle

    // 전투를 했다는 정보 입력
    public static void SetPlayFirstBattle()
    {
        // ClearAllPlayerUserInfoData deletes this key, which makes GetPlayFirstBattle report true
        // again.
        ES2.Save(true, KEY_PLAY_FIRST_BATTLE);
    }

    // 전투를 한번이라도 했으면 false , 전투를 해본적이 없으면 true 리턴
    public static bool GetPlayFirstBattle()
    {
        // Inverted meaning: true means no battle is recorded yet, either because the key is
        // missing or because it holds false.
        if(false == ES2.Exists(KEY_PLAY_FIRST_BATTLE))
        {
            BBDebug.Log("파일에서 보니깐 전투한적 한번도없어요!");
            return true;
        }

        if(true == ES2.Load<bool>(KEY_PLAY_FIRST_BATTLE))
        {
            BBDebug.Log("파일에서 보니깐 전투한적 이미하였어요");
            return false;
        }
        else
        {
            BBDebug.Log("파일에서 보니깐 전투한적 한번도없어요!");
            return true;
        }
    }
    #endregion

    #region Push alarm 토큰

    // 푸시알람 토큰 저장
    public static void SetPushAlarmToken(string _token)
    {
        // Stored as given, replacing any earlier token.
        ES2.Save(_token, KEY_PUSHALARM_TOKEN);
    }

    // 푸시알람 토큰 가져오기
    public static string GetPushAlarmToken()
    {
        if(false == ES2.Exists(KEY_PUSHALARM_TOKEN))
        {
            return string.Empty;
        }

        // Returns the stored token; string.Empty while none has been saved.
        return ES2.Load<string>(KEY_PUSHALARM_TOKEN);
    }

    #endregion

    #region Opening Scene

    // 오프닝 씬을 보았음을 저장
    public static void SetOpeningSceneSee()
    {
        // Once saved, GetOpeningSceneSee returns true until ClearOpeningSceneSee deletes the key.
        ES2.Save(true, KEY_OPENINGSCENE_IS_SEE);
    }

    // 오프닝 씬을 보았는지 체크한다
    public static bool GetOpeningSceneSee()
    {
        if(false == ES2.Exists(KEY_OPENINGSCENE_IS_SEE))
        {
            return false;
        }

        // A missing key reads as not seen.
        return ES2.Load<bool>(KEY_OPENINGSCENE_IS_SEE);
    }

    // 오프닝 씬을 본 데이터를 지워도 본적이 없는 상태가 됨 
    public static void ClearOpeningSceneSee()
    {
        ES2.Delete(KEY_OPENINGSCENE_IS_SEE);
    }
    #endregion


    #region MISSION_ISLAND_REWARD

    // 미션 섬 클리어 보상을 받았는지 체크
    // 받았을때
    public static void SetMissionZoneClearRewardReceived(GlobalConfig.MissionZoneKindOf _missionZoneKindOf)
    {
        // Each handled zone sets its own flag to true; an unhandled zone value saves nothing.
        if(_missionZoneKindOf == GlobalConfig.MissionZoneKindOf.Photon )
        {
            ES2.Save(true, KEY_MISSION_ISLAND_CLEAR_REWARD_PHOTON);
        }
        else if(_missionZoneKindOf == GlobalConfig.MissionZoneKindOf.Graviton)
        {
            ES2.Save(true, KEY_MISSION_ISLAND_CLEAR_REWARD_GRAVITON);
        }
        else if (_missionZoneKindOf == GlobalConfig.MissionZoneKindOf.Gluon)
        {
            ES2.Save(true, KEY_MISSION_ISLAND_CLEAR_REWARD_GLUON);
        }
        else if(_missionZoneKindOf == GlobalConfig.MissionZoneKindOf.Boson)
        {
            ES2.Save(true, KEY_MISSION_ISLAND_CLEAR_REWARD_BOSON);
        }
        else if (_missionZoneKindOf == GlobalConfig.MissionZoneKindOf.DarkSpace)
        {
            ES2.Save(true, KEY_MISSION_ISLAND_CLEAR_REWARD_DARKSPACE);
        }
    }

    // 미션 섬 클리어 보상을 받았는지 여부 체크
    public static bool GetMissionZoneClearRewardReceived(GlobalConfig.MissionZoneKindOf _missionZoneKindOf)
    {
        // A missing flag reads as false for every zone.
        if(_missionZoneKindOf == GlobalConfig.MissionZoneKindOf.Photon)
        {
            if (false == ES2.Exists(KEY_MISSION_ISLAND_CLEAR_REWARD_PHOTON))
            {
                return false;
            }
            return ES2.Load<bool>(KEY_MISSION_ISLAND_CLEAR_REWARD_PHOTON);
        }
        else if(_missionZoneKindOf == GlobalConfig.MissionZoneKindOf.Graviton)
        {
            if (false == ES2.Exists(KEY_MISSION_ISLAND_CLEAR_REWARD_GRAVITON))
            {
                return false;
            }
            return ES2.Load<bool>(KEY_MISSION_ISLAND_CLEAR_REWARD_GRAVITON);
        }
        else if(_missionZoneKindOf == GlobalConfig.MissionZoneKindOf.Gluon)
        {
            if (false == ES2.Exists(KEY_MISSION_ISLAND_CLEAR_REWARD_GLUON))
            {
                return false;
            }
            return ES2.Load<bool>(KEY_MISSION_ISLAND_CLEAR_REWARD_GLUON);
        }
        else if(_missionZoneKindOf == GlobalConfig.MissionZoneKindOf.Boson)
        {
            if (false == ES2.Exists(KEY_MISSION_ISLAND_CLEAR_REWARD_BOSON))
            {
                return false;
            }
            return ES2.Load<bool>(KEY_MISSION_ISLAND_CLEAR_REWARD_BOSON);
        }
        else if (_missionZoneKindOf == GlobalConfig.MissionZoneKindOf.DarkSpace)
        {
            if (false == ES2.Exists(KEY_MISSION_ISLAND_CLEAR_REWARD_DARKSPACE))
            {
                return false;
            }
            return ES2.Load<bool>(KEY_MISSION_ISLAND_CLEAR_REWARD_DARKSPACE);
        }

        // Zones without a branch above report false.
        return false;
    }

    // 미션 섬 클리어 보상을 받은 정보를 모두 지움
    public static void ClearMissionZoneClearRewardReceived()
    {
        // Deletes all five zone flags, so every zone reads as not yet rewarded.
        ES2.Delete(KEY_MISSION_ISLAND_CLEAR_REWARD_PHOTON);
        ES2.Delete(KEY_MISSION_ISLAND_CLEAR_REWARD_BOSON);
        ES2.Delete(KEY_MISSION_ISLAND_CLEAR_REWARD_DARKSPACE);
        ES2.Delete(KEY_MISSION_ISLAND_CLEAR_REWARD_GLUON);
        ES2.Delete(KEY_MISSION_ISLAND_CLEAR_REWARD_GRAVITON);
    }
#endregion

    #region IAB : Receipt Data 저장 & 검사

    // 아직 보지 않은 receipt data 저장  : 여러개있을수 있으나. 하나만 저장한다.
    public static void IAB_ReceiptNotChckedPurchaseData(string purchaseData)
    {
        // Only one pending purchase is kept: saving again replaces the previous string. It is
        // stored separately from its signature, so callers save both to keep them paired.
        ES2.Save(purchaseData, KEY_IAB_NOT_CHCKED_PURCHASE_DATA);
    }
    
    // 아직 보지 않은 receipt signature 저장 : 여러개가 있을수 있으나, 하나만 저장한 다.
    public static void IAB_ReceiptNotCheckedSignature(string signature)
    {
        // Stored under its own key beside the purchase data; Get_IAB_ReceiptNotCheckedSignature
        // returns it until ClearIABNotCheckedReceipt runs.
        ES2.Save(signature, KEY_IAB_NOT_CHCKED_SIGNATURE);
    }

    // 아직 보지 않은 영수증
    public static string Get_IAB_ReceiptNotChckedPurchaseData()
    {
        if(false == ES2.Exists(KEY_IAB_NOT_CHCKED_PURCHASE_DATA))
        {
            // string.Empty means no pending purchase data is stored.
            return string.Empty;
        }

        return ES2.Load<string>(KEY_IAB_NOT_CHCKED_PURCHASE_DATA);
    }

    // 아직 보지 않은 영수증 사인
    public static string Get_IAB_ReceiptNotCheckedSignature()
    {
        if (false == ES2.Exists(KEY_IAB_NOT_CHCKED_SIGNATURE))
        {
            // string.Empty means no pending signature is stored.
            return string.Empty;
        }

        return ES2.Load<string>(KEY_IAB_NOT_CHCKED_SIGNATURE);
    }

    // 아직 체크안한 영수증 데이터를 지움
    public static void ClearIABNotCheckedReceipt()
    {
        // Removes purchase data and signature together so neither is left without the other.
        ES2.Delete(KEY_IAB_NOT_CHCKED_PURCHASE_DATA);
        ES2.Delete(KEY_IAB_NOT_CHCKED_SIGNATURE);
    }
    #endregion
    

    #region  UI_Tutorial

    // 미션 섬 보는 튜토리얼 확인
    public static void SetUITutorialMissionIslandBase()
    {
        // Sets the flag read by GetHaveBeenSeeUITutorialMissionIslandBase; it stays true until
        // ClearAllPlayerUserInfoData deletes it.
        ES2.Save(true, KEY_UI_TUTORIAL_MISSION_ISLAND_BASE);
    }

    // 미션 정보 창 확인 튜토리얼
    public static void SetUITutorialMissionInfoWnd()
    {
        // Sets the flag read by GetHaveBeenSeeUITutorialMissionInfoWnd.
        ES2.Save(true, KEY_UI_TUTORIAL_MISSION_INFO_WND);
    }

    // 미션 섬 상세정보 확인
    public static void SetUITutorialMissionListZoom()
    {
        // Sets the flag read by GetHaveBeenSeeUITutorialMissionListZoom.
        ES2.Save(true, KEY_UI_TUTORIAL_MISSION_LIST_ZOOM);
    }

    /// <summary>
    /// Sets the flag read by GetHaveBeenSeeUITutorialBase.
    /// </summary>
    public static void SetUITutorialBase()
    {
        ES2.Save(true, KEY_UI_TUTORIAL_BASE);
    }

    /// <summary>
    /// Sets the flag read by GetHaveBeenSeeUITutorialStore.
    /// </summary>
    public static void SetUITutorialStore()
    {
        ES2.Save(true, KEY_UI_TUTORIAL_STORE);
    }

    /// <summary>
    /// Sets the flag under KEY_UI_TUTORIAL_TEAM, which GetHaveBeenSeeUITutorialTeamEdit reads.
    /// </summary>
    public static void SetUITutorialTeamEdit()
    {
        ES2.Save(true, KEY_UI_TUTORIAL_TEAM);
    }
    
    /// <summary>
    /// False until the matching setter has run, and false again after a full reset.
    /// </summary>
    public static bool GetHaveBeenSeeUITutorialMissionIslandBase()
    {
        if(false == ES2.Exists(KEY_UI_TUTORIAL_MISSION_ISLAND_BASE))
        {
            return false;
        }
        
        // Returns the stored flag, which the setters in this region only ever write as true.
        return ES2.Load<bool>(KEY_UI_TUTORIAL_MISSION_ISLAND_BASE);
    }

    /// <summary>
    /// Same pattern as the other tutorial getters: an absent key reads as false.
    /// </summary>
    public static bool GetHaveBeenSeeUITutorialMissionInfoWnd()
    {
        if (false == ES2.Exists(KEY_UI_TUTORIAL_MISSION_INFO_WND))
        {
            return false;
        }

        return ES2.Load<bool>(KEY_UI_TUTORIAL_MISSION_INFO_WND);
    }

    public static bool GetHaveBeenSeeUITutorialMissionListZoom()
    {
        if (false == ES2.Exists(KEY_UI_TUTORIAL_MISSION_LIST_ZOOM))
        {
            return false;
        }

        return ES2.Load<bool>(KEY_UI_TUTORIAL_MISSION_LIST_ZOOM);
    }

    /// <summary>
    /// False until SetUITutorialBase has stored true.
    /// </summary>
    public static bool GetHaveBeenSeeUITutorialBase()
    {
        if (false == ES2.Exists(KEY_UI_TUTORIAL_BASE))
        {
            return false;
        }

        return ES2.Load<bool>(KEY_UI_TUTORIAL_BASE);
    }

    /// <summary>
    /// False until SetUITutorialStore has stored true.
    /// </summary>
    public static bool GetHaveBeenSeeUITutorialStore()
    {
        if (false == ES2.Exists(KEY_UI_TUTORIAL_STORE))
        {
            return false;
        }

        return ES2.Load<bool>(KEY_UI_TUTORIAL_STORE);
    }

    /// <summary>
    /// Reads the team tutorial key; false while it is absent.
    /// </summary>
    public static bool GetHaveBeenSeeUITutorialTeamEdit()
    {
        if (false == ES2.Exists(KEY_UI_TUTORIAL_TEAM))
        {
            return false;
        }

        return ES2.Load<bool>(KEY_UI_TUTORIAL_TEAM);
    }

    #endregion
}
