/*
 * Fills a store pop-up from a DroneCard and runs the purchase of that drone. InitBuyDroneWindow
 * must run before Show and PushedBuy, because it copies the card, price and drone kind into fields
 * that the purchase reads, and it writes the name label that the analytics event reuses. PushedBuy
 * picks the currency from the drone kind, checks the balance, spends it, records the drone as
 * owned, reports to the server and hides the window. Closing instead raises WhenPushedCloseButton.
 * The same window object is reused between drones, so any sprite that no branch sets keeps its
 * value from the previous drone.
 */
using UnityEngine;
using Holoville.HOTween;
using System;

public class WindowBuyDrone : MonoBehaviour {
    /// <summary>
    /// Raised by PushedCloseButton just before the window hides; a purchase hides the window
    /// without raising it.
    /// </summary>
    public event Action WhenPushedCloseButton;

    public StoreLayer cp_StoreLayer;
    public GameObject panelBuyDroneWindowOBJ;

    public UILabel cp_labelOfPrice;
    public UISprite cp_gradeSprite;
    public UILabel cp_labelOfAP;
    public UILabel cp_labelOfAttakPower;
    public UILabel cp_labelOfDefense;
    public UISprite cp_fullshotSprite;
    public UILabel cp_labelOfName;
    public GameObject goldIconOBJ;
    public GameObject relicIconOBJ;
    public GameObject batteryIconOBJ;
    public UISprite cp_raceTypeMarkIcon;
    public UISprite dmgTypeIcon_SpecialWpn;

    /// <summary>
    /// Set from the card in InitBuyDroneWindow; PushedBuy charges battery when its integer value is
    /// 12 to 21 inclusive and gold otherwise.
    /// </summary>
    public GlobalConfig.DroneKindOf kindOfDrone;
    /// <summary>
    /// Amount compared with the stored balance and spent in PushedBuy; it is copied from the card
    /// at init time, not read from the card at purchase time.
    /// </summary>
    public int price;
    private BBActionManager cp_ActionManager;
    private DroneCard cp_droneCard;

    private AtlasBoxManager cp_atlasBoxManager;
    private HttpsManager cp_httpsManager;

    private UISprite _goldIcon;
    
    /// <summary>
    /// Looks up shared managers by tag, so objects tagged AtlasBoxManager and HttpsManager must
    /// already exist when this window wakes; the gold icon's UISprite is cached for the currency
    /// swaps in InitBuyDroneWindow.
    /// </summary>
    void Awake ()
    {
        cp_ActionManager = BBActionManager.shared();

        GameObject atlasOBJ = GameObject.FindGameObjectWithTag ("AtlasBoxManager");
        cp_atlasBoxManager = atlasOBJ.GetComponent<AtlasBoxManager>();
        cp_httpsManager = GameObject.FindGameObjectWithTag ("HttpsManager").GetComponent<HttpsManager>();

        _goldIcon = goldIconOBJ.GetComponent<UISprite> ();
    }

    void Start () {
    
    }

    void Update () {
    
    }

