/*
 * Provides a lazily created string table that persists across scenes and maps uppercase keys to
 * display text. shared finds or creates the single instance, and a newly created one fills its
 * table once through Init and SetLocalizedString, which registers each entry with SS. GetText is
 * the static entry point: it uppercases the key and returns the stored text or "Undefined".
 * Lookups ignore letter case only because both SS and the lookup call ToUpper.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextLocalManager : MonoBehaviour {

	// singletone
	static TextLocalManager single;
	
	// string table manage
	bool isSetedString = false;
	/// <summary>
	/// Keys are stored uppercased, so "IAPFail" is held as "IAPFAIL".
	/// </summary>
	Dictionary<string, string>	hashStringTable = new Dictionary<string,string>();
	
	public static TextLocalManager shared() {
		// First reuses a TextLocalManager already present in a loaded scene, if there is one.
		if(single == null){
			single = FindObjectOfType(typeof(TextLocalManager)) as TextLocalManager;
		}
		
		if (single == null) {
			
			// When no instance exists anywhere, a new GameObject is created and marked
			// DontDestroyOnLoad, so the table survives later scene loads such as the
			// title-to-lobby transition.
			GameObject container = new GameObject("TextLocalManager");
			single = container.AddComponent(typeof (TextLocalManager)) as TextLocalManager;
			DontDestroyOnLoad(container);
			
			// Init runs only for the component created here.
			if(single){
				single.Init();
			}
			
		}
		
		return single;
	}
	
	void Init()
	{
		BBDebug.Log("TextLocalManager INIT CALL!");
		if ( isSetedString == false )
			SetLocalizedString();
	}
	
	// set multi-languege string
	void SetLocalizedString ()
	{
		// The flag is raised before any entry is registered, so a fill interrupted by an exception
		// is not retried by Init.
		isSetedString = true;
		
	    // Application.systemLanguage picks the branch: Spanish gets its own block and every other
	    // language falls to the else block. Each block registers its full key set, so a key added
	    // to only one block returns "Undefined" on devices that take the other.
	    if (Application.systemLanguage == SystemLanguage.Spanish) {
			// In achievement text, keys ending in 1 and 2 hold the two goal levels, and keys
			// ending in 3 hold "Completed".
			SS("Achive_LeaderUpgrade1","Leader Upgrade LV3");
			SS("Achive_LeaderUpgrade2","Leader Upgrade LV4");
			SS("Achive_LeaderUpgrade3","Completed");
			SS("Achive_CollectDrone1","Collect Drone X 7");
			SS("Achive_CollectDrone2","Collect Drone X 12");
			SS("Achive_CollectDrone3","Completed");
			SS("Achive_UseBoostClear1","Use Booster & Clear Mission X 7");
			SS("Achive_UseBoostClear2","Use Booster & Clear Mission X 12");
			SS("Achive_UseBoostClear3","Completed");
			SS("Achive_WpnBatteryman1","Use Special Weapon X 15");
			SS("Achive_WpnBatteryman2","Use Special Weapon X 30");
			SS("Achive_WpnBatteryman3","Completed");
			SS("Achive_AtkBatteryman1","Attack man X 20");
			SS("Achive_AtkBatteryman2","Attack man X 50");
			SS("Achive_AtkBatteryman3","Completed");
			SS("Achive_GoldBatteryman1","Collect Gold from Gold Man X 500");
			SS("Achive_GoldBatteryman2","Collect Gold from Gold Man X 1500");
			SS("Achive_GoldBatteryman3","Completed");
			SS("Achive_PVP1","PVP  X 20");
			SS("Achive_PVP2","PVP  X 40");
			SS("Achive_PVP3","Completed");
			
			// Callers must use these key spellings exactly, such as "Achive_LaderUpgrade_Title";
			// only letter case is ignored.
			SS("Achive_LaderUpgrade_Title","Leader Upgrade");
			SS("Achive_CollectDrones_Title","Collect Drones");
			SS("Achive_UseBooster_Title","Use Booster");
			SS("Achive_UseSpecialWeapon_Title","Use Special Weapon");
			SS("Achive_UseAtkBatteryman_Title","Attack man");
			SS("Achive_GetGoldByGoldBatteryman_Title","Collect Gold from Gold Man");
			SS("Achive_PvpWin_Title","PVP");
			
			// Tutorial captions: pages 1 and 2 have one entry each, page 3 has four, and pages 4
			// to 6 have two each.
			SS("TutorialPage1_1","When the Batteryman and Drones meet, Drone attack is activated");
			SS("TutorialPage2_1","Leader drone needs to be connected for powerful attack");
			SS("TutorialPage3_1","Battery man needs to be connected with a tile");
			SS("TutorialPage3_2","Additional Gold collected when connected with Gold man");
			SS("TutorialPage3_3","Health restored when Medic man connected");
			SS("TutorialPage3_4","Damage increased when Attack man connected");
			SS("TutorialPage4_1","Weapon power charged when Battery man connected");
			SS("TutorialPage4_2","When 2 or more battery men connected, weapon power charged instantly");
			SS("TutorialPage5_1","When 2 besided drones are combined, only one needs to be activated");
			SS("TutorialPage5_2","If battery men are activated at the same time, special weapons' energy charged instantly");
			SS("TutorialPage6_1","Rotate tiles to connect to near tiles. You can do this by touching it");
			SS("TutorialPage6_2","The top tiles and the bottom tiles can be moved ( To the left or right)\u0003\u0003");
			
			SS("ConditionDefenseTeam","Mission 10 requires to be cleared");
			
			SS("IAPFail", "Purchase failed");
			SS("IAPSuccess", "Purchase successful");
			// "GetGold" ends with a trailing space, so appending an amount such as 300 yields
			// "Gold X 300".
			SS("GetGold","Gold X ");
			
			SS("ReviewTitle", "Enjoying Plumber Planet?");
			SS("ReviewMessage", "Please leave a positive review on the Store to encourage other users to download it.");
			
			SS("ExitApplication", "Are you sure you want to quit?");
			
			SS("RestoreDataFromServerFail", "Network failed");
			
			SS("GetBatteryx2FbConnect", "Earned 2 batteries");
			
			SS("FbConnectFail", "Network Failure");
			
			SS("ArtifactLack", "Insufficient artifacts");
			
			SS("BuySkinSuccess", "Purchase successful");
			
			SS("SellDroneComplete", "Sold");
			SS("ExchangeSuccess", "Exchanged");
			SS("ExchangeFail", "Network Failure");
			SS("ExchangeBatteryToOil5", "Charged Oil X 5");
			SS("ServerFailFirstLeaderDrnChoice", "Network Failure");
			SS("ServerWorkFail", "Network Fail");
			
			SS("FullAP", "FULL AP");
			SS("FullATK", "FULL ATK");
			SS("FullDEF", "FULL DEF");
			
			SS("ConfirmHelpReqSuccess", "1 battery earned");
			SS("ReceiptError","Receipt Error");
			
			SS("PatrolEnabled", "Patrol purchased");
			SS("DronePurchased","Purchased");
			SS("SuccessedInvitationForBossMission"
				,"Invitation successfully sent");
			
			SS("Restoring","Restoring");
			SS("ReceiveRestoreData","Receiving data");
			SS("SendingFbAccountToDallanoServer","Sending data...");
			SS("ExchangingBatteryToGolds","Exchanging");
			SS("WaitingServerResponse","Receiving data");
			SS("DoingLoginFacebook","Logging in..");
			SS("SendingDatasToServer","Sending data..");
			SS("CheckingReceiptFromServer","Checking Receipt...");
			SS("ReadyInAppProcessing","Receiving datas...");
			SS("InAppPurchasing","Purchasing..");
		} else {
			// 이하 영어로 컨버팅된다
			SS("Achive_LeaderUpgrade1","Leader Upgrade LV3");
			SS("Achive_LeaderUpgrade2","Leader Upgrade LV4");
			SS("Achive_LeaderUpgrade3","Completed");
			SS("Achive_CollectDrone1","Collect Drone X 7");
			SS("Achive_CollectDrone2","Collect Drone X 12");
			SS("Achive_CollectDrone3","Completed");
			SS("Achive_UseBoostClear1","Use Booster & Clear Mission X 7");
			SS("Achive_UseBoostClear2","Use Booster & Clear Mission X 12");
			SS("Achive_UseBoostClear3","Completed");
			SS("Achive_WpnBatteryman1","Use Special Weapon X 15");
			SS("Achive_WpnBatteryman2","Use Special Weapon X 30");
			SS("Achive_WpnBatteryman3","Completed");
			SS("Achive_AtkBatteryman1","Attack man X 20");
			SS("Achive_AtkBatteryman2","Attack man X 50");
			SS("Achive_AtkBatteryman3","Completed");
			SS("Achive_GoldBatteryman1","Collect Gold from Gold Man X 500");
			SS("Achive_GoldBatteryman2","Collect Gold from Gold Man X 1500");
			SS("Achive_GoldBatteryman3","Completed");
			SS("Achive_PVP1","PVP  X 20");
			SS("Achive_PVP2","PVP  X 40");
			SS("Achive_PVP3","Completed");
			
			SS("Achive_LaderUpgrade_Title","Leader Upgrade");
			SS("Achive_CollectDrones_Title","Collect Drones");
			SS("Achive_UseBooster_Title","Use Booster");
			SS("Achive_UseSpecialWeapon_Title","Use Special Weapon");
			SS("Achive_UseAtkBatteryman_Title","Attack man");
			SS("Achive_GetGoldByGoldBatteryman_Title","Collect Gold from Gold Man");
			SS("Achive_PvpWin_Title","PVP");
			
			SS("TutorialPage1_1","When the Batteryman and Drones meet, Drone attack is activated");
			SS("TutorialPage2_1","Leader drone needs to be connected for powerful attack");
			SS("TutorialPage3_1","Battery man needs to be connected with a tile");
			SS("TutorialPage3_2","Additional Gold collected when connected with Gold man");
			SS("TutorialPage3_3","Health restored when Medic man connected");
			SS("TutorialPage3_4","Damage increased when Attack man connected");
			SS("TutorialPage4_1","Weapon power charged when Battery man connected");
			SS("TutorialPage4_2","When 2 or more battery men connected, weapon power charged instantly");
			SS("TutorialPage5_1","When 2 besided drones are combined, only one needs to be activated");
			SS("TutorialPage5_2","If battery men are activated at the same time, special weapons' energy charged instantly");
			SS("TutorialPage6_1","Rotate tiles to connect to near tiles. You can do this by touching it");
			SS("TutorialPage6_2","The top tiles and the bottom tiles can be moved ( To the left or right)\u0003\u0003");
			
			SS("ConditionDefenseTeam","Mission 10 requires to be cleared");
			SS("IAPFail", "Purchase failed");
			SS("IAPSuccess", "Purchase successful");
			SS("GetGold","Gold X ");
			
			SS("ReviewTitle", "Enjoying Plumber Planet?");
			SS("ReviewMessage", "Please leave a positive review on the Store to encourage other users to download it.");
			
			SS("ExitApplication", "Are you sure you want to quit?");
			
			SS("RestoreDataFromServerFail", "Network failed");
			
			SS("GetBatteryx2FbConnect", "Earned 2 batteries");
			
			SS("FbConnectFail", "Network Failure");
			
			SS("ArtifactLack", "Insufficient artifacts");
			
			SS("BuySkinSuccess", "Purchase successful");
			
			SS("SellDroneComplete", "Sold");
			SS("ExchangeSuccess", "Exchanged");
			SS("ExchangeFail", "Network Failure");
			SS("ExchangeBatteryToOil5", "Charged Oil X 5");
			SS("ServerFailFirstLeaderDrnChoice", "Network Failure");
			SS("ServerWorkFail", "Network Fail");
			SS("FullAP", "FULL AP");
			SS("FullATK", "FULL ATK");
			SS("FullDEF", "FULL DEF");
			
			SS("ConfirmHelpReqSuccess", "1 battery earned");
			SS("ReceiptError","Receipt Error");
			
			SS("PatrolEnabled", "Patrol purchased");
			SS("DronePurchased","Purchased");
			SS("SuccessedInvitationForBossMission"
				,"Invitation successfully sent");
			
			SS("Restoring","Restoring");
			SS("ReceiveRestoreData","Receiving data");
			SS("SendingFbAccountToDallanoServer","Sending data...");
			SS("ExchangingBatteryToGolds","Exchanging");
			SS("WaitingServerResponse","Receiving data");
			SS("DoingLoginFacebook","Logging in..");
			SS("SendingDatasToServer","Sending data..");
			SS("CheckingReceiptFromServer","Checking Receipt...");
			SS("ReadyInAppProcessing","Receiving datas...");
			SS("InAppPurchasing","Purchasing..");
		}
	}
	
	/// <summary>
	/// Add throws ArgumentException when the uppercased key already exists. Two keys that differ
	/// only in case, like "abc" and "ABC", cannot both be registered, and the same key cannot
	/// appear twice within a block.
	/// </summary>
	void SS ( string key, string message )
	{
		hashStringTable.Add(key.ToUpper(), message);
	}

	// 해당 문구가 저장되어찾으면 문구를 찾고 아니면 "Undefined"를 리턴한다
	public static string GetText (string key)
	{
		// Every call goes through shared, so the first GetText creates and fills the manager if no
		// instance exists yet.
		string returnStr = TextLocalManager.shared()._GetLocalizedTextString(key);

		return returnStr;
	}
	
	string _GetLocalizedTextString(string key)
	{
		string returnString = string.Empty;
		
		// 키값은 대문자로 이루어 져 있으니까 입력받은 문자열도 대문자로 변경시켜야한다
		key = key.ToUpper();
		
		// The caller's key was uppercased to match the stored keys, so GetText("iapfail") looks up
		// "IAPFAIL" and returns "Purchase failed". A null key throws at ToUpper before this
		// lookup.
		if ( hashStringTable.ContainsKey(key) == true )
		{
			returnString = hashStringTable[key];
		}
		else
		{
			BBDebug.Log("해당키를가진 문자열이 존재하지않는다");

			// A missing key returns the literal "Undefined", never null or empty, and only a log
			// line marks the miss.
			return "Undefined";
		}
		
		return returnString;
	}
}
