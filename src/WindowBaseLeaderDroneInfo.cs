/*
 * Fills the leader drone detail popup with several parts: the full-shot image for the selected
 * skin, stats, experience and gold bars, a four-step grade mark, the leader race mark, the weapon
 * icon and upgrade button visibility. InitBaseLeaderDroneWindow stores the data that Show's caller
 * and the upgrade handler rely on, so it must run first. An upgrade spends gold, saves through
 * FileDataManager.UpgradeLeaderDrone and rebuilds BaseLayer's leader cards. It plays an effect
 * and, after one second, refills the window from the returned data. Closing raises no event,
 * unlike the plain drone window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

using P31RestKit;	// 서버로 보들르때 해야할 짓

public class WindowBaseLeaderDroneInfo : MonoBehaviour {

	public GameObject prefab_ToastMessage;
	public GameObject goldIconOBJ;
    
	public GameObject panelBaseLeaderDroneWindowOBJ;
	public GameObject buttonOfUpgradeOBJ;

	public UISprite cp_leaderDroneFullshotSprite;
	public UISprite cp_gradeMarkSprite;
	public UILabel  cp_labelOfName;
	public UILabel  cp_labelOfAP;
	public UILabel  cp_labelOfAttackPower;
	public UILabel  cp_labelOfDefence;
	public UILabel  cp_labelOfEXPper;
	public UILabel  cp_labelOfGOLD;
	public UISlider cp_sliderExpBar;
	public UISlider cp_sliderGoldBar;
	public UISprite cp_raceTypeMarkIcon;
	public UISprite cp_weaponIcon;
	public tk2dSpriteAnimator	cp_upgradeEffect;

	public GlobalConfig.DroneKindOf kindOfDrone = GlobalConfig.DroneKindOf.Photon1_Lumicact;
	/// <summary>
	/// Set on every init; its selectedSkinKindOf decides which full-shot image loads, so a skin
	/// change appears here only after the next init.
	/// </summary>
	public DroneInfoData leaderDroneData;

	private BaseLayer cp_baseLayer;
	private BBActionManager cp_ActionManager;
	private AtlasBoxManager cp_atlasBoxManager;

	/// <summary>
	/// Tag lookups that every later method depends on; the tagged objects must exist when the
	/// window first becomes active.
	/// </summary>
	void Awake()
	{
		cp_ActionManager		= BBActionManager.shared();
		cp_atlasBoxManager		= GameObject.FindGameObjectWithTag("AtlasBoxManager").GetComponent<AtlasBoxManager>();
		cp_baseLayer			= GameObject.FindGameObjectWithTag("BaseLayer").GetComponent<BaseLayer>();
	}
	
	void Start () {
    }
	
	void Update () {
	}

	
	public void InitBaseLeaderDroneWindow(DroneInfoData _leaderDroneData)
	{
		leaderDroneData			= _leaderDroneData;

		kindOfDrone				= _leaderDroneData.kindOfDrone;

		int	haveGoldCount		= FileDataManager.GetGoldCount();
		PlayerInfoData	playerInfo			= FileDataManager.GetPlayerUserInfoData();

		// Experience is capped at 100 but gold is not. exp_now 90 with lvup_exp 60 gives 150,
		// clamped to 100, so the label reads "100%". 150 gold against a cost of 300 gives 50 and a
		// half gold bar.
		float expCountPer		= ((float)(_leaderDroneData.exp_now) / (float)(_leaderDroneData.lvup_exp)) * 100.0f;
		if (expCountPer > 100.0f)
			expCountPer = 100.0f;
		float goldCountPer			= ((float)haveGoldCount / (float)(_leaderDroneData.lvup_gold)) * 100.0f;

		cp_atlasBoxManager.SetLeaderDroneFullshotImage(leaderDroneData.kindOfDrone, leaderDroneData.droneLevel, leaderDroneData.selectedSkinKindOf, cp_leaderDroneFullshotSprite);

		
		cp_leaderDroneFullshotSprite.MakePixelPerfect();

		// After MakePixelPerfect the scale holds the image's pixel size. Anything 205 or taller is
		// shrunk to height 205 with its aspect kept, so 300 by 410 becomes 150 by 205. The z scale
		// becomes 0 in that case.
		if( cp_leaderDroneFullshotSprite.transform.localScale.y >= 205.0f )
		{
			cp_leaderDroneFullshotSprite.transform.localScale 		= new Vector3( 205 * (cp_leaderDroneFullshotSprite.transform.localScale.x / cp_leaderDroneFullshotSprite.transform.localScale.y) , 205 , 0);
		}

		cp_labelOfAP.text									= _leaderDroneData.life.ToString();
		cp_labelOfAttackPower.text							= _leaderDroneData.dmg.ToString();
		cp_labelOfDefence.text								= _leaderDroneData.def.ToString();
		cp_labelOfEXPper.text								= Mathf.Floor(expCountPer).ToString() + "%";
		cp_labelOfGOLD.text									= _leaderDroneData.lvup_gold.ToString();
		cp_labelOfName.text									= _leaderDroneData.displayName;

		// Leaders use the four-step grade sprites whatever their rank; a level outside 1 to 4
		// keeps the previous sprite.
		if( leaderDroneData.droneLevel == 1  )
			cp_gradeMarkSprite.spriteName 		= "grade_1_4";
		else if( leaderDroneData.droneLevel == 2  )
			cp_gradeMarkSprite.spriteName  		= "grade_2_4";
		else if( leaderDroneData.droneLevel == 3  )
			cp_gradeMarkSprite.spriteName  		= "grade_3_4";
		else if( leaderDroneData.droneLevel == 4  )
			cp_gradeMarkSprite.spriteName  		= "grade_4_4";


		cp_sliderExpBar.sliderValue							= expCountPer / 100.0f;
		cp_sliderGoldBar.sliderValue						= goldCountPer / 100.0f;

		// A zero level-up cost hides both the gold icon and the amount label.
		if (_leaderDroneData.lvup_gold == 0) {
			goldIconOBJ.SetActive(false);
			cp_labelOfGOLD.gameObject.SetActive(false);
		} else {
			goldIconOBJ.SetActive(true);
			cp_labelOfGOLD.gameObject.SetActive(true);
		}

		// The same three conditions as the plain drone window: full experience, saved gold
		// covering the cost, and not the last grade.
		if( (expCountPer >= 100.0f) 
		   && haveGoldCount >= leaderDroneData.lvup_gold 
		   && FileDataManager.IsLastGradeLevel(leaderDroneData) == false ) {// 다음 등급의 Lock 표시를 풀어줌
					buttonOfUpgradeOBJ.SetActive(true);
		} else {
			buttonOfUpgradeOBJ.SetActive(false);
		}

		// 인종 마크를 바꿔준다!!
		if( leaderDroneData.kindOfRace == GlobalConfig.DroneRaceKindOf.Photon )
		{
			cp_raceTypeMarkIcon.spriteName	= "photon_leader_mark_icon";
		}
		else if( leaderDroneData.kindOfRace == GlobalConfig.DroneRaceKindOf.Graviton )
		{
			cp_raceTypeMarkIcon.spriteName	= "graviton_leader_mark_icon";
		}
		else if( leaderDroneData.kindOfRace == GlobalConfig.DroneRaceKindOf.Gluon )
		{
			cp_raceTypeMarkIcon.spriteName	= "gluon_leader_mark_icon";
		}
		else if( leaderDroneData.kindOfRace == GlobalConfig.DroneRaceKindOf.Boson )
		{
			cp_raceTypeMarkIcon.spriteName	= "boson_leader_mark_icon";
		}
		else if( leaderDroneData.kindOfRace == GlobalConfig.DroneRaceKindOf.DarkSpace )
		{
			cp_raceTypeMarkIcon.spriteName	= "dark_space_leader_mark_icon";
		}

		// 무기 아이콘을 바꿔준다!!
		if( leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.BeamGun )
		{
			cp_weaponIcon.spriteName	= "beam_gun";
		}
		else if( leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.RedEnergy )
		{
			cp_weaponIcon.spriteName	= "red_energy";
		}
		else if( leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.BlackEnergy )
		{
			cp_weaponIcon.spriteName	= "black_energy";
		}
		else if( leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.FollowMissile )
		{
			cp_weaponIcon.spriteName	= "glued_missile";
		}
		else if( leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.Hammer )
		{
			cp_weaponIcon.spriteName	= "hammer";
		}
		else if( leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.IonCanon )
		{
			cp_weaponIcon.spriteName	= "ion_cannon";
		}
		else if( leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.LightningStrike )
		{
			cp_weaponIcon.spriteName	= "lightning_strike";
		}
		else if( leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.Missile )
		{
			cp_weaponIcon.spriteName	= "missile";
		}
		else if( leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.RailGun )
		{
			cp_weaponIcon.spriteName	= "railgun";
		}
		else if( leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.Sword )
		{
			cp_weaponIcon.spriteName	= "sword";
		}
	}
	
	/// <summary>
	/// Buttons are disabled, gold is spent and the upgrade is saved, then the leader cards are
	/// rebuilt and the effect plays. After one second the buttons are re-enabled and the window is
	/// refilled from the returned data, so it shows the new grade.
	/// </summary>
	IEnumerator StartUpgradeProgress()
	{
		foreach (UIButtonMessage btnMsg in gameObject.GetComponentsInChildren<UIButtonMessage>()) {
			btnMsg.enabled	= false;
		}

		cp_baseLayer.cp_lobbySceneManager.cp_topInterfaceLayer.SpendGolds(leaderDroneData.lvup_gold);
		DroneInfoData resultDroneData		= FileDataManager.UpgradeLeaderDrone(leaderDroneData);
		
		BBDebug.Log ("다음 등급으로 이동함 Grade : " + resultDroneData.droneLevel
		           + "  Name:" + resultDroneData.displayName);
		cp_baseLayer.SettingBaseLeaderDroneCards();

		cp_upgradeEffect.gameObject.SetActive(true);
		cp_upgradeEffect.AnimationCompleted	= delegate (tk2dSpriteAnimator _anim, tk2dSpriteAnimationClip _clip) {
			cp_upgradeEffect.gameObject.SetActive(false);
			return;
		};
		cp_upgradeEffect.Play();

		yield return new WaitForSeconds(1.0f);

		foreach (UIButtonMessage btnMsg in gameObject.GetComponentsInChildren<UIButtonMessage>()) {
			btnMsg.enabled	= true;
		}

		InitBaseLeaderDroneWindow(resultDroneData);
		
	}
	
	/// <summary>
	/// Plays the popup sound and tweens the panel from half to full size over 0.4 seconds with a
	/// bounce. It sets no data; init must come first.
	/// </summary>
	public void Show()
	{
		gameObject.SetActive(true);

		cp_baseLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen();

		panelBaseLeaderDroneWindowOBJ.transform.localScale	= new Vector3(0.5f,0.5f,1.0f);
		BBActionForTime bbScaleTo							= cp_ActionManager.BBAction_ScaleTo(panelBaseLeaderDroneWindowOBJ, 0.4f, 0, new Vector3(1f,1f,1f), EaseType.EaseOutBounce);
		bbScaleTo.RunAction();
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	public void PushedCloseButton()
	{
		cp_baseLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		Hide ();
	}
	
	/// <summary>
	/// Gold is read from the top interface layer and only gold and last grade are tested. Here
	/// isChangeInfo and the analytics event come before StartCoroutine. A failed test opens the
	/// lack-of-gold popup.
	/// </summary>
	public void PushedUpgradeButton()
	{
		cp_baseLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();

		int	haveGoldCount		= cp_baseLayer.cp_lobbySceneManager.cp_topInterfaceLayer.GetGoldCount();
		
		if (haveGoldCount >= leaderDroneData.lvup_gold
		    && FileDataManager.IsLastGradeLevel(leaderDroneData) == false )
		{
            cp_baseLayer.isChangeInfo	= true;

			GoogleAnalyticsManager googleAnalyticsManager = GameObject.FindWithTag("googleanalytics").GetComponent<GoogleAnalyticsManager>();
			googleAnalyticsManager.RunGoogleAnalytics(" Upgrade Leader Drone ");

			StartCoroutine(StartUpgradeProgress());

		}else{
			cp_baseLayer.cp_lobbySceneManager.cp_popupLayer.ShowLackOfGoldPopupWindow();	// 에라 모르겠다 등급 업이고 나발이고 골드 부터 보여주자!!n
		}

	}


}
