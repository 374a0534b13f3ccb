/*
 * Holds the game's tunable values as public static fields, so other scripts read them as DF.NAME
 * without an instance. They cover build flags, store product identifiers and battery counts,
 * service keys and social links, starter rewards, combat multipliers and chances, exchange rates,
 * achievement goals and power gauge gains. The fields are neither const nor readonly, so any
 * script can change them at runtime.
 */
using UnityEngine;

public class DF : MonoBehaviour {
	/// <summary>
	/// Build switches; both are off by default.
	/// </summary>
	public static bool	IS_TEST_LAYER_USE 	= false;
	public static bool	IsDebugMode 		= false;
	
	public static string	BundleVersionForiPhone 		= "1.0";
	public static string	BundleVersionForAndroid 	= "1.0";
	
	public static string Appstore_AppID_ForiPhone 		= "YOUR_APPSTORE_APP_ID";
	public static string Market_GamePackageName_ForAndroid 	= "com.nortevik.puzzleflow";
	
	
	public static int TIME_OIL_CHARGEABLE = 750;
	
	//인앱결재아이템을 구매했을시 구매한 배터리 갯수-iPhone, Android동일
	public static int 	IAP_PRODUCT1_GET_BAT_CNT 	= 2;//2
	/// <summary>
	/// Each battery count pairs with the SKU of the same product number, and each SKU ends in its
	/// count, so product 4 grants 33 batteries.
	/// </summary>
	public static int 	IAP_PRODUCT2_GET_BAT_CNT 	= 5;
	public static int 	IAP_PRODUCT3_GET_BAT_CNT 	= 12;
	public static int 	IAP_PRODUCT4_GET_BAT_CNT 	= 33;
	public static int 	IAP_PRODUCT5_GET_BAT_CNT 	= 64;
	public static int 	IAP_PRODUCT6_GET_BAT_CNT 	= 90;
	
	//인앱결재아이템을 구매했을시 구매한 아이템별 ID토큰값-iPhone, Android동일
	public static string 	IAP_PRODUCT1_SKU_ID	= "com.nortevik.puzzleline.battery.2";
	public static string 	IAP_PRODUCT2_SKU_ID	= "com.nortevik.puzzleline.battery.5";
	public static string	IAP_PRODUCT3_SKU_ID	= "com.nortevik.puzzleline.battery.12";
	public static string	IAP_PRODUCT4_SKU_ID	= "com.nortevik.puzzleline.battery.33";
	public static string	IAP_PRODUCT5_SKU_ID	= "com.nortevik.puzzleline.battery.64";
	public static string	IAP_PRODUCT6_SKU_ID	= "com.nortevik.puzzleline.battery.90";
	
	//구글결재를 위한 라이센스키(RSA Key)-안드로이드인앱결제를 하려면, [1]구글계정 [2]Publish Licensing, In-app Billing Key를 따로 ios-rsa key를 가져다 쓸수는 없다 
	public static string 	IAP_ANDROID_RSA_KEY = "YOUR_ANDROID_BILLING_RSA_KEY";
	
	//구글플레이 게임서비스에 등록된-구글게임프로필 ID
	public static string 	GOOGLE_SNEDID_NUMBER 	= "YOUR_GOOGLE_GAME_SERVICES_APP_ID";
	//앱평점남기기를 하기 위한 앱스토어 앱ID
	public static string 	APPID_FOR_APPSTORE_REVIEW 	= "YOUR_APPSTORE_REVIEW_APP_ID";

	public static string 	URL_FACEBOOK	= "https://www.facebook.com/pages/example-page";
	public static string 	URL_TWITTER		= "https://twitter.com/example";
	public static string 	URL_TUMBLR		= "http://www.studio.example";
	public static float 	TIMEOUT_FROM_SERVER_RESPONSE = 15.0f;
	
	//첫가입자에게 지급되는 보상
	public static int FIRSTUSER_GIVE_GOLD 				= 300;		//초보자에게 주는 돈의 양
	public static int FIRSTUSER_GIVE_BATTERY 			= 5;		//초보자에게 주는 배터리의 양