    public void InitBuyDroneWindow(DroneCard _cp_DroneCard)
    {
        cp_droneCard = _cp_DroneCard;
        kindOfDrone = cp_droneCard.kindOfDrone;
        price = cp_droneCard.price;

        cp_labelOfPrice.text = (price).ToString ();

        cp_labelOfAP.text = (cp_droneCard.droneData.life).ToString ();
        cp_labelOfAttakPower.text = (cp_droneCard.droneData.dmg).ToString ();
        cp_labelOfDefense.text = (cp_droneCard.droneData.def).ToString ();
        
        cp_labelOfName.text = cp_droneCard.droneData.displayName;
        
        // SubLeader drones use the four-step grade sprites for levels 1 to 4, and all other ranks
        // use the three-step ones for levels 1 to 3. For example, a SubLeader at level 2 gets
        // "grade_2_4" and any other rank at level 2 gets "grade_2_3". A level outside those ranges
        // leaves the sprite from the previous drone.
        if (cp_droneCard.droneData.rank == GlobalConfig.DroneRankKindOf.SubLeader) {
            if (cp_droneCard.droneData.droneLevel == 1) {
                cp_gradeSprite.spriteName = "grade_1_4";
            }
            else if(cp_droneCard.droneData.droneLevel == 2){
                cp_gradeSprite.spriteName = "grade_2_4";
            }
            else if(cp_droneCard.droneData.droneLevel == 3){
                cp_gradeSprite.spriteName = "grade_3_4";
            }
            else if(cp_droneCard.droneData.droneLevel == 4){
                cp_gradeSprite.spriteName = "grade_4_4";
            }
        } else {
            if (cp_droneCard.droneData.droneLevel == 1) {
                cp_gradeSprite.spriteName = "grade_1_3";
            }
            else if(cp_droneCard.droneData.droneLevel == 2){
                cp_gradeSprite.spriteName = "grade_2_3";
            }
            else if(cp_droneCard.droneData.droneLevel == 3){
                cp_gradeSprite.spriteName = "grade_3_3";
            }

        }


        // 초상화 설정하기.
        cp_atlasBoxManager.SetDroneFullshotImage(_cp_DroneCard.kindOfDrone, 
                                                 _cp_DroneCard.droneData.droneLevel, cp_fullshotSprite);
        // MakePixelPerfect resizes the sprite to its native size, so the 0.9 shrink must come
        // after it or it would be undone.
        cp_fullshotSprite.MakePixelPerfect ();
        cp_fullshotSprite.transform.localScale = cp_fullshotSprite.transform.localScale * 0.9f;

        // These three kinds sit centered; every other portrait is moved 45 units down.
        if (cp_droneCard.kindOfDrone == GlobalConfig.DroneKindOf.Photon6_CCSpy || 
            cp_droneCard.kindOfDrone == GlobalConfig.DroneKindOf.Gluon1_ToothPick || 
            cp_droneCard.kindOfDrone == GlobalConfig.DroneKindOf.Gluon4_Stingray) {
            cp_fullshotSprite.transform.localPosition = new Vector3 (0f, 0f, -3f);
        }
        else {
            cp_fullshotSprite.transform.localPosition = new Vector3(0f, -45f, -3f);
        }

        const string gold = "gold";
        const string battery = "Battery";

        // The price icon is switched on for every listed race and shows the Battery sprite only
        // for Graviton. A race not listed here leaves both the mark and the price icon as they
        // were.
        if (cp_droneCard.droneData.kindOfRace == GlobalConfig.DroneRaceKindOf.Photon) {
            cp_raceTypeMarkIcon.spriteName = "photon_mark_icon";
            goldIconOBJ.SetActive(true);
            _goldIcon.spriteName = gold;
        }
        else if (cp_droneCard.droneData.kindOfRace == GlobalConfig.DroneRaceKindOf.Graviton) {
            cp_raceTypeMarkIcon.spriteName = "graviton_mark_icon";
            goldIconOBJ.SetActive(true);
            _goldIcon.spriteName = battery;
        }
        else if (cp_droneCard.droneData.kindOfRace == GlobalConfig.DroneRaceKindOf.Gluon) {
            cp_raceTypeMarkIcon.spriteName = "gluon_mark_icon";
            goldIconOBJ.SetActive(true);
            _goldIcon.spriteName = gold;
        }
        else if (cp_droneCard.droneData.kindOfRace == GlobalConfig.DroneRaceKindOf.Boson) {
            cp_raceTypeMarkIcon.spriteName = "boson_mark_icon";
            goldIconOBJ.SetActive(true);
            _goldIcon.spriteName = gold;
        }
        else if (cp_droneCard.droneData.kindOfRace == GlobalConfig.DroneRaceKindOf.DarkSpace) {
            cp_raceTypeMarkIcon.spriteName = "dark_space_mark_icon";
            goldIconOBJ.SetActive(true);
            _goldIcon.spriteName = gold;
        }

        // Each special weapon type maps to one icon; a type not listed keeps the previous drone's
        // icon.
        if (cp_droneCard.droneData.dmg_type == GlobalConfig.SpecialWeaponType.ACHO) {
            dmgTypeIcon_SpecialWpn.spriteName = "sp2_icon";
        }
        else if (cp_droneCard.droneData.dmg_type == GlobalConfig.SpecialWeaponType.BONK) {
            dmgTypeIcon_SpecialWpn.spriteName = "sp1_icon";
        }
        else if (cp_droneCard.droneData.dmg_type == GlobalConfig.SpecialWeaponType.NEEDL) {
            dmgTypeIcon_SpecialWpn.spriteName = "sp3_icon";
        }
        else if (cp_droneCard.droneData.dmg_type == GlobalConfig.SpecialWeaponType.ATOM) {
            dmgTypeIcon_SpecialWpn.spriteName = "sp4_icon";
        }
        else if (cp_droneCard.droneData.dmg_type == GlobalConfig.SpecialWeaponType.TIMEUP) {
            dmgTypeIcon_SpecialWpn.spriteName = "time_plus_icon";
        }
        else if (cp_droneCard.droneData.dmg_type == GlobalConfig.SpecialWeaponType.SPLTRNUP) {
            dmgTypeIcon_SpecialWpn.spriteName = "turn_plus_icon";
        }
        else if (cp_droneCard.droneData.dmg_type == GlobalConfig.SpecialWeaponType.ATKUP) {
            dmgTypeIcon_SpecialWpn.spriteName = "atk_plus_icon";
        }
        else if (cp_droneCard.droneData.dmg_type == GlobalConfig.SpecialWeaponType.RCV) {
            dmgTypeIcon_SpecialWpn.spriteName = "recovery_icon";
        }
        else if (cp_droneCard.droneData.dmg_type == GlobalConfig.SpecialWeaponType.GLDUP) {
            dmgTypeIcon_SpecialWpn.spriteName = "gold_plus_icon";
        }
        else if (cp_droneCard.droneData.dmg_type == GlobalConfig.SpecialWeaponType.NOCTL) {
            dmgTypeIcon_SpecialWpn.spriteName = "inop_icon";
        }
        else if (cp_droneCard.droneData.dmg_type == GlobalConfig.SpecialWeaponType.ADDDMG) {
            dmgTypeIcon_SpecialWpn.spriteName = "second_strike_icon";
        }
        else if (cp_droneCard.droneData.dmg_type == GlobalConfig.SpecialWeaponType.ENMDEFZERO) {
            dmgTypeIcon_SpecialWpn.spriteName = "def_crash_icon";
        }
        else if (cp_droneCard.droneData.dmg_type == GlobalConfig.SpecialWeaponType.ENMDEFDN) {
            dmgTypeIcon_SpecialWpn.spriteName = "def_minus_icon";
        }
        else if (cp_droneCard.droneData.dmg_type == GlobalConfig.SpecialWeaponType.ENMATKDN) {
            dmgTypeIcon_SpecialWpn.spriteName = "enemy_atk_minus_icon";
        }
    }

