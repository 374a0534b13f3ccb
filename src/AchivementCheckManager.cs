/*
 * Keeps the player's achievement progress in one ES2 entry as a JSON string: three completion
 * flags for each of seven achievement groups, plus six progress counters. GetAchivementData
 * creates that entry with all-false, all-zero defaults the first time it is read, then parses it
 * into an AchivementData object. GetCompletedAchiveCount sums the flags from a fresh read. Both
 * clear methods delete the entry, so the next read rebuilds the defaults. Awake caches the shared
 * action manager and the scene's sound manager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AchivementCheckManager : MonoBehaviour
{
    #region "콸콸콸"
    /// <summary>
    /// The single storage key shared by every save, load, exists check and delete below, including
    /// the static clear method, which can use it because it is a const.
    /// </summary>
    private const string KEY_ACHIVEMENT_DATA = "ahivementData.usr?encrypt=true&password=YOUR_PASSWORD";

    public UIPanel panelOfAchivementRwd;
    public UIPanel panelOfNextAchive;
    public GameObject oilIconOBJ;
    public GameObject relicIconOBJ;
    public UILabel cp_labelOfRwdCount;
    public UILabel cp_labelOfNewAchive;
    public int rwdCount;
    public RwdKindOf kindOfRwd;
    private BBActionManager cp_ActionManager;
    private AchivementKindOf currentClearedAchivement;
    private SoundManager cp_soundManager;

    /// <summary>
    /// Achievement identifiers: None is 0, then 21 entries in seven groups of three tiers, so tier
    /// n of the k-th group (both counted from 1) has value 3*(k-1)+n; for example PvpWin1 is 3*6+1
    /// = 19.
    /// </summary>
    public enum AchivementKindOf
    {
        None = 0,
        LeaderUpgrade1,
        LeaderUpgrade2,
        LeaderUpgrade3,
        CollectDrone1,
        CollectDrone2,
        CollectDrone3,
        UseBoostAndMissionClear1,
        UseBoostAndMissionClear2,
        UseBoostAndMissionClear3,
        WpnBatteryMan1,
        WpnBatteryMan2,
        WpnBatteryMan3,
        AtkBatteryMan1,
        AtkBatteryMan2,
        AtkBatteryMan3,
        GoldBatteryMan1,
        GoldBatteryMan2,
        GoldBatteryMan3,
        PvpWin1,
        PvpWin2,
        PvpWin3,

    }
    /// <summary>
    /// Reward type; Relic is 0 and Oil is 1.
    /// </summary>
    public enum RwdKindOf
    {
        Relic,
        Oil,
    }
    //업적 데이타 클래스
    public class AchivementData
    {
        //리더업적
        public bool leaderUpgrade1;
        public bool leaderUpgrade2;
        public bool leaderUpgrade3;
        //드론수집 업적
        public bool isCollectDrone1;
        public bool isCollectDrone2;
        public bool isCollectDrone3;
        //부스터열쇠과 임무완수 업적
        public bool isUseBoostClear1;
        public bool isUseBoostClear2;
        public bool isUseBoostClear3;
        //무기배터리맨업적
        public bool isWpnBatteryman1;
        public bool isWpnBatteryman2;
        public bool isWpnBatteryman3;
        //공격고속화배터리맨업적
        public bool isAtkBatteryman1;
        public bool isAtkBatteryman2;
        public bool isAtkBatteryman3;
        //골드부스터배터리맨업적
        public bool isGoldBatteryman1;
        public bool isGoldBatteryman2;
        public bool isGoldBatteryman3;
        //P V P 연승업적
        public bool isPvp1;
        public bool isPvp2;
        public bool isPvp3;
        //드론수집 횟수
        public int countOfCollectDrone;
        //부스터키, 임무완성 횟수
        public int countOfUseBoostClear;
        //무기배터리 점멸 횟수
        public int countOfWpnBatteryman;
        //공격부스터 배터리 점멸 횟수
        public int countOfAtkBatteryman;
        //골드부스터 배터리 점멸 횟수
        public int countOfGoldBatteryman;
        //PVP 승리 카운트
        public int countOfPvpWin;
    }

    #endregion

    /// <summary>
    /// Runs before Start and needs an active object tagged SoundManager in the scene, since
    /// GetComponent is called directly on the FindWithTag result.
    /// </summary>
    void Awake()
    {
        this.cp_ActionManager = BBActionManager.shared();
        this.cp_soundManager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
    }

    void Start()
    {
    }

    void Update()
    {

    }

    #region "업적 체크함수"

    public void LeaderUpgrade_CheckAndRwdGive(int _gradeLevel)
    {
	}
    public void CollectDrone_CheckAndRwdGive()
    {
	}
    public void UseBoostMissionClear_CheckAndRwdGive()
    {
	}
    public void WpnBatteryman_CheckAndRwdGive()
    {
	}
    public void AtkBatteryman_CheckAndRwdGive()
    {
	}
    public void GoldBatteryman_CheckAndRwdGive(int _earnGoldCount)
    {
	}
    public void Pvp_CheckAndRwdGive()
    {
	}
    #endregion
    #region "기타함수"
    //로컬에 저장된 업적 정보를 가져옴
    public AchivementData GetAchivementData()
    {
        // This runs on the first read ever, or the first read after a clear, and writes a default
        // record so the loads below find every key.
        if (!ES2.Exists(KEY_ACHIVEMENT_DATA))
        {
            Dictionary<string, object> dicOfData = new Dictionary<string, object>();
            // One list object is added under all seven flag keys. That sharing is harmless because
            // only the serialized string is saved, and there each key gets its own three false
            // values.
            List<object> arrOfDefaultValues = new List<object>();
            arrOfDefaultValues.Add(false);
            arrOfDefaultValues.Add(false);
            arrOfDefaultValues.Add(false);
            // Key strings written here must match those read below exactly, because a missing key
            // makes the dic[...] lookups throw KeyNotFoundException.
            dicOfData.Add("leader_upgrade", arrOfDefaultValues);
            dicOfData.Add("collect_drone", arrOfDefaultValues);
            dicOfData.Add("use_boost_missionclear", arrOfDefaultValues);
            dicOfData.Add("wpn_batteryman", arrOfDefaultValues);
            dicOfData.Add("atk_batteryman", arrOfDefaultValues);
            dicOfData.Add("goldman_batteryman", arrOfDefaultValues);
            dicOfData.Add("pvp_batteryman", arrOfDefaultValues);

            dicOfData.Add("count_collect_drone", 0);
            dicOfData.Add("count_useboost_missionclear", 0);
            dicOfData.Add("count_wpn_batteryman", 0);
            dicOfData.Add("count_atk_batteryman", 0);
            dicOfData.Add("count_gold_batteryman", 0);
            dicOfData.Add("count_pvp_win", 0);

            string str = BBJson.Serialize(dicOfData);
            ES2.Save(str, KEY_ACHIVEMENT_DATA);
            BBDebug.Log("업적데이터파일이 존재하지않는다면 만들어준다");
        }

        //암호큰 파일에서 데이터를 읽어온다.
        AchivementData returnData = new AchivementData();
        // Every call loads from storage and nothing is cached, so each result reflects the latest
        // saved state.
        string stringOfJson = ES2.Load<string>(KEY_ACHIVEMENT_DATA);
        // The cast assumes the stored text is a JSON object, and each flag list must hold at least
        // three booleans, as the indexed (bool) casts below require.
        Dictionary<string, object> dic = (Dictionary<string, object>)BBJson.Deserialize(stringOfJson);
        // Each list holds one group's flags in tier order: index 0 is tier 1 and index 2 is tier
        // 3.
        List<object> arrOfLeaderUpgrade = dic["leader_upgrade"] as List<object>;
        List<object> arrOfcollectDrone = dic["collect_drone"] as List<object>;
        List<object> arrOfuseBoostMissionClear = dic["use_boost_missionclear"] as List<object>;
        List<object> arrOfwpnBatteryman = dic["wpn_batteryman"] as List<object>;
        List<object> arrOfatkBatteryman = dic["atk_batteryman"] as List<object>;
        List<object> arrOfGoldBatteryman = dic["goldman_batteryman"] as List<object>;
        List<object> arrOfPvp = dic["pvp_batteryman"] as List<object>;

        // Convert.ToInt32 is used instead of a cast so that whichever boxed numeric type the
        // deserializer returns for these numbers is accepted.
        int countOfCollectDrone = Convert.ToInt32(dic["count_collect_drone"]);
        int countOfUseBoostClear = Convert.ToInt32(dic["count_useboost_missionclear"]);
        int countOfWpnBatteryman = Convert.ToInt32(dic["count_wpn_batteryman"]);
        int countOfAtkBatteryman = Convert.ToInt32(dic["count_atk_batteryman"]);
        int countOfGoldBatteryman = Convert.ToInt32(dic["count_gold_batteryman"]);
        int countOfPvpWin = Convert.ToInt32(dic["count_pvp_win"]);

        //해쉬 형으로 데이터 초기화
        returnData.leaderUpgrade1 = (bool)arrOfLeaderUpgrade[0];
        returnData.leaderUpgrade2 = (bool)arrOfLeaderUpgrade[1];
        returnData.leaderUpgrade3 = (bool)arrOfLeaderUpgrade[2];

        returnData.isCollectDrone1 = (bool)arrOfcollectDrone[0];
        returnData.isCollectDrone2 = (bool)arrOfcollectDrone[1];
        returnData.isCollectDrone3 = (bool)arrOfcollectDrone[2];

        returnData.isAtkBatteryman1 = (bool)arrOfatkBatteryman[0];
        returnData.isAtkBatteryman2 = (bool)arrOfatkBatteryman[1];
        returnData.isAtkBatteryman3 = (bool)arrOfatkBatteryman[2];

        returnData.isGoldBatteryman1 = (bool)arrOfGoldBatteryman[0];
        returnData.isGoldBatteryman2 = (bool)arrOfGoldBatteryman[1];
        returnData.isGoldBatteryman3 = (bool)arrOfGoldBatteryman[2];

        returnData.isPvp1 = (bool)arrOfPvp[0];
        returnData.isPvp2 = (bool)arrOfPvp[1];
        returnData.isPvp3 = (bool)arrOfPvp[2];

        returnData.isUseBoostClear1 = (bool)arrOfuseBoostMissionClear[0];
        returnData.isUseBoostClear2 = (bool)arrOfuseBoostMissionClear[1];
        returnData.isUseBoostClear3 = (bool)arrOfuseBoostMissionClear[2];

        returnData.isWpnBatteryman1 = (bool)arrOfwpnBatteryman[0];
        returnData.isWpnBatteryman2 = (bool)arrOfwpnBatteryman[1];
        returnData.isWpnBatteryman3 = (bool)arrOfwpnBatteryman[2];

        returnData.countOfAtkBatteryman = countOfAtkBatteryman;
        returnData.countOfCollectDrone = countOfCollectDrone;
        returnData.countOfGoldBatteryman = countOfGoldBatteryman;
        returnData.countOfPvpWin = countOfPvpWin;
        returnData.countOfUseBoostClear = countOfUseBoostClear;
        returnData.countOfWpnBatteryman = countOfWpnBatteryman;
        return returnData;
    }
    public int GetCompletedAchiveCount()
    {
        // Reads storage again and counts only the true flags, ignoring the counters, so the result
        // ranges from 0 to 21. A freshly created record gives 0, and one with only leaderUpgrade1
        // and isPvp1 set gives 2.
        AchivementData data = GetAchivementData();
        int i = 0;
        if (data.leaderUpgrade1) i++;
        if (data.leaderUpgrade2) i++;
        if (data.leaderUpgrade3) i++;
        if (data.isAtkBatteryman1) i++;
        if (data.isAtkBatteryman2) i++;
        if (data.isAtkBatteryman3) i++;
        if (data.isCollectDrone1) i++;
        if (data.isCollectDrone2) i++;
        if (data.isCollectDrone3) i++;
        if (data.isGoldBatteryman1) i++;
        if (data.isGoldBatteryman2) i++;
        if (data.isGoldBatteryman3) i++;
        if (data.isPvp1) i++;
        if (data.isPvp2) i++;
        if (data.isPvp3) i++;
        if (data.isUseBoostClear1) i++;
        if (data.isUseBoostClear2) i++;
        if (data.isUseBoostClear3) i++;
        if (data.isWpnBatteryman1) i++;
        if (data.isWpnBatteryman2) i++;
        if (data.isWpnBatteryman3) i++;
		return i;
    }
    #region "연출"
    public void ShowRwdPanel()
    {
        
    }
    public void ShowNextAchivementPanel()
    {
	}
    #endregion
    public void ClearAchivementData()
    {
        BBDebug.Log("업적정보 초기화시킴!");
        // Deleting the key alone resets all flags and counters, because the next GetAchivementData
        // call finds no entry and writes the defaults.
        ES2.Delete(KEY_ACHIVEMENT_DATA);
    }
    /// <summary>
    /// Performs the same deletion without needing a component instance.
    /// </summary>
    public static void ClearAchivementDataStatic()
    {
        BBDebug.Log("업적정보 초기화시킴!");
        ES2.Delete(KEY_ACHIVEMENT_DATA);
    }
    private void UpdateAchivementData(AchivementData _data)
    {
	}
    #region "버튼 핸들러"
    public void PushedGetReward()
    {
	}
    #endregion
    #endregion
}
