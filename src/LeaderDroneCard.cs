/*
 * Shows the leader drone in the store. InitLeaderDroneCard stores the given DroneInfoData, sets
 * the profile sprite through an AtlasBoxManager found by tag, and shows the fixed leader battery
 * price. Pressing the profile plays the click sound, then raises
 * WhenPushedLeaderDroneProfileButton with this card.
 */
using System;

public class LeaderDroneCard : UnityEngine.MonoBehaviour
{
	//드론 속성
	public GlobalConfig.DroneKindOf kindOfDrone;
	public DroneInfoData leaderDroneData;
	
	//드론구매시 소모재료
	public int price = 4;
	
	//드론카드 구성 요소정보
	public UIAtlas AtlasPhtLeaderProfileIcon;
	public UISprite cp_profileSprite;
	public UILabel cp_labelOfPrice;
	
	private SoundManager cp_soundManager;
	
	
	
	//===============================================================================delegate 22.01.01
	public event Action<LeaderDroneCard> WhenPushedLeaderDroneProfileButton;
	#region WhenPushedLeaderDroneProfileButton
	public void PushedProfileButton ()
	{
		cp_soundManager.effectButtonClick ();
		if (WhenPushedLeaderDroneProfileButton != null) {
			WhenPushedLeaderDroneProfileButton (this);
		}
	}
	#endregion
	//===============================================================================

	void Awake ()
	{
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
	public void InitLeaderDroneCard (DroneInfoData _leaderDroneData)
	{
		// Looked up here on each call, not in Awake, so initialization does not depend on Awake
		// having run.
		AtlasBoxManager atlasBoxManager = UnityEngine.GameObject.FindGameObjectWithTag ("AtlasBoxManager").GetComponent<AtlasBoxManager> ();
		
		leaderDroneData = _leaderDroneData;
		kindOfDrone = leaderDroneData.kindOfDrone;
		atlasBoxManager.SetDroneProfileImage (leaderDroneData.kindOfDrone, leaderDroneData.droneLevel, cp_profileSprite);
		// Replaces the field's initial 4; every leader card gets the same price, whatever its kind
		// or level.
		price = GlobalConfig.STORE_LEADER_BATTERY_VALUE;
		cp_labelOfPrice.text = price.ToString ();
	}
	
	#endregion
}
