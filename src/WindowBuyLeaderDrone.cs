/*
 * Fills a store pop-up from a LeaderDroneCard and buys that leader drone with battery.
 * InitBuyLeaderDroneWindow keeps the card and price in fields and writes the name label, so it
 * must run before Show and PushedBuy. PushedBuy refuses when the owned leader count is already at
 * the cap and opens the in-app popup when battery falls short. Otherwise it records the drone,
 * spends the price, rebuilds the store's leader cards and hides. Grade, race and weapon icons are
 * chosen by value, and an unlisted value leaves the icon from the previous drone.
 */
using UnityEngine;
using Holoville.HOTween;
using System;

public class WindowBuyLeaderDrone : MonoBehaviour {
    
    public event Action WhenPushedCloseButton;

    public GameObject prefab_toastMessage;
    public GameObject panelBuyLeaderDroneWindowOBJ;
    public UISprite cp_fullshotSprite;
    public StoreLayer cp_storeLayer;
    
    public UILabel cp_labelOfPrice;
    public UILabel cp_labelOfAP;
    public UILabel cp_labelOfAttak;
    public UILabel cp_labelOfDefense;
    public UILabel cp_labelOfName;
    public UISprite cp_gradeSprite;
    public UISprite cp_raceTypeMarkIcon;
    public UISprite cp_weaponIcon;

    public GlobalConfig.DroneKindOf kindOfDrone;
    public int price;
    /// <summary>
    /// Card shown in the window; PushedBuy records its leaderDroneData as owned.
    /// </summary>
    public LeaderDroneCard leaderDroneCard;
    private BBActionManager cp_ActionManager;

    private AtlasBoxManager cp_atlasBoxManager;
    private HttpsManager cp_httpsManager;

    /// <summary>
    /// Objects tagged AtlasBoxManager and HttpsManager must exist when this window wakes, since
    /// both are fetched by tag here.
    /// </summary>
    void Awake ()
    {
        cp_ActionManager = BBActionManager.shared();
        
        GameObject atlasOBJ = GameObject.FindGameObjectWithTag ("AtlasBoxManager");
        cp_atlasBoxManager = atlasOBJ.GetComponent<AtlasBoxManager>();
        cp_httpsManager = GameObject.FindGameObjectWithTag ("HttpsManager").GetComponent<HttpsManager>(); 
    }
    
    void Start () {
        
    }
    
    void Update () {
        
    }
    
    public void InitBuyLeaderDroneWindow(LeaderDroneCard cp_leaderDroneCard)
    {
        kindOfDrone = cp_leaderDroneCard.kindOfDrone;
        price = cp_leaderDroneCard.price;
        cp_labelOfPrice.text = (price).ToString ();

        leaderDroneCard = cp_leaderDroneCard;

        cp_labelOfAP.text = (cp_leaderDroneCard.leaderDroneData.life).ToString ();
        cp_labelOfAttak.text = (cp_leaderDroneCard.leaderDroneData.dmg).ToString ();
        cp_labelOfDefense.text =  (cp_leaderDroneCard.leaderDroneData.def).ToString ();
        
        cp_labelOfName.text = cp_leaderDroneCard.leaderDroneData.displayName;

        // Leader drones always use the four-step grade sprites. Level 3 gives "grade_3_4", and a
        // level outside 1 to 4 keeps the previous sprite.
        if (cp_leaderDroneCard.leaderDroneData.droneLevel == 1) {
            cp_gradeSprite.spriteName = "grade_1_4";
        }
        else if(cp_leaderDroneCard.leaderDroneData.droneLevel == 2){
            cp_gradeSprite.spriteName = "grade_2_4";
        }
        else if(cp_leaderDroneCard.leaderDroneData.droneLevel == 3){
            cp_gradeSprite.spriteName = "grade_3_4";
        }
        else if(cp_leaderDroneCard.leaderDroneData.droneLevel == 4){
            cp_gradeSprite.spriteName = "grade_4_4";
        }
        
        //초상화설정하기.
        cp_atlasBoxManager.SetLeaderDroneFullshotImage (cp_leaderDroneCard.kindOfDrone, 
                        1, GlobalConfig.SkinKindOf.Skin1, cp_fullshotSprite);
        // The portrait is always the level 1 image with Skin1, whatever the card's level, and is
        // then set to its native size.
        cp_fullshotSprite.MakePixelPerfect ();

        if (cp_leaderDroneCard.leaderDroneData.kindOfRace == GlobalConfig.DroneRaceKindOf.Photon) {
            cp_raceTypeMarkIcon.spriteName = "photon_leader_mark_icon";
        }
        else if (cp_leaderDroneCard.leaderDroneData.kindOfRace == GlobalConfig.DroneRaceKindOf.Graviton) {
            cp_raceTypeMarkIcon.spriteName = "graviton_leader_mark_icon";
        }
        else if (cp_leaderDroneCard.leaderDroneData.kindOfRace == GlobalConfig.DroneRaceKindOf.Gluon) {
            cp_raceTypeMarkIcon.spriteName = "gluon_leader_mark_icon";
        }
        else if (cp_leaderDroneCard.leaderDroneData.kindOfRace == GlobalConfig.DroneRaceKindOf.Boson) {
            cp_raceTypeMarkIcon.spriteName = "boson_leader_mark_icon";
        }
        else if (cp_leaderDroneCard.leaderDroneData.kindOfRace == GlobalConfig.DroneRaceKindOf.DarkSpace) {
            cp_raceTypeMarkIcon.spriteName = "dark_space_leader_mark_icon";
        }

        // set weapong icon
        if (cp_leaderDroneCard.leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.BeamGun) {
            cp_weaponIcon.spriteName = "beam_gun";
        }
        else if (cp_leaderDroneCard.leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.RedEnergy) {
            cp_weaponIcon.spriteName = "red_energy";
        }
        else if (cp_leaderDroneCard.leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.BlackEnergy) {
            cp_weaponIcon.spriteName = "black_energy";
        }
        else if (cp_leaderDroneCard.leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.FollowMissile) {
            cp_weaponIcon.spriteName = "glued_missile";
        }
        else if (cp_leaderDroneCard.leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.Hammer) {
            cp_weaponIcon.spriteName = "hammer";
        }
        else if (cp_leaderDroneCard.leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.IonCanon) {
            cp_weaponIcon.spriteName = "ion_cannon";
        }
        else if (cp_leaderDroneCard.leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.LightningStrike) {
            cp_weaponIcon.spriteName = "lightning_strike";
        }
        else if (cp_leaderDroneCard.leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.Missile) {
            cp_weaponIcon.spriteName = "missile";
        }
        else if (cp_leaderDroneCard.leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.RailGun) {
            cp_weaponIcon.spriteName = "railgun";
        }
        else if (cp_leaderDroneCard.leaderDroneData.wp_id == GlobalConfig.WeaponKindOf.Sword) {
            cp_weaponIcon.spriteName = "sword";
        }
    }
    