    /// <summary>
    /// Activates the window first so the popup sound and the scale action run on a visible object;
    /// the panel starts at half size and the action grows it to full size with a bouncing ease.
    /// </summary>
    public void Show()
    {
        this.gameObject.SetActive (true);
        cp_StoreLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen ();

        panelBuyDroneWindowOBJ.transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);    
        BBActionForTime action = cp_ActionManager.BBAction_ScaleTo (panelBuyDroneWindowOBJ, 0.4f, 0.0f, new Vector3(1.0f, 1.0f, 1.0f), EaseType.EaseOutBounce);
        action.RunAction ();
    }

    public void Hide()
    {
        this.gameObject.SetActive (false);
    }

    /// <summary>
    /// With too little of the chosen currency, the matching lack popup opens and the method returns
    /// with nothing spent and the window still open. For example, a kind whose value is 15 with
    /// price 300, against a battery count of 200, shows the battery popup.
    /// </summary>
    public void PushedBuy()
    {
        cp_StoreLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick ();
        
        string currencyType = "gold";
        if((int)kindOfDrone >= 12 && (int)kindOfDrone <= 21){
            currencyType = "battery";
        }
        if(currencyType == "gold"){
            int folderGold = FileDataManager.GetGoldCount();
            if(folderGold < price){
                cp_StoreLayer.cp_lobbySceneManager.cp_popupLayer.ShowLackOfGoldPopupWindow();
                return;
            }
            cp_StoreLayer.cp_lobbySceneManager.cp_topInterfaceLayer.SpendGolds(price);
        }
        else{
            int folderBattery = FileDataManager.GetBatteryCount();
            if(folderBattery < price){
                cp_StoreLayer.cp_lobbySceneManager.cp_popupLayer.ShowLackOfBatteryPopupWindow();
                return;
            }
            cp_StoreLayer.cp_lobbySceneManager.cp_topInterfaceLayer.SpendBattery(price, false);
        }
        
        // Marks the store layer's data as changed, only after the currency has been spent.
        cp_StoreLayer.isChangeInfo = true;
        BBDebug.Log ("드론을 구매했습니다!");

        GoogleAnalyticsManager googleAnalyticsManager = GameObject.FindWithTag("googleanalytics").GetComponent<GoogleAnalyticsManager>();
        // The event name reuses the name label written by InitBuyDroneWindow.
        googleAnalyticsManager.RunGoogleAnalytics(" Buy Drone [" + cp_labelOfName.text + "]");

        FileDataManager.AddNewHaveDrone (cp_droneCard.droneData);

        // Auto-equip runs with the uuid the drone was recorded under, so it must stay before that
        // uuid is replaced below.
        FileDataManager.AttackTeamEdit_AutoEquipDrone_IfEmptyPlace (cp_droneCard.droneData.uuid);
        
        cp_StoreLayer.cp_lobbySceneManager.cp_topInterfaceLayer.ResetGoldBatteryInfoLabels();
        
        BBUtilManager.ShowToastMessage (TextLocalManager.GetText("DronePurchased"));
        
        // The server request goes out after the local purchase is complete, and its callback only
        // logs the result, so a failed request leaves the local purchase in place.
        cp_httpsManager.PurchaseDrone (cp_droneCard.droneData, (bool isSuccess) => {
            if( isSuccess ) {
                BBDebug.Log("드론구입통신 성공");
            } else {
                BBDebug.Log("드론구입통신 실패");
            }
        });
        
        BBDebug.Log ("구입하고 있는 구입목록에서의 드론의 UUID를 초기화시킵니다.");
        // The store card then carries a fresh uuid instead of the one just recorded as owned.
        cp_droneCard.droneData.uuid = System.Guid.NewGuid().ToString();
        
        this.Hide();
    }
    
    public void PushedCloseButton()
    {
        cp_StoreLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick ();

        // The null check covers the case where nothing has subscribed.
        if (WhenPushedCloseButton != null) {
            WhenPushedCloseButton();
        }

        Hide();
    }
}
