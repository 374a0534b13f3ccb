/*
 * Fills a drone detail popup from a DroneInfoData: stats, experience and gold progress bars,
 * grade, race and special weapon icons, and whether the upgrade button shows. InitBaseDroneWindow
 * stores the data that Show's caller and the upgrade handler rely on, so it must run first.
 * Pressing upgrade rechecks gold and grade. A coroutine then spends the gold, saves the upgraded
 * drone through FileDataManager and refreshes BaseLayer's card pages. It plays an effect and,
 * after one second, refills the window from the returned data. Closing raises
 * WhenPushedCloseButton before the window hides.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class WindowBaseDroneInfo : MonoBehaviour {
	public GameObject prefab_ToastMessage;
	public GameObject panelBaseDroneWindowOBJ;
	public GameObject buttonOfUpgradeOBJ;
	public GameObject goldIconOBJ;

	public UISprite cp_droneFullshotSprite;
	public UISprite cp_gradeMarkSprite;
	public UISprite cp_droneTypeMarkSprite;
	public UILabel  cp_labelOfAP;
	public UILabel  cp_labelOfAttackPower;
	public UILabel  cp_labelOfDefence;
	public UILabel  cp_labelOfEXPper;
	public UILabel  cp_labelOfGOLD;
	public UILabel  cp_labelOfName;
	public UISlider cp_sliderExpBar;
	public UISlider cp_sliderGoldBar;
	public UISprite cp_raceTypeMarkIcon;
	public UISprite dmgTypeIcon_SpecialWpn;
	public tk2dSpriteAnimator cp_upgradeEffect;

	/// <summary>
	/// Overwritten from the data on every init, so the initializer only holds until
	/// InitBaseDroneWindow first runs.
	/// </summary>
	public GlobalConfig.DroneKindOf kindOfDrone = GlobalConfig.DroneKindOf.Photon1_Lumicact;
	/// <summary>
	/// Set by InitBaseDroneWindow and read by the upgrade handler and coroutine, which assume it is
	/// already set.
	/// </summary>
	public DroneInfoData droneData;

	private AtlasBoxManager cp_atlasBoxManager;
	private BBActionManager cp_ActionManager;
	private BaseLayer cp_baseLayer;

	/// <summary>
	/// Looks up shared managers by tag. The init, show and button methods all go through these
	/// references, so the tagged objects must exist when this window first becomes active.
	/// </summary>
	void Awake()
	{
		cp_ActionManager		= BBActionManager.shared();
		cp_atlasBoxManager		= GameObject.FindGameObjectWithTag("AtlasBoxManager").GetComponent<AtlasBoxManager>();
		cp_baseLayer			= GameObject.FindGameObjectWithTag("BaseLayer").GetComponent<BaseLayer>();
	}

	void Start () {
    }

    /// <summary>
    /// Raised by PushedCloseButton before Hide, so subscribers run while the window is still
    /// active.
    /// </summary>
    public event Action WhenPushedCloseButton;

	void Update () {
	}

	public void InitBaseDroneWindow(DroneInfoData _droneData)
	{
		droneData			= _droneData;

		kindOfDrone			= _droneData.kindOfDrone;

		int	haveGoldCount	= FileDataManager.GetGoldCount();
		// Experience as a percentage, capped at 100. exp_now 150 with lvup_exp 100 gives 150,
		// clamped to 100, so the label reads "100%" and the bar is full. exp_now 37 with lvup_exp
		// 80 gives 46.25, shown as "46%" after flooring.
		float expCountPer	= ((float)(_droneData.exp_now) / (float)(_droneData.lvup_exp)) * 100.0f;
		if (expCountPer > 100.0f)
			expCountPer = 100.0f;
		// Gold progress is not capped: 300 gold against lvup_gold 600 gives 50 and a half bar,
		// while 1200 gold gives 200 and a slider value of 2.
		float	goldCountPer	= ((float)haveGoldCount / (float)(_droneData.lvup_gold)) * 100.0f;

		cp_atlasBoxManager.SetDroneFullshotImage(droneData.kindOfDrone, droneData.droneLevel, cp_droneFullshotSprite);
		// These three kinds sit at y 0; every other kind is placed 45 units lower.
		if (_droneData.kindOfDrone == GlobalConfig.DroneKindOf.Photon6_CCSpy || _droneData.kindOfDrone == GlobalConfig.DroneKindOf.Gluon1_ToothPick || _droneData.kindOfDrone == GlobalConfig.DroneKindOf.Gluon4_Stingray) {
			cp_droneFullshotSprite.transform.localPosition = new Vector3(0,0,-1);
		} else {
			cp_droneFullshotSprite.transform.localPosition = new Vector3(0,-45,-1);
		}
		// MakePixelPerfect sizes the sprite to the image chosen by SetDroneFullshotImage, so it
		// must follow that call.
		cp_droneFullshotSprite.MakePixelPerfect();
		cp_droneFullshotSprite.transform.localScale		= cp_droneFullshotSprite.transform.localScale * 1.0f;

		cp_labelOfAP.text			= _droneData.life.ToString();
		cp_labelOfAttackPower.text	= _droneData.dmg.ToString();
		cp_labelOfDefence.text		= _droneData.def.ToString();
		cp_labelOfEXPper.text		= Mathf.Floor(expCountPer).ToString() + "%";
		cp_labelOfGOLD.text			= _droneData.lvup_gold.ToString();
		cp_labelOfName.text			= _droneData.displayName;

		// SubLeader drones use the four-step grade sprites and every other rank the three-step
		// ones. A level outside the listed values leaves the sprite name from the previous init in
		// place.
		if( droneData.rank == GlobalConfig.DroneRankKindOf.SubLeader )
		{
			if( droneData.droneLevel == 1  )
				cp_gradeMarkSprite.spriteName 		= "grade_1_4";
			else if( droneData.droneLevel == 2  )
				cp_gradeMarkSprite.spriteName  		= "grade_2_4";
			else if( droneData.droneLevel == 3  )
				cp_gradeMarkSprite.spriteName  		= "grade_3_4";
			else if( droneData.droneLevel == 4  )
				cp_gradeMarkSprite.spriteName  		= "grade_4_4";
		}
		else
		{
			if( droneData.droneLevel == 1  )
				cp_gradeMarkSprite.spriteName 		= "grade_1_3";
			else if( droneData.droneLevel == 2  )
				cp_gradeMarkSprite.spriteName  		= "grade_2_3";
			else if( droneData.droneLevel == 3  )
				cp_gradeMarkSprite.spriteName  		= "grade_3_3";
		}

		cp_droneTypeMarkSprite.spriteName	= "attack_icon";

		cp_sliderExpBar.sliderValue			= expCountPer / 100.0f;
		cp_sliderGoldBar.sliderValue		= goldCountPer / 100.0f;

		// A zero level-up cost hides both the gold icon and the amount label.
		if (_droneData.lvup_gold == 0) {
			goldIconOBJ.SetActive(false);
			cp_labelOfGOLD.gameObject.SetActive(false);
		} else {
			goldIconOBJ.SetActive(true);
			cp_labelOfGOLD.gameObject.SetActive(true);
		}

		// The button appears only when experience is at 100%, saved gold covers lvup_gold and the
		// drone is not at its last grade. For example, full experience with 500 gold against a
		// cost of 600 keeps it hidden.
		if( (expCountPer >= 100.0f) 
		   && haveGoldCount >= droneData.lvup_gold 
		   && FileDataManager.IsLastGradeLevel(droneData) == false ) 
		{	// 다음 등급의 Lock 표시를 풀어줌

			buttonOfUpgradeOBJ.SetActive(true);
		} else {
			buttonOfUpgradeOBJ.SetActive(false);
		}

		// 인종 마크를 바꿔준다!!
		if( droneData.kindOfRace == GlobalConfig.DroneRaceKindOf.Photon ) {
			cp_raceTypeMarkIcon.spriteName	= "photon_mark_icon";
		} else if( droneData.kindOfRace == GlobalConfig.DroneRaceKindOf.Graviton ) {
			cp_raceTypeMarkIcon.spriteName	= "graviton_mark_icon";
		} else if( droneData.kindOfRace == GlobalConfig.DroneRaceKindOf.Gluon ) {
			cp_raceTypeMarkIcon.spriteName	= "gluon_mark_icon";
		} else if( droneData.kindOfRace == GlobalConfig.DroneRaceKindOf.Boson ) {
			cp_raceTypeMarkIcon.spriteName	= "boson_mark_icon";
		} else if( droneData.kindOfRace == GlobalConfig.DroneRaceKindOf.DarkSpace ) {
			cp_raceTypeMarkIcon.spriteName	= "dark_space_mark_icon";
		}

		// 스페셜웨폰 아이콘을 바꿔준다!!
		if( droneData.dmg_type == GlobalConfig.SpecialWeaponType.ACHO )		{
			dmgTypeIcon_SpecialWpn.spriteName	= "sp2_icon";
		}
		else if( droneData.dmg_type == GlobalConfig.SpecialWeaponType.BONK )		{
			dmgTypeIcon_SpecialWpn.spriteName	= "sp1_icon";
		}
		else if( droneData.dmg_type == GlobalConfig.SpecialWeaponType.NEEDL )		{
			dmgTypeIcon_SpecialWpn.spriteName	= "sp3_icon";
		}
		else if( droneData.dmg_type == GlobalConfig.SpecialWeaponType.ATOM )		{
			dmgTypeIcon_SpecialWpn.spriteName	= "sp4_icon";
		}
		else if( droneData.dmg_type == GlobalConfig.SpecialWeaponType.TIMEUP )		{
			dmgTypeIcon_SpecialWpn.spriteName	= "time_plus_icon";
		}
		else if( droneData.dmg_type == GlobalConfig.SpecialWeaponType.SPLTRNUP )		{
			dmgTypeIcon_SpecialWpn.spriteName	= "turn_plus_icon";
		}
		else if( droneData.dmg_type == GlobalConfig.SpecialWeaponType.ATKUP )		{
			dmgTypeIcon_SpecialWpn.spriteName	= "atk_plus_icon";
		}
		else if( droneData.dmg_type == GlobalConfig.SpecialWeaponType.RCV )		{
			dmgTypeIcon_SpecialWpn.spriteName	= "recovery_icon";
		}
		else if( droneData.dmg_type == GlobalConfig.SpecialWeaponType.GLDUP )		{
			dmgTypeIcon_SpecialWpn.spriteName	= "gold_plus_icon";
		}
		else if( droneData.dmg_type == GlobalConfig.SpecialWeaponType.NOCTL )		{
			dmgTypeIcon_SpecialWpn.spriteName	= "inop_icon";
		}
		else if( droneData.dmg_type == GlobalConfig.SpecialWeaponType.ADDDMG )		{
			dmgTypeIcon_SpecialWpn.spriteName	= "second_strike_icon";
		}
		else if( droneData.dmg_type == GlobalConfig.SpecialWeaponType.ENMDEFZERO )		{
			dmgTypeIcon_SpecialWpn.spriteName	= "def_crash_icon";
		}
		else if( droneData.dmg_type == GlobalConfig.SpecialWeaponType.ENMDEFDN )		{
			dmgTypeIcon_SpecialWpn.spriteName	= "def_minus_icon";
		}
		else if( droneData.dmg_type == GlobalConfig.SpecialWeaponType.ENMATKDN )		{
			dmgTypeIcon_SpecialWpn.spriteName	= "enemy_atk_minus_icon";
		}
		
	}

	/// <summary>
	/// Plays the popup sound and sets the panel to half size, then tweens it to full size over 0.4
	/// seconds with a bouncing ease. It fills in no data, so InitBaseDroneWindow must come first.
	/// </summary>
	public void Show()
	{
		gameObject.SetActive(true);

		cp_baseLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen();

		panelBaseDroneWindowOBJ.transform.localScale	= new Vector3(0.5f,0.5f,1.0f);
		BBActionForTime bbScaleTo						= cp_ActionManager.BBAction_ScaleTo(panelBaseDroneWindowOBJ, 0.4f, 0, new Vector3(1f,1f,1f), EaseType.EaseOutBounce);
		bbScaleTo.RunAction();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Every button message under the window is disabled first, so no second upgrade or close can
	/// start during the one-second wait. Gold is spent through the top interface layer before
	/// FileDataManager.UpgradeDrone saves the new grade. The card pages are then rebuilt so the
	/// list matches.
	/// </summary>
	IEnumerator StartUpgradeProgress()
	{
		foreach (UIButtonMessage btnMsg in gameObject.GetComponentsInChildren<UIButtonMessage>()) {
			btnMsg.enabled	= false;
		}

		cp_baseLayer.cp_lobbySceneManager.cp_topInterfaceLayer.SpendGolds(droneData.lvup_gold);
		DroneInfoData resultDroneData		= FileDataManager.UpgradeDrone(droneData);
		
		BBDebug.Log ("다음 등급으로 이동함 Grade : " + resultDroneData.droneLevel
		           + "  Name:" + resultDroneData.displayName);
		cp_baseLayer.SettingBaseDroneCardPages();

		// The effect object hides itself again once its clip completes.
		cp_upgradeEffect.gameObject.SetActive(true);
		cp_upgradeEffect.AnimationCompleted	= delegate (tk2dSpriteAnimator _anim, tk2dSpriteAnimationClip _clip) {
			cp_upgradeEffect.gameObject.SetActive(false);
			return;
		};
		cp_upgradeEffect.Play();

		yield return new WaitForSeconds(1.0f);

		// After the wait the buttons come back. The window is refilled from the returned data
		// rather than droneData, so it shows the new grade and cost.
		foreach (UIButtonMessage btnMsg in gameObject.GetComponentsInChildren<UIButtonMessage>()) {
			btnMsg.enabled	= true;
		}

		InitBaseDroneWindow(resultDroneData);

	}

	public void PushedCloseButton()
	{
		cp_baseLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		if (this.WhenPushedCloseButton != null) {
			this.WhenPushedCloseButton.Invoke();
		}
		Hide ();
	}

	/// <summary>
	/// Gold here comes from the top interface layer, while InitBaseDroneWindow reads
	/// FileDataManager. Only gold and last grade are rechecked, not experience. If either test
	/// fails, the lack-of-gold popup opens, including for a drone at its last grade. StartCoroutine
	/// runs the coroutine up to its first yield, so gold is spent and the upgrade saved before
	/// isChangeInfo is set and the analytics event is sent.
	/// </summary>
	public void PushedUpgradeButton()
	{
		cp_baseLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();

		int	haveGoldCount		= cp_baseLayer.cp_lobbySceneManager.cp_topInterfaceLayer.GetGoldCount();

		if (haveGoldCount >= droneData.lvup_gold && FileDataManager.IsLastGradeLevel(droneData) == false )
		{
			StartCoroutine(StartUpgradeProgress());
			cp_baseLayer.isChangeInfo	= true;

			GoogleAnalyticsManager googleAnalyticsManager = GameObject.FindWithTag("googleanalytics").GetComponent<GoogleAnalyticsManager>();
			googleAnalyticsManager.RunGoogleAnalytics(" Upgrade Drone ");

		}else{
			cp_baseLayer.cp_lobbySceneManager.cp_popupLayer.ShowLackOfGoldPopupWindow();	// 에라 모르겠다 등급 업이고 나발이고 골드 부터 보여주자!!
		}
	}

	// 임시로 오브젝트 끄다 켯다함..
	public void PushedTest()
	{
		if (cp_baseLayer.panelOfBase.activeSelf == true) {
			cp_baseLayer.panelOfBase.SetActive(false);
		} else {
			cp_baseLayer.panelOfBase.SetActive(true);
		}

	}
}
