/*
 * Shows one purchasable drone in a store list. InitDroneCard fills the card from a DroneInfoData:
 * it gets the profile image through AtlasBoxManager and picks a battery or gold price.
 * SetEmptyCard blanks the card and switches off its buttons. Awake must run before InitDroneCard,
 * because Awake looks up the AtlasBoxManager and SoundManager by tag. A press on the profile plays
 * the click sound, then passes the card itself to whoever subscribed to
 * WhenPushedDroneProfileButton.
 */
using System;

public class DroneCard : UnityEngine.MonoBehaviour
{
	//드론 속성
	public GlobalConfig.DroneKindOf kindOfDrone;
	public DroneInfoData droneData;
	
	//드론구매시 소모재료
	public int price;
	public GlobalConfig.DronePurchaseType MS_purchaseType;
	
	//드론카드 구성 요소정보
	public UIAtlas AtlasPhtDroneProfileIcon;
	public UISprite cp_profileSprite;
	public UILabel cp_labelOfPrice;
	
	//데이터를 얻어오기 위한 변수들 
	public AtlasBoxManager cp_atlasBoxManager;
	//기타
	public bool isEmptyCard;
	
	private SoundManager cp_soundManager;
	
	
	//===============================================================================delegate 22.01.01
	public event Action<DroneCard> WhenPushedDroneProfileButton;
	#region WhenPushedDroneProfileButton
	public void PushedProfileButton ()
	{
		cp_soundManager.effectButtonClick ();
		// The null check lets a card be pressed while no listener is attached; the click sound
		// still plays in that case.
		if (WhenPushedDroneProfileButton != null) {
			WhenPushedDroneProfileButton (this);
		}
	}
	#endregion
	//===============================================================================
	
	void Awake ()
	{
		cp_atlasBoxManager = UnityEngine.GameObject.FindGameObjectWithTag ("AtlasBoxManager").GetComponent<AtlasBoxManager> ();
		cp_soundManager = UnityEngine.GameObject.FindWithTag ("SoundManager").GetComponent<SoundManager> ();
	}

	// Use this for initialization
	void Start ()
	{
				
	}
	
	// Update is called once per frame
	void Update ()
	{
				
	}

	#region 카드정보설정
	public void InitDroneCard (DroneInfoData _droneData)
	{
		isEmptyCard = false;
		
		
		//버튼을 다시 활성화한다 
		foreach (UIButtonMessage message in gameObject.GetComponentsInChildren<UIButtonMessage>()) {
			// Undoes SetEmptyCard, which disables these same UIButtonMessage components.
			message.enabled = true;
		}
		
		cp_profileSprite.gameObject.SetActive (true);
		
		droneData = _droneData;

		kindOfDrone = _droneData.kindOfDrone;	//드론속성부여
		
		cp_atlasBoxManager.SetDroneProfileImage (kindOfDrone, droneData.droneLevel, cp_profileSprite);	//드론 스프라이트 설정
		
		//가격설정 및 속성설정
		if ((int)_droneData.kindOfDrone >= (int)GlobalConfig.DroneKindOf.Graviton1_MaskedInmates &&
				(int)_droneData.kindOfDrone <= (int)GlobalConfig.DroneKindOf.Graviton10_Leader_Basher	) {
			// Kinds from Graviton1_MaskedInmates to Graviton10_Leader_Basher, both ends included,
			// cost batteries and show the BatteryIcon child; every other kind costs gold and hides
			// it.
			price = GlobalConfig.STORE_BATTERY_VALUE;
			MS_purchaseType = GlobalConfig.DronePurchaseType.battery;
			gameObject.transform.FindChild("BatteryIcon").gameObject.SetActive(true);
		}else{
			price = GlobalConfig.STORE_GOLD_VALUE;
			MS_purchaseType = GlobalConfig.DronePurchaseType.gold;
			gameObject.transform.FindChild("BatteryIcon").gameObject.SetActive(false);
		}
		
		cp_labelOfPrice.text = price.ToString ();
	}

	public void SetEmptyCard ()
	{
		
		// droneData, kindOfDrone and price keep their last values here; only isEmptyCard, the
		// sprite, the label and the buttons change.
		isEmptyCard = true;
		
		cp_profileSprite.gameObject.SetActive (false);
		cp_labelOfPrice.text = string.Empty;
		//버튼을 중지한다 
		foreach (UIButtonMessage message in gameObject.GetComponentsInChildren<UIButtonMessage>()) {
			message.enabled = false;
		}
	}
	#endregion
}