    /// <summary>
    /// The same opening as the regular drone window: the panel starts at half size and the scale
    /// action grows it back to full size with a bouncing ease.
    /// </summary>
    public void Show()
    {
        this.gameObject.SetActive (true);
        cp_storeLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen ();
        panelBuyLeaderDroneWindowOBJ.transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);    
        BBActionForTime action = cp_ActionManager.BBAction_ScaleTo (panelBuyLeaderDroneWindowOBJ, 0.4f, 0.0f, new Vector3(1.0f, 1.0f, 1.0f), EaseType.EaseOutBounce);
        action.RunAction ();
    }
    
    public void Hide()
    {
        this.gameObject.SetActive (false);
    }
    
    public void PushedBuy()
    {
        cp_storeLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick ();

        // The cap check comes first, so a player already at COUNT_OF_LEADER_DRONE_HAVE_MAX_COUNT
        // gets only a toast even with enough battery, and the window stays open.
        if (FileDataManager.GetHaveLeaderDroneCount () >= GlobalConfig.COUNT_OF_LEADER_DRONE_HAVE_MAX_COUNT) {
            BBUtilManager.ShowToastMessage("Impossible!");
            return;
        }
        
        // The balance is read from the top interface layer. Short battery opens the in-app popup
        // and leaves the window open with nothing spent; for example, price 500 against 300
        // battery opens that popup.
        int battery = cp_storeLayer.cp_lobbySceneManager.cp_topInterfaceLayer.GetBatteryCount();
        if (battery < price) {
            BBDebug.Log ("베터리가 부족한경우");
            cp_storeLayer.cp_lobbySceneManager.cp_popupLayer.ShowInAppPopupWindow();
        }
        else {
            this.cp_storeLayer.isChangeInfo = true;
            BBDebug.Log ("리더드론을 구매했음");

            GoogleAnalyticsManager googleAnalyticsManager = GameObject.FindWithTag("googleanalytics").GetComponent<GoogleAnalyticsManager>();
            googleAnalyticsManager.RunGoogleAnalytics(" Buy LeaderDrone [" + cp_labelOfName.text + "]");

            BBUtilManager.ShowToastMessage(TextLocalManager.GetText("DronePurchased"));
            // The drone is recorded as owned first, then the battery is spent, then
            // SettingLeaderDroneCards refreshes the store's leader cards and the labels are reset
            // from the new balance.
            FileDataManager.AddNewHaveLeaderDrone(leaderDroneCard.leaderDroneData);
            cp_storeLayer.cp_lobbySceneManager.cp_topInterfaceLayer.SpendBattery(price, false);
            cp_storeLayer.SettingLeaderDroneCards();
            cp_storeLayer.cp_lobbySceneManager.cp_topInterfaceLayer.ResetGoldBatteryInfoLabels();
            this.Hide();
        }
    }
    
    public void PushedCloseButton()
    {
        cp_storeLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick ();

        // The null check covers the case where nothing has subscribed.
        if (WhenPushedCloseButton != null) {
            WhenPushedCloseButton();
        }

        this.Hide();
    }
}