	//랜덤찬스에 따른 크리티컬 공격력 곱하기 비율
	public static float CriticalAtk_Bet_Rate 			= 1.5f;		//기본크리티컬 공격력 곱하기배율%
	//영구장비에 따른 무적스킬 수치들(영구장비 > 무적스킬 > 핵탄두 순서로 피해가 가게 된다)
	public static float ACHOO_ATK_BET_RATE 				= 1.5f;		//achoo 장비를 장착시 공격력 곱하기수치
	public static int 	ACHOO_NOMOVE_PER 				= 35;		//achoo 장비를 장착시 피격이펙으로 멈춰야할 확률%
	public static float BONKHAMMER_ATK_BET_RATE 		= 1.0f;		//Bonkhammer 장비를 장착시 공격력 곱하기수치
	public static int 	BONKHAMMER_NOMOVE_PER 			= 30;		//Bonkhammer 장비를 장착시 피격이펙으로 멈춰야할 확률%
	public static float ATOMIBANG_ATK_BET_RATE 			= 2.5f;		//AtomicBang 장비를 장착시 공격력 곱하기수치
	public static int 	ATOMICBANG_NOMOVE_PER 			= 45;		//AtomicBang 장비를 장착시 피격이펙으로 멈춰야할 확률%
	public static float THENEEDLE_ATK_BET_RATE 			= 2.0f;		//TheNeedle 장비를 장착시 공격력 곱하기수치
	public static int 	THENEEDLE_NOMOVE_PER 			= 38;		//TheNeedle 장비를 장착시 피격이펙으로 멈춰야할 확률%

	//메딕로보의 힐링스킬치
	public static int MEDIC_HEAL_AP_PER_COMBO1 			= 5;		//메딕로보는 1뎀에 5씩 차목한다
	
	//골드맨이 체력을 다채웠을시 주어지는 골드량
	public static int GOLDMAN_GET_GOLD 					= 30;

	//스킨을 업그레이드하기 위해 사용되는 배터리소모량(1부터 시작이므로 1에서 2로 업그레이드가 적용된다)
	public static int SKIN2_PURCHASE_EXPENSE 			= 2;
	public static int SKIN3_PURCHASE_EXPENSE 			= 3;
	
	//환전되는 배터리 1개당 골드의 교환율, 배터리를 환전하여 골드로 바꾸어주는 용도
	public static int EXCHANGE_RATE_TO_GOLD_GROUP1 		= 1400;
	/// <summary>
	/// BatteryExchangePopup picks one of these by the player's mission group 1 to 5. With all five
	/// at 1400, every group gets the same gold per battery.
	/// </summary>
	public static int EXCHANGE_RATE_TO_GOLD_GROUP2 		= 1400;
	public static int EXCHANGE_RATE_TO_GOLD_GROUP3 		= 1400;
	public static int EXCHANGE_RATE_TO_GOLD_GROUP4 		= 1400;
	public static int EXCHANGE_RATE_TO_GOLD_GROUP5 		= 1400;

	//업적팝업창에 쓰이는 업적완료수치들
	public static int ACHIVE_RWD_CNT_LEADER_UPGRADE		= 3;
	public static int ACHIVE_RWD_CNT_COLLECT_DRONES		= 5;
	public static int ACHIVE_RWD_CNT_USE_BOOST			= 2;
	public static int ACHIVE_RWD_CNT_WPN_BATTERYMAN		= 2;
	public static int ACHIVE_RWD_CNT_ATK_BATTERYMAN		= 2;
	public static int ACHIVE_RWD_CNT_GOLD_BATTERYMAN	= 2;
	public static int ACHIVE_RWD_CNT_PVP_WIN			= 5;
	
	//배터리 도움요청을 후원요청 받을시 몇개를 얻는가
	public static int RCV_HELP_CONFIRM_SUCCESS_BATTERY_CNT		= 1;
	
	//파워게이지가 콤보별로 얻는 파워게이지량
	public static int FILL_AMOUNT_POWERGAGE_NO_COMBO = 7;			//컴보없이 파괴시 7%
	public static int FILL_AMOUNT_POWERGAGE_COMBO1 = 13;			//콤보1회에 13%씩
	public static int FILL_AMOUNT_POWERGAGE_COMBO2 = 25;			//콤보2회에 25%씩
	public static int FILL_AMOUNT_POWERGAGE_COMBO3 = 38;			//콤보3회에 38%씩
	public static int FILL_AMOUNT_POWERGAGE_COMBO4 = 63;			//콤보4회에 63%씩
	public static int FILL_AMOUNT_POWERGAGE_COMBO5 = 100;			//콤보5회에 100%씩
	
	//상점에서 새로고침하는데 필요한 골드
	public static int REFRESH_SHOP_GOLD				= 10;
}
