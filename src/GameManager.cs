/*
 * Runs one battle scene. Awake builds the scene's layer and character-manager prefabs under this
 * object and caches UI transforms, and Start loads the selected mission, builds the tile board and
 * characters, and begins a chain of turn coroutines that write stateOfTurn. Play goes from a ready
 * step to a stage move, the player's tile-control turn, the connect effect and the attack effect;
 * the enemy's attack turn is entered from the limit-time countdown or ChangeTurn_TimeOut. Combat
 * numbers are split between the boost, buff and double-attack fields here and the character
 * managers, which the Set...AndUI methods update together with the UI bars. Separately, an oil
 * stock saved through FileDataManager is refilled by a one-second timer measured against a stored
 * completion time in seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// GameStart, GameOver, GameClear, GamePause and the PvP result methods write these values;
    /// GamePause keeps the state it replaces in previousGameStateForPause so that GameResume can
    /// put it back.
    /// </summary>
    public enum GameState
    {
        Ready,
        Play,
        GameClear,
        GameOver,
        GamePause,
        PvpWin,
        PvpDefeat
    }

    /// <summary>
    /// Each ChangeTurn_ coroutine writes its own value here on entry, so the field shows which step
    /// of the turn cycle started last.
    /// </summary>
    public enum StateOfTurn
    {
        None,
        ReadyProcess,
        MyTurn_Tile_NormalControlling,
        MyTurn_TileConnectEffect,
        MyTurn_AttackEffect,
        EnymyAttackTurn,
        TimeOut,
        NextStageMoveTurn,
        ClearStage
    }

    /// <summary>
    /// Each prefab is instantiated once in Awake as a child of this object, and the matching cp_
    /// field below is filled from the new instance.
    /// </summary>
    public GameObject prefab_BatterymanLayer;
    public GameObject prefab_EnymyCharacterManager;
    public GameObject prefab_GameTopDisplayLayer;
    public GameObject prefab_GameUILayer;
    public GameObject prefab_MyCharacterManager;
    public GameObject prefab_MyDroneTileLayer;
    public GameObject prefab_TileLayer;
    public GameObject prefab_WindowManager;
    public GameObject prefab_EffectManager;
    public GameObject prefab_BlackEdgesForAndorid;  //For Test In iPhone-5 simulate

    /// <summary>
    /// Awake overwrites each layer reference it creates with the component of the new instance, so
    /// inspector values for those fields are replaced before Start runs.
    /// </summary>
    public GameUILayer cp_gameUiLayer;
    public TileLayer cp_tileLayer;
    public BatterymanLayer cp_batterymanLayer;
    public GameTopDisplayLayer cp_gameTopDisplayLayer;
    public WindowsManagerForGameScene cp_windowManagerForGameScene;
    public MyDroneTilesLayer cp_myDroneTilesLayer;
    public MyCharacterManager cp_myCharacterManager;
    public EnymyCharacterManager cp_enymyCharacterManager;
    public PopupManageForGameScene cp_popupManagerForGameScene;
    public EffectManager cp_effectManager;

    #region private member
    /// <summary>
    /// Seconds left until the next oil unit is due; StartOilChargeProgress sets it and
    /// _scheduler_ChargeTime lowers it by one each second.
    /// </summary>
    long _remainTimeForOilCharge = 0;
    BBActionManager cp_ActionManager;
    HttpsManager cp_httpsManager;
    SoundManager cp_soundManager;

    /// <summary>
    /// Start sets this from the number of enemy drone entries in the mission data; StageClear
    /// compares currentProgressStageNumber with it to choose between the next stage and GameClear.
    /// </summary>
    public int totalStageThisMission = 1;
    /// <summary>
    /// maxLimitTime is the stage's time limit in seconds, taken from the enemy drone schema;
    /// remainLimitTime counts down from it and is refilled on stage start, at the enemy attack
    /// turn, on timeout and on stage clear. lastAttack holds the player's base attack from the
    /// latest attack, without addAtk, for special-weapon damage.
    /// </summary>
    int maxLimitTime, remainLimitTime, lastAttack;
    /// <summary>
    /// Gold earned in this battle; each connect turn adds lit tiles times activated batterymen,
    /// GoldUP adds more, and the final StageClear adds the total to result_point.
    /// </summary>
    int getGold = 0;
    /// <summary>
    /// Set true once a stage's enemy is ready and false in StageClear; StartCountDown only
    /// schedules the timer while it is true.
    /// </summary>
    bool isPlaying = false;

    /// <summary>
    /// Player defence used when the enemy hits, taken in the attack effect as the activated drone
    /// tiles' defence minus my_def_custom, floored at 0; addDef is added on top at damage time.
    /// </summary>
    int myTotalDef;

    //적이 나를 직접 공격하는 경우 대응을 위한 변수들
    int enemy_dmg_type = 0;
    /// <summary>
    /// The enemy's special-attack schedule, copied from the enemy manager when a stage's enemy
    /// appears: after every enemy_dmg_turn enemy attack turns, the special chosen by enemy_dmg_type
    /// fires with enemy_dmg_value. enemy_dmg_cnt counts turns since the last special, and the UI
    /// label shows enemy_dmg_turn minus enemy_dmg_cnt.
    /// </summary>
    int enemy_dmg_turn = 0;
    int enemy_dmg_value = 0;
    int enemy_dmg_cnt = 0;

    /// <summary>
    /// Subtracted from the player's drone-tile defence at each attack-effect calculation;
    /// UserDefZero sets it to 5.
    /// </summary>
    int my_def_custom = 0;
    #endregion

    /// <summary>
    /// Set false at the start of the attack, enemy and end-of-game sequences and true when tile
    /// control begins.
    /// </summary>
    bool _isMyTurn;
    public SchemaMissionInfoData missionInfoData;
    public StateOfTurn stateOfTurn;
    public GameState gameState;
    public GameState previousGameStateForPause;
    /// <summary>
    /// Raised at each start of the tile-control turn and passed to
    /// BatterymanLayer.ActivateBatteryMan when a supply tile lights a batteryman.
    /// </summary>
    public int turnCount = 0;
    /// <summary>
    /// Stays true while the countdown is scheduled or paused; GamePause cancels the repeating call
    /// but leaves this true, and that is what tells GameResume to restart it.
    /// </summary>
    public bool isCountDownning = false;
    /// <summary>
    /// 1-based number of the stage in play; ChangeTurn_NextStageMove raises it before the enemy is
    /// set up, so it is 0 only before the first stage.
    /// </summary>
    public int currentProgressStageNumber = 0;
    public tk2dAnimatedSprite aniSandglass;

    #region for change AP Def
    /// <summary>
    /// Base attack summed from the activated drone tiles in the current attack; bonuses stay in
    /// addAtk and are added only at damage time.
    /// </summary>
    int myAtkDamage;
    /// <summary>
    /// doubleAttack and doubleAttackEnemy use the value 2 to mark an armed extra hit; the side's
    /// next attack strikes twice, then sets the flag to 0 and hides its icon. addAtk, addAtkEnemy
    /// and addDef are flat bonuses in the damage formulas, and addAp is the AP boost applied on
    /// stage 1.
    /// </summary>
    public int doubleAttack = 0;
    public int doubleAttackEnemy = 0;
    public int addAtk = 0;
    public int addAtkEnemy = 0;
    public int addDef = 0;
    public int addAp = 0;

    /// <summary>
    /// atkDefInfo, lbAtk and lbAddAtk are looked up again on the player's bar at each attack
    /// effect; lbAddAP and lbAddDef are looked up only on stage 1, and only when their boost is
    /// positive.
    /// </summary>
    Transform atkDefInfo;
    UILabel lbAtk, lbAddAtk, lbAddDef, lbAddAtkEnemy, lbAddAP;

    /// <summary>
    /// Icons switched by special effects: the player's icon 1 marks the armed double attack, the
    /// player's icon 2 the defence cut, enemy icon 1 the enemy defence-zero effect and enemy icon 3
    /// the enemy double attack.
    /// </summary>
    Transform transformMyWeaponIcon1, transformMyWeaponIcon2;
    Transform transformEnemyWeaponIcon1, transformEnemyWeaponIcon2, transformEnemyWeaponIcon3;
    UILabel lbEnemyDmgTurn;
    UILabel spTime;
    tk2dSpriteAnimator animEnemyTurn;
    #endregion

    /// <summary>
    /// Battle score: each StageClear adds the seconds left and the current AP, and the final clear
    /// also adds getGold.
    /// </summary>
    int result_point;
    public int GetResultPoint()
    {
        return result_point;
    }

    public int GetGoldAmt()
    {
        return getGold;
    }

    public void SetIsMyTurn(bool isMyTurn)
    {
        _isMyTurn = isMyTurn;
    }

    public bool GetIsMyTurn()
    {
        return _isMyTurn;
    }

    public bool GetIsPlaying()
    {
        return isPlaying;
    }

    /// <summary>
    /// Unity passes true when the app goes to the background and false when it returns. Going to
    /// the background pauses the game; coming back only restarts the oil timer, so the game stays
    /// paused until GameResume is called.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            GamePause();
        }
        else
        {
            StartOilChargeProgress();
        }
    }

    void Awake()
    {
        // Both shared managers are found by tag; if either tagged object is missing, FindWithTag
        // returns null and the GetComponent call throws.
        cp_ActionManager = BBActionManager.shared();
        cp_httpsManager = GameObject.FindWithTag("HttpsManager").GetComponent<HttpsManager>();
        cp_soundManager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();

        //----------------------------------
        BBDebug.Log("Loading... Batteryman Layer");
        // Each layer is instantiated, parented to this object and given a fixed local position,
        // with its own z depth, before its component is taken.
        GameObject go_BatterymanLayer = (GameObject)GameObject.Instantiate(prefab_BatterymanLayer);
        go_BatterymanLayer.transform.parent = this.gameObject.transform;
        go_BatterymanLayer.transform.localPosition = new Vector3(0, 0, 0);
        cp_batterymanLayer = go_BatterymanLayer.GetComponent<BatterymanLayer>();

        //-------------------------------------------
        BBDebug.Log("Loading... EnymyCharacterMAnager");
        GameObject go_enymyCharacterManager = (GameObject)GameObject.Instantiate(prefab_EnymyCharacterManager);
        go_enymyCharacterManager.transform.parent = this.gameObject.transform;

        // On the iPhone 5 layout both character managers are moved up by toolbarAreaHeight, 40;
        // otherwise the offset is 0.
        int toolbarAreaHeight = 0;
        int infobarAreaHeight = 0;
        if (MyShared.shared().is_iPhone5)
        {
            toolbarAreaHeight = 40;
            infobarAreaHeight = 170;
        }
        go_enymyCharacterManager.transform.localPosition = new Vector3(0, toolbarAreaHeight, -110f);
        cp_enymyCharacterManager = go_enymyCharacterManager.GetComponent<EnymyCharacterManager>();

        //-------------------------------------------------
        BBDebug.Log("Loading... GameTopDisplayLayer");
        GameObject go_gameTopDisplayLayer = (GameObject)GameObject.Instantiate(prefab_GameTopDisplayLayer);
        go_gameTopDisplayLayer.transform.parent = this.gameObject.transform;
        go_gameTopDisplayLayer.transform.localPosition = new Vector3(0, 0, -100f);
        cp_gameTopDisplayLayer = go_gameTopDisplayLayer.GetComponent<GameTopDisplayLayer>();

        //---------------------------------------
        BBDebug.Log("Loading... Game UI Layer");
        // The UI layer has to exist before the FindChild lookups at the end of Awake, which all
        // search beneath cp_gameUiLayer.
        GameObject go_GameUILayer = (GameObject)GameObject.Instantiate(prefab_GameUILayer);
        go_GameUILayer.transform.parent = this.gameObject.transform;
        go_GameUILayer.transform.localPosition = new Vector3(0, 0, -500f);
        cp_gameUiLayer = go_GameUILayer.GetComponent<GameUILayer>();

        //------------------------------------------
        BBDebug.Log("Loading... MyCharacterManager");
        GameObject go_myCharacterManager = (GameObject)GameObject.Instantiate(prefab_MyCharacterManager);
        go_myCharacterManager.transform.parent = this.gameObject.transform;
        go_myCharacterManager.transform.localPosition = new Vector3(0, toolbarAreaHeight, -110f);
        cp_myCharacterManager = go_myCharacterManager.GetComponent<MyCharacterManager>();

        //-------------------------------------
        BBDebug.Log("Loading... MyDroneTileLayer");
        GameObject go_myDroneTileLayer = (GameObject)GameObject.Instantiate(prefab_MyDroneTileLayer);
        go_myDroneTileLayer.transform.parent = this.gameObject.transform;
        go_myDroneTileLayer.transform.localPosition = new Vector3(0, 0, -10f);
        cp_myDroneTilesLayer = go_myDroneTileLayer.GetComponent<MyDroneTilesLayer>();

        //-----------------------------------

        BBDebug.Log("Loading... TileLayer");
        GameObject go_tileLayer = (GameObject)GameObject.Instantiate(prefab_TileLayer);
        go_tileLayer.transform.parent = this.gameObject.transform;
        go_tileLayer.transform.localPosition = new Vector3(0, 0, 0);
        cp_tileLayer = go_tileLayer.GetComponent<TileLayer>();

        //-------------
        BBDebug.Log("Loading... WindowManager");
        GameObject go_windowManager = (GameObject)GameObject.Instantiate(prefab_WindowManager);
        go_windowManager.transform.parent = this.gameObject.transform;
        go_windowManager.transform.localPosition = new Vector3(0, 0, -50f);
        cp_windowManagerForGameScene = go_windowManager.GetComponent<WindowsManagerForGameScene>();

        //----------------------------------
        BBDebug.Log("Loading... EffectManager");
        GameObject go_EffectManager = (GameObject)GameObject.Instantiate(prefab_EffectManager);
        go_EffectManager.transform.parent = this.gameObject.transform;
        go_EffectManager.transform.localPosition = new Vector3(0, 0, -200f);
        cp_effectManager = go_EffectManager.GetComponent<EffectManager>();

        //weapon icon
        transformMyWeaponIcon1 = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("MyEnergyDefBar").FindChild("spWeaponIcon1");
        // These references come from fixed child paths under PanelEnergyAndDefBar; renaming any
        // object on those paths in the UI prefab makes the chain return null and the lookup throw.
        transformMyWeaponIcon2 = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("MyEnergyDefBar").FindChild("spWeaponIcon2");

        transformEnemyWeaponIcon1 = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("EnymyEnergyDefBar").FindChild("spWeaponIcon1");
        transformEnemyWeaponIcon2 = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("EnymyEnergyDefBar").FindChild("spWeaponIcon2");
        transformEnemyWeaponIcon3 = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("EnymyEnergyDefBar").FindChild("spWeaponIcon3");

        //enemy attack condition
        lbEnemyDmgTurn = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("EnymyEnergyDefBar").FindChild("AtkDefInfo").FindChild("ng_enemyTurn").GetComponent<UILabel>();
        animEnemyTurn = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("EnymyEnergyDefBar").FindChild("AtkDefInfo").FindChild("tk2d_enemyTurn_anim").GetComponent<tk2dSpriteAnimator>();

        //attack up/down label, also used before my first attack
        lbAddAtk = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("MyEnergyDefBar").FindChild("AtkDefInfo").FindChild("lbAddAtk").GetComponent<UILabel>();

        //sand glass
        if (spTime == null)
            spTime = cp_gameUiLayer.gameObject.transform.Find("spTime").GetComponent<UILabel>();

        // The sandglass animation and the time label are placed at different world heights for the
        // iPhone 5 layout and for every other layout.
        tk2dSpriteAnimator sandglass = cp_gameUiLayer.gameObject.transform.Find("Sandglass_anim").GetComponent<tk2dSpriteAnimator>();
        if (MyShared.shared().is_iPhone5)
        {
            sandglass.transform.position = new Vector3(sandglass.transform.position.x, 1073f, sandglass.transform.position.z);
            spTime.transform.position = new Vector3(spTime.transform.position.x, 1070f, spTime.transform.position.z);
        }
        else
        {
            sandglass.transform.position = new Vector3(sandglass.transform.position.x, 900, sandglass.transform.position.z);
            spTime.transform.position = new Vector3(spTime.transform.position.x, 897, spTime.transform.position.z);
        }
    }

    // Use this for initialization
    void Start()
    {
        // With multi-touch off, Unity reports only one touch at a time during the battle.
        Input.multiTouchEnabled = false;

        //Test For  iPhone 5
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android an extra black-edges prefab is instantiated at the scene root; no
            // reference to it is kept.
            GameObject go_blackEdge = (GameObject)GameObject.Instantiate(prefab_BlackEdgesForAndorid);
        }
        cp_soundManager.backMusicBattlePlay();
        cp_httpsManager.SaveMyInfos(null);

        //Oil Data 체크해서 Oil Charge Time Check
        int oilCount = FileDataManager.GetOilCount();
        // At the maximum no oil timer is needed; below it the timer resumes from the saved
        // completion time.
        if (oilCount == GlobalConfig.COUNT_OF_MAX_OIL)
        {
            //Oil이 가득찬 상황이면
        }
        else
        {
            //Oil이 가득차지 않은 상황이라면
            StartOilChargeProgress();
        }

        //MyDroneTile, EnymyBatteryMan 위치 세팅
        cp_myDroneTilesLayer.SettingDroneTiles();

        //mission_info.json 에서 미션데이터 가져오고 전체 미션 Stage 수 세팅
        missionInfoData = SchemaFileManager.GetMissionInfoData(MyShared.shared().selectedMissionGroupForMissionPlay,
                                                               MyShared.shared().selectedMissionNumber);
        // The top display starts at stage 0 of the mission's stage count and is updated by each
        // stage move.
        totalStageThisMission = missionInfoData.arrayOfEnymyDroneInfo.Count;    // Stage 수 세팅
        cp_gameTopDisplayLayer.SetStageNumberForDisplay(0, totalStageThisMission);

        //---Create Tile--
        PlayerInfoData playerInfoData = FileDataManager.GetPlayerUserInfoData();
        // The ...ForTutorial tile builder runs only in mission mode when saved progress is mission
        // group 1, mission 0; every other case uses the regular builder. Arrive tiles are created
        // after either one, and the drone links are set only once all tiles exist.
        if(playerInfoData.progressMissionGroupNumber == 1 && playerInfoData.progressMissionNumber == 0 && MyShared.shared().gameMode == GlobalConfig.GameMode.MissionMode)
        {
            //튜토리얼 함수
            BBDebug.Log("####### For Tutorial ##########");
            cp_tileLayer.CreateAllTileExceptArriveTileForTutorial(true, null);
        }
        else
        {
            BBDebug.Log("####### NO Tutorial ##########");
            cp_tileLayer.CreateAllTileExceptArriveTile(true, null);
        }
        cp_tileLayer.CreateArriveTile(true, null);
        cp_myDroneTilesLayer.SettingLinkBetweenDrones();
        cp_myDroneTilesLayer.CheckAndSettingBottomLinks();

        //--MyCharacter생성 AP,DEF 등등
        cp_myCharacterManager.InitMyCharacters();

        //--Oil  Skill Effect중 AP증대, DEF증대효과 세팅--   
        cp_myCharacterManager.ApplyApAndDefByAppedEffectOfDrones();

        //Set MyCharacter AP, DEF
        SetMyCharacterAPAndUI(cp_myCharacterManager.currentAP, cp_myCharacterManager.maxAP, false, 0);
        // The managers' AP and DEF, already raised by the drone effects, are shown on the UI
        // without animation before the battle starts.
        SetMyCharacterDEFAndUI(cp_myCharacterManager.currentDEF, cp_myCharacterManager.maxDEF, false, 0);

        // The character layer starts at z 0; a non-wall stage later moves it to -100, and
        // SetMyCharacterDisplay switches between the two.
        cp_myCharacterManager.transform.localPosition = new Vector3(cp_myCharacterManager.transform.position.x, cp_myCharacterManager.transform.position.y, 0);

        //-------------
        bool _exist = FileDataManager.GetPlayFirstBattle();

        //--게임 준비

        GameReady();

        MyShared.shared().isChartboostAD = true;
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// 튜토리얼에서 돌 꼴통(1스테이지하고 2스테이지 적군 용사평) 뒤에서 가리는 연출에 사용되는 함수
    /// </summary>
    /// <param name="isDisplay"></param>
    public void SetMyCharacterDisplay(bool isDisplay)
    {
        //켜고 끄고
        BBDebug.Log("###################### is Display = " + isDisplay);
        // Keeps x and y and sets z to -100 when isDisplay is true and to 0 otherwise.
        if (isDisplay == true)
        {
            cp_myCharacterManager.transform.position = new Vector3(cp_myCharacterManager.transform.position.x, cp_myCharacterManager.transform.position.y, -100f);
        }
        else
        {
            cp_myCharacterManager.transform.position = new Vector3(cp_myCharacterManager.transform.position.x, cp_myCharacterManager.transform.position.y, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    //목표 Stage로 이동한다.
    public void GameReady()
    {
        // Only starts the ready coroutine; the stage flow goes no further until GameStart is
        // called.
        StartCoroutine(ChangeTurn_ReadyProcess());
    }

    //목표  Stage에 도착!  튜토리얼전투 시작
    public void GameStart()
    {
        // Marks the game as playing and starts the first stage move; the ready coroutine only
        // shows a boost window and does not call this.
        gameState = GameState.Play;
        BBDebug.Log("GameStart");

        StartCoroutine(ChangeTurn_NextStageMove());
    }

    //게임 오버
    public void GameOver()
    {
        // Ends a mission-mode loss: input off, tiles disabled, the special-weapon window destroyed
        // if it still exists, then the fail window shown.
        SetIsMyTurn(false);

        gameState = GameState.GameOver;

        //--BackMusic Stop--
        cp_soundManager.backMusicStop();
        cp_soundManager.effectDefeat();
        cp_tileLayer.isEnableTile = false;
        
        if (cp_windowManagerForGameScene.cp_selectSpecialWpnWnd != null)
        {
            Destroy(cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.gameObject);
        }
        cp_windowManagerForGameScene.cp_missionFailWnd.Show();
    }

    //Stage Clear!
    public void StageClear()
    {
        SetIsMyTurn(false);
        // Stops the limit timer and hides the time label before the score is added. Example: with
        // 12 seconds left and 30 AP, result_point rises by 42, and the limit is then refilled to
        // maxLimitTime.
        StopTimeCountDown(true);

        spTime.gameObject.SetActive(false);
        spTime.text = string.Empty;
        isPlaying = false;

        result_point += remainLimitTime + cp_myCharacterManager.currentAP;
        remainLimitTime = maxLimitTime;

        //모든 Stage가 Clear 된 경우 Gameclear
        if (currentProgressStageNumber == totalStageThisMission)
        {
            // On the last stage, when the current number equals the stage count, gold is added to
            // the score and GameClear shows the clear window; otherwise soldier drones leave and
            // the next stage move raises the stage number.
            result_point += getGold;
            GameClear();
        }
        else
        {
            BBDebug.Log("··········· 아직 스테이지가 더 남았다  ·············");
            cp_myCharacterManager.DisappearSoldierDrones();
            if (cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.gameObject.activeSelf)
            {
                cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.Hide();
            }
            StartCoroutine(ChangeTurn_NextStageMove());
        }
    }

    //게임 클리어
    public void GameClear()
    {
        // Ends a mission-mode win: input off, victory sound, the special-weapon window destroyed
        // if it still exists, then the clear window shown.
        SetIsMyTurn(false);
        gameState = GameState.GameClear;
        BBDebug.Log("Game Clear!!");

        //--BackMusic Stop--
        cp_soundManager.backMusicStop();
        cp_soundManager.effectVictory();

        if (cp_windowManagerForGameScene.cp_selectSpecialWpnWnd != null)
        {
            Destroy(cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.gameObject);
        }
        cp_windowManagerForGameScene.cp_missionClearWnd.Show();
    }

    //게임 일시정지
    public void GamePause()
    {
        //이미 일시정지 중인경우( 홈버튼을 사용한 경우 생기는 버그 수정용 코드)
        if (gameState == GameState.GamePause)
        {
            // Without this return a second pause would overwrite previousGameStateForPause with
            // GamePause, and GameResume would then restore a paused state.
            BBDebug.Log("Already pause");
            return;
        }

        BBDebug.Log("Game Pause");
        previousGameStateForPause = gameState;
        gameState = GameState.GamePause;
        // Only the repeating countdown call is cancelled; turn coroutines already running are not
        // stopped here.
        if (isCountDownning) CancelInvoke("_CountDownLimitTime");

        //일시정지 윈도우 print
        cp_windowManagerForGameScene.cp_pauseWindow.Show();
    }

    //게임 재개
    public void GameResume()
    {
        // Restores the state saved by GamePause; remainLimitTime is unchanged because only the
        // schedule was cancelled, and the countdown resumes after one second.
        gameState = previousGameStateForPause;
        BBDebug.Log("Game Resume");
        if (isCountDownning) InvokeRepeating("_CountDownLimitTime", 1f, 1f);

        cp_windowManagerForGameScene.cp_pauseWindow.Hide();
    }


    public void GamePvpDefeat()
    {
        // The PvP result methods set the state, play the matching result sound, show the reward
        // window with false for a loss or true for a win, and destroy the special-weapon window.
        gameState = GameState.PvpDefeat;

        //--BackMusic Stop--
        cp_soundManager.backMusicStop();
        cp_soundManager.effectDefeat();

        cp_windowManagerForGameScene.cp_pvpRewardWindow.Show(false);

        Destroy(cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.gameObject);
    }


    public void GamePvpWin()
    {
        gameState = GameState.PvpWin;

        //--BackMusic Stop--
        cp_soundManager.backMusicStop();
        cp_soundManager.effectVictory();

        cp_windowManagerForGameScene.cp_pvpRewardWindow.Show(true);

        //필살기 선택창 destory시켜 버리기
        Destroy(cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.gameObject);
    }

    /// <summary>
    /// Waits one second, then shows the boss boost window when the mission is flagged as a boss
    /// mission and the normal boost window otherwise.
    /// </summary>
    public IEnumerator ChangeTurn_ReadyProcess()
    {
        stateOfTurn = StateOfTurn.ReadyProcess;

        yield return new WaitForSeconds(1f);
        PlayerInfoData playerInfo = FileDataManager.GetPlayerUserInfoData();
        if (MyShared.shared().isBossThisMission == true)
        {
            BBDebug.Log("보스가 나오는 스테이지 전에 예를 들어 시아나한테 출동볼렸을 때 카스스펠영웅선택(부스팅팝업)이 보여줘야 함");
            //보스용 영웅선택 팝업
            cp_windowManagerForGameScene.cp_selectBoostWndForBossMission.Show();
        }
        else
        {
            BBDebug.Log("전투를 준비시키기 이전에 선택창을 보여줘야함");
            //선택
            cp_windowManagerForGameScene.cp_selectBoostWnd.Show();
        }
    }

    /// <summary>
    /// Sets up one stage: boosts on stage 1, the stage banner, the new enemy with its life and
    /// special schedule, the bar layout for its type and the time limit, then after one second
    /// starts tile control.
    /// </summary>
    public IEnumerator ChangeTurn_NextStageMove()
    {
        stateOfTurn = StateOfTurn.NextStageMoveTurn;

        // The stage counter rises and the special counter resets; the label still shows the
        // previous enemy's enemy_dmg_turn until the new values are copied below.
        currentProgressStageNumber++;
        enemy_dmg_cnt = 0;
        lbEnemyDmgTurn.text = (enemy_dmg_turn - enemy_dmg_cnt).ToString();

        if (currentProgressStageNumber == 1)
        {
            lbAddAP = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("MyEnergyDefBar").FindChild("LabelOfAddAP").GetComponent<UILabel>();

            // Boosts from the selection window are applied only when entering stage 1. Example:
            // percentOfApBoost 2 gives addAp 10, added to both current and max AP and shown as
            // "(+10)"; percentOfAtkBoost 3 gives addAtk 6; percentOfDefBoost 1 gives addDef 2.
            if (cp_gameUiLayer.percentOfApBoost > 0)
            {
                addAp = cp_gameUiLayer.percentOfApBoost * 5;
                cp_myCharacterManager.currentAP += addAp;
                cp_myCharacterManager.maxAP += addAp;
                lbAddAP.text = "(+" + addAp.ToString() + ")";
                SetMyCharacterAPAndUI(cp_myCharacterManager.currentAP, cp_myCharacterManager.maxAP, false, 0);

                lbAddAP.gameObject.SetActive(true);
                // The AP bonus label is placed 10 units to the right of the AP label, plus that
                // label's x scale.
                lbAddAP.transform.position = new Vector3(cp_gameUiLayer.cp_labelOfMyAP.transform.position.x + 10f + cp_gameUiLayer.cp_labelOfMyAP.transform.localScale.x, lbAddAP.transform.position.y, lbAddAP.transform.position.z);
            }
            if (cp_gameUiLayer.percentOfAtkBoost > 0)
            {
                addAtk = cp_gameUiLayer.percentOfAtkBoost * 2;
            }
            if (cp_gameUiLayer.percentOfDefBoost > 0)
            {
                addDef = cp_gameUiLayer.percentOfDefBoost * 2;
                lbAddDef = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("MyEnergyDefBar").FindChild("AtkDefInfo").FindChild("lbAddDef").GetComponent<UILabel>();
                lbAddDef.gameObject.SetActive(true);
                lbAddDef.text = "(+" + addDef.ToString() + ")";
            }
        }

        if (currentProgressStageNumber > 1)
        {
            // From stage 2 on, a two-second wait comes before the stage banner.
            yield return new WaitForSeconds(2f);
        }

        //Stage 진행정보 갱신
        cp_gameTopDisplayLayer.SetStageNumberForDisplay(currentProgressStageNumber, totalStageThisMission);

        //Stage 번호보여주는 effect
        if (MyShared.shared().gameMode == GlobalConfig.GameMode.PvpMode)
        {
            // PvP shows "BATTLE!"; other modes show "STAGE" with the 1-based stage number.
            cp_effectManager.StartStageNumberShowEffect("BATTLE!");
        }
        else
        {
            cp_effectManager.StartStageNumberShowEffect("STAGE " + currentProgressStageNumber.ToString());
        }

        yield return new WaitForSeconds(.5f);

        //적군 Drone 1대 배치과 등장
        cp_enymyCharacterManager.CreateAndAppearEnymyCharacter(missionInfoData.kindOfMissionZone,
                                                                   missionInfoData.missionNumber,
                                                                   currentProgressStageNumber);

        PlayerInfoData playerInfo = FileDataManager.GetPlayerUserInfoData();

        //Set EnymyCharacter AP, DEF
        if (playerInfo.progressMissionGroupNumber == 1 && playerInfo.progressMissionNumber == 0 && currentProgressStageNumber == 1 && MyShared.shared().gameMode == GlobalConfig.GameMode.MissionMode)
        {
            // In mission mode with saved progress at group 1, mission 0, the enemy's life is set
            // to 5 on stage 1 and 4 on stage 2 instead of the manager's value;
            // SetEnymyCharacterAPAndUI stores it as currentLife, capped by maxLife.
            SetEnymyCharacterAPAndUI(5, cp_enymyCharacterManager.maxLife, false, 0);
        }
        else if (playerInfo.progressMissionGroupNumber == 1 && playerInfo.progressMissionNumber == 0 && currentProgressStageNumber == 2 && MyShared.shared().gameMode == GlobalConfig.GameMode.MissionMode)
        {
            SetEnymyCharacterAPAndUI(4, cp_enymyCharacterManager.maxLife, false, 0);
        }
        else
        {
            SetEnymyCharacterAPAndUI(cp_enymyCharacterManager.currentLife, cp_enymyCharacterManager.maxLife, false, 0);
        }
        // The new enemy's schedule is copied here; with dmg_turn 3 the label shows 3, and the
        // warning animation plays only when one turn is left.
        enemy_dmg_type = cp_enymyCharacterManager.dmg_type;
        enemy_dmg_turn = cp_enymyCharacterManager.dmg_turn;
        enemy_dmg_value = cp_enymyCharacterManager.dmg_value;
        lbEnemyDmgTurn.text = (enemy_dmg_turn - enemy_dmg_cnt).ToString();
        if ((enemy_dmg_turn - enemy_dmg_cnt) == 1)
        {
            animEnemyTurn.Play();
        }

        //---AtkDefInfo---
        Transform atkDefInfo = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("EnymyEnergyDefBar").FindChild("AtkDefInfo");
        // The enemy's attack and defence labels show the manager's attackPoint and defensePoint.
        UILabel lbAtk = atkDefInfo.FindChild("lbAtk").GetComponent<UILabel>();
        UILabel lbDef = atkDefInfo.FindChild("lbDef").GetComponent<UILabel>();

        lbAtk.text = cp_enymyCharacterManager.attackPoint.ToString();
        lbDef.text = cp_enymyCharacterManager.defensePoint.ToString();


        //Next Turn...
        maxLimitTime = cp_enymyCharacterManager.enymyDroneInfoSchema.time;
        BBDebug.Log(" ##### maxLimitTime = "+ maxLimitTime);
        isPlaying = true;

        string droneType = GlobalConfig.GetDroneType(cp_enymyCharacterManager.enymyDroneInfoSchema.kindOfDrone);
        // Against a "WALL" drone type the enemy bar moves inside the panel, its attack/defence
        // info is hidden, the weapon icons sit above it and the player's AP/DEF bar is hidden.
        // Other enemies show both bars, bring the character layer forward to z -100 and put the
        // icons below the enemy bar.
        if (droneType.Equals("WALL"))
        {
            //일반드론 or 보스드론 시간
            remainLimitTime = maxLimitTime;

            Transform gameuilayer = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar");
            gameuilayer.gameObject.SetActive(true);
            gameuilayer.localPosition = new Vector3(gameuilayer.position.x, gameuilayer.position.y, -500f);

            gameuilayer.FindChild("EnymyEnergyDefBar").localPosition = new Vector3(217, 915-208, 1f);
            gameuilayer.FindChild("EnymyEnergyDefBar").FindChild("LabelOfAP").localPosition = new Vector3(200, 21, 1f);
            gameuilayer.FindChild("EnymyEnergyDefBar").FindChild("AtkDefInfo").gameObject.SetActive(false);

            gameuilayer.FindChild("EnymyEnergyDefBar").FindChild("spWeaponIcon1").localPosition = new Vector3(15, 35, 0);
            gameuilayer.FindChild("EnymyEnergyDefBar").FindChild("spWeaponIcon2").localPosition = new Vector3(55, 35, 0);
            gameuilayer.FindChild("EnymyEnergyDefBar").FindChild("spWeaponIcon3").localPosition = new Vector3(95, 35, 0);

            Transform myApBar = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("MyEnergyDefBar");
            myApBar.gameObject.SetActive(false);
        }
        else
        {
            //일반드론 or 보스드론 시간
            remainLimitTime = maxLimitTime;

            Transform gameuilayer = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar");
            gameuilayer.gameObject.SetActive(true);

            cp_myCharacterManager.gameObject.SetActive(true);
            cp_myCharacterManager.transform.localPosition = new Vector3(cp_myCharacterManager.transform.localPosition.x, cp_myCharacterManager.transform.localPosition.y, -100f);

            if (MyShared.shared().is_iPhone5)
            {
                gameuilayer.FindChild("EnymyEnergyDefBar").localPosition = new Vector3(425, 1080, 1f);
                gameuilayer.FindChild("MyEnergyDefBar").localPosition = new Vector3(13, 1080, 1f);
            }
            else
            {
                gameuilayer.FindChild("EnymyEnergyDefBar").localPosition = new Vector3(425, 918, 1f);
            }
            gameuilayer.FindChild("EnymyEnergyDefBar").FindChild("LabelOfAP").localPosition = new Vector3(200, -5, 0);
            gameuilayer.FindChild("EnymyEnergyDefBar").FindChild("AtkDefInfo").gameObject.SetActive(true);

            gameuilayer.FindChild("EnymyEnergyDefBar").FindChild("spWeaponIcon1").localPosition = new Vector3(15, -35, 0);
            gameuilayer.FindChild("EnymyEnergyDefBar").FindChild("spWeaponIcon2").localPosition = new Vector3(55, -35, 0);
            gameuilayer.FindChild("EnymyEnergyDefBar").FindChild("spWeaponIcon3").localPosition = new Vector3(95, -35, 0);

            Transform myApBar = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("MyEnergyDefBar");
            myApBar.gameObject.SetActive(true);
        }

        //--게임 시작
        SetIsMyTurn(true);
        // Input is turned on one second before the tile-control coroutine starts.
        yield return new WaitForSeconds(1f);
        StartCoroutine(ChangeTurn_MyTurn_Tile_NormalControlling());
    }

    /// <summary>
    /// 내 턴시작(이펙트)
    /// 감전시키고 활성시킨 타일 점수 계산 등등등
    /// </summary>
    /// <param name="_arrayOfExceptSubBranchTiles"></param>
    /// <returns></returns>
    public IEnumerator ChangeTurn_MyTurnTileConnectEffect(List<Tile> _arrayOfExceptSubBranchTiles)
    {
        // The timer stops without refilling remainLimitTime, so a later countdown in this stage
        // continues from the seconds left.
        StopTimeCountDown(false);

        cp_soundManager.effecConctAll();
        cp_soundManager.effectBatteryman();

        stateOfTurn = StateOfTurn.MyTurn_TileConnectEffect;
        BBDebug.Log("··내 차례 ( 타일연결 ) 시퀀스 들어 갑니다~");

        //Step01.감전시킨 타일에 따라 배터리맨이 제대로 감전되어 들어오는지와 
        //       배터리맨이 "기본 감전" 형태가 아닌 "스킬발동" 형태로 제 모습을 바꾸어야 할 게 남아있는지 확인
        //       (Step01에는 이펙트가 존재하지 않는다.)
        //       감전결과가 스테이지에 영향을 끼치기 때문에 이펙트로 나타나기 전에 미리 감전처리를 먼저 해놓는다

        //Activated Batteryman
        foreach (Tile tile in _arrayOfExceptSubBranchTiles)
        {
            // Batteryman activation comes before any effect because its result drives the rest of
            // the turn: each supply tile whose bottom gate is open activates the batteryman in its
            // column, tagged with turnCount.
            if (tile.typeOfTile == Tile.TypeOfTile.SupplyTile && tile.isOpenGateBottom == true)
            {
                cp_batterymanLayer.ActivateBatteryMan((int)tile.matrixPos.x, turnCount);
            }
        }

        //not activated Batteryman 데미지를 입지 않을 시 콤보 증가를 해제한다
        for (int batterymanIndex = 0; batterymanIndex < 6; batterymanIndex++)
        {
            // Six batterymen are checked; any that is not active loses its combo count and combo
            // label this turn.
            BatteryMan midBatteryman = cp_batterymanLayer.arrayOfBatteryMan[batterymanIndex];
            if (midBatteryman.stateOfBatteryman != BatteryMan.StateOfBatteryMan.Active)
            {
                midBatteryman.comboCount = 0;
                midBatteryman.cp_labelOfComboCount.text = string.Empty;
            }
        }


        //Step02.타일 점등결과가 나온 타일들을 제외하고 다른 타일들은 어두워지는 연출을 합니다----
        List<Tile> arrayOfAllTiles = cp_tileLayer.GetAllTiles();
        BBActionForTime fadeTo;

        foreach (Tile tile in arrayOfAllTiles)
        {
            //부속 타일이거나 점등되지 않은 타일은 어두워진다.
            //활성화 된 타일은 위치는 이미 계산이 끝난상태
            if (tile.isSubBranch == true || tile.powerState == Tile.PowerState.Off)
            {
                // Sub-branch tiles and unlit tiles fade to 0.4 alpha over 0.2 seconds; the
                // coroutine then waits 0.8 seconds before lighting the connected tiles.
                fadeTo = cp_ActionManager.BBAction_FadeTo(tile.gameObject, 0.4f,
                                                            0.2f, 0, BBActionManager.BBActionGraphicType.TOOLKIT_2D);
                fadeTo.RunAction();
            }
        }
        yield return new WaitForSeconds(0.8f);


        //Step023-타일 점등 상태 변화
        foreach (Tile tile in _arrayOfExceptSubBranchTiles)
        {
            tile.SetPowerState(Tile.PowerState.On);
        }
        List<Tile> arrayOfAllArriveTiles = cp_tileLayer.GetAllArriveTiles();

        //Step03.활성화된 타일과 드론의 포지션을 비교. 좌표와 타입이 일치하면 드론을 활성화시킨다
        for (int arrayOfArriveTileIndex = 0; arrayOfArriveTileIndex < arrayOfAllArriveTiles.Count; arrayOfArriveTileIndex++)
        {
            // Arrive tiles are taken in list order and the index is cast to
            // DroneTile.AttackTeamPos, so the list order has to match the enum order; a lit arrive
            // tile activates the drone tile at that position.
            Tile onArriveTile = arrayOfAllArriveTiles[arrayOfArriveTileIndex];

            if (onArriveTile.powerState == Tile.PowerState.On)
            {
                cp_myDroneTilesLayer.ChangeDroneTileState((DroneTile.AttackTeamPos)arrayOfArriveTileIndex, DroneTile.StateOfDroneTile.Activated);
            }
        }

        // Counted after the activation loop above, so it includes this turn's batterymen.
        int activatedBatterymanCount = cp_batterymanLayer.GetActivatedBatterymanList().Count;

        //나의 턴 파워타일 활성화 개수
        int connectedTileCount = 0;

        //Step04.점등된 타일에 차례대로 점등 이펙트를 실행.
        //시간차는 역동적인 느낌에 부합하도록 조절.
        //시간 단축을 0.3 -> 0.2로 조절
        int sero = 0;
        int garo = 0;
        // The board is swept one row (sero) at a time across all columns (garo), 0.2 seconds per
        // row; each lit tile gets a star effect and adds one to connectedTileCount.
        while (sero < GlobalConfig.TILESET_SERO_COUNT)
        {
            garo = 0;
            while (garo < GlobalConfig.TILESET_GARO_COUNT)
            {
                Tile powerOnTile = cp_tileLayer.GetTileWithMatrix(new Vector2(garo, sero));

                if (powerOnTile.powerState == Tile.PowerState.On)
                {
                    //tile for tile 이펙트 처리
                    Vector3 effectpos = powerOnTile.transform.localPosition + new Vector3(0, 0, -100);
                    cp_effectManager.StartTileComboStarEffect(effectpos);

                    connectedTileCount++;
                }
                garo++;
            }


            //배터리맨이 2명 이상 나온경우에만 CrossLineEffect
            if (activatedBatterymanCount >= 2)
                if (activatedBatterymanCount > sero + 1)
                {
                    // Combo letters need two or more activated batterymen and appear after each
                    // row while the count exceeds the row number plus one. Example: 3 batterymen
                    // show combo 1 after row 0 and combo 2 after row 1, and nothing after that.
                    int comboCount = sero+1;
                    cp_effectManager.StartComboLetterEffect(comboCount);
                    cp_soundManager.effectCombo(comboCount);
                }

            cp_soundManager.effectTileConnectStarEffect(sero + 1);
            
            yield return new WaitForSeconds(0.2f);
            sero++;
        }

        BBDebug.Log("############### Connected Tile Count : " + connectedTileCount);
        BBDebug.Log("############### Battery Connect Count : " + activatedBatterymanCount);

        // Gold gained is lit tiles times activated batterymen. Example: 8 lit tiles and 2
        // batterymen add 16 gold; with no batteryman active nothing is added.
        getGold = (connectedTileCount * activatedBatterymanCount) + getGold;
        cp_gameTopDisplayLayer.SetGoldAmt(getGold.ToString());

        //Step05.연결완료된 타일수와 감전된 배터리맨의 수를 계산하여 결과전달 
        //시간 단축을 1 -> 0.3으로 조절
        yield return new WaitForSeconds(0.3f);
        // The attack effect runs as its own coroutine after a 0.3-second pause; this coroutine
        // ends without waiting for it.
        StartCoroutine(ChangeTurn_MyTurn_AttackEffect());
    }

    public IEnumerator ChangeTurn_MyTurn_Tile_NormalControlling()
    {
        SetIsMyTurn(true);

        // Raised before the no-move check, so a skipped turn is counted too.
        turnCount++;

        // When the player's side is locked, this turn only clears the leader's lock and exits;
        // drone tiles, batterymen and stateOfTurn are left as they were.
        if (cp_myCharacterManager.isNoMoveThisTurn)
        {
            BBDebug.Log("움직일 타일이 없구나!  상성이 들어오는군");
            SetNoMoveStateClearMyCharacterAndDrone(DroneTile.AttackTeamPos.LeaderDronePos);
            yield break;
        }
        else
        {
            BBDebug.Log("모든 종류 타일을 활성화되지 않은 일반적인 상태로 초기화해야한다");
            //모든 종류 타일을 활성화되지 않은 일반적인 상태로 초기화해야한다

            foreach (DroneTile droneTile in cp_myDroneTilesLayer.arrayOfDroneTiles)
            {
                // Drones activated last turn go back to Normal; drones in ImpossibleActivate stay
                // locked.
                if (droneTile.stateOfDrone == DroneTile.StateOfDroneTile.Activated)
                {
                    droneTile.ChangeDroneTileState(DroneTile.StateOfDroneTile.Normal);
                }
            }


            //교차파워 등장을 위해 
            cp_batterymanLayer.InitBatteryMans_ForStartMyTurn();

            //stateOfTurn 변경
            stateOfTurn = StateOfTurn.MyTurn_Tile_NormalControlling;
            BBDebug.Log("··내 차례 ( 플레이어 타일조종 ) 시퀀시 들어 갑니다~");

        }

        // Wall enemies keep the war field in puzzle mode with the flag false; other enemies use
        // true.
        string droneType = GlobalConfig.GetDroneType(cp_enymyCharacterManager.enymyDroneInfoSchema.kindOfDrone);
        if (droneType.Equals("WALL"))
        {
            cp_gameTopDisplayLayer.ChangeOfWarFiledMode(WarFiled.ModeOfDisplay.Puzzle, false);
        }
        else
        {
            cp_gameTopDisplayLayer.ChangeOfWarFiledMode(WarFiled.ModeOfDisplay.Puzzle, true);
        }
    }

    /// <summary>
    /// 내차례(공격 이펙트)
    /// :StartAttackMotion01,02,3 -> End Of StartAttackMotionAfterEvaluate02Coroutine에서 부르는 함수
    /// </summary>
    /// <returns></returns>
    public IEnumerator ChangeTurn_MyTurn_AttackEffect()
    {
        // The player's attack: compute stats, show the special-weapon window, reshuffle the tiles,
        // hit the enemy once or twice, clear soldier locks, then end the stage or return to tile
        // control.
        SetIsMyTurn(false);

        //Step01. 활성화 타일 점수 계산
        stateOfTurn = StateOfTurn.MyTurn_AttackEffect;

        //드론 활성화 계산
        //AtkDefInfo 정보 셋팅

        BBDebug.Log("역시 전차형전차 공격쬐끔받겠다");
        //아니꼽게버틴다면 적에게 공격하여 데미지를 입힌다.

        //적 적이 몬스터 드론이나 보스인지, 방어류 벽 드론인지 체크
        string droneType = GlobalConfig.GetDroneType(cp_enymyCharacterManager.enymyDroneInfoSchema.kindOfDrone);
        bool isAttackSuccess = true;
        bool isActivateCritical = false;

        // Attack and defence are summed over the drone tiles active now; defence is reduced by
        // my_def_custom and floored at 0. Example: tile defence 4 with my_def_custom 5 gives
        // myTotalDef 0.
        myAtkDamage = cp_myDroneTilesLayer.GetTotalAtkValueByCurrentActivateDroneTiles();
        myTotalDef = cp_myDroneTilesLayer.GetTotalDefValueByCurrentActivateDroneTiles() - my_def_custom;
        if (myTotalDef < 0)
        {
            myTotalDef = 0;
        }

        atkDefInfo = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("MyEnergyDefBar").FindChild("AtkDefInfo");
        lbAtk = atkDefInfo.FindChild("lbAtk").GetComponent<UILabel>();
        lbAddAtk = atkDefInfo.FindChild("lbAddAtk").GetComponent<UILabel>();
        UILabel lbDef = atkDefInfo.FindChild("lbDef").GetComponent<UILabel>();
        // The labels show totals that include the flat bonuses: myAtkDamage 12 with addAtk 2 shows
        // 14, with "+2" on the bonus label.
        if (addAtk > 0)
        {
            lbAddAtk.text = "+" + addAtk.ToString() + string.Empty;
        }
        lbAtk.text = (myAtkDamage + addAtk).ToString();
        lbDef.text = (myTotalDef + addDef).ToString();

        BBDebug.Log("적에게 날리려는 내 현재공격력의 dmg : " + myAtkDamage + ", def = " + myTotalDef);

        //왼 , 오 드런타일 연결처리
        if (droneType.Equals("WALL"))
        {
            cp_gameTopDisplayLayer.ChangeOfWarFiledMode(WarFiled.ModeOfDisplay.Puzzle, false);
        }
        else
        {
            cp_gameTopDisplayLayer.ChangeOfWarFiledMode(WarFiled.ModeOfDisplay.War, true);
        }
        cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.Show();
        // ChangeAllTiles gets a callback that rebuilds the drone links, bottom links and
        // batteryman links after the tiles change.
        cp_tileLayer.ChangeAllTiles(() =>
        {
            cp_myDroneTilesLayer.SettingLinkBetweenDrones();
            cp_myDroneTilesLayer.CheckAndSettingBottomLinks();
            cp_myDroneTilesLayer.CheckAndSettingBatterymanLinks();
        });

        //석삼족오 예외처리
        if (droneType.Equals("WALL"))
        {
        }
        else
        {
            //공격형 드론이 등장하는 코딩 
            yield return new WaitForSeconds(.1f);
            BBDebug.Log("내가 제안하는 패턴 : " + cp_myDroneTilesLayer.GetAttackSetType());
            // Against non-wall enemies, after 0.1 seconds the soldier drones appear unless the
            // attack set is a leader solo attack.
            if (cp_myDroneTilesLayer.GetAttackSetType() != MyDroneTilesLayer.TeamAttackSetType.LeaderDroneSoloAttack)
            {
                cp_myCharacterManager.AppearActivatedSoldierDrones();
            }
        }

        //크리티컬이 입력되어 있다면 2배
        if (isActivateCritical == true)
        {
            myAtkDamage = Mathf.CeilToInt(myAtkDamage * DF.CriticalAtk_Bet_Rate);
        }

        //상대의 방어력과 내 공격력을 비교
        int enymyTotalAP = cp_enymyCharacterManager.currentLife;
        int enymyTotalDEF = cp_enymyCharacterManager.currentDEF;

        // Damage is attack plus bonus minus the enemy's defence, floored at 0, and is taken from
        // its life, floored at 0. Example: 12 + 2 - 5 gives 9, so life 20 becomes 11; against
        // defence 20 the hit deals 0.
        int _dmg = myAtkDamage + addAtk - enymyTotalDEF;
        if(_dmg <= 0)
        {
            _dmg = 0;
        }
        //used attack in case of RCV
        lastAttack = myAtkDamage;

        enymyTotalAP -= _dmg;
        if (enymyTotalAP < 0)
        {
            enymyTotalAP = 0;
        }
        BBDebug.Log("나나 내성공격력 방어력이 가증치 제외 가증치 압박 Damage :" + myAtkDamage + "   EnymyDEF : " + enymyTotalDEF + "  EnymyAP : "+enymyTotalAP);


        //석삼족오 나올 경우 예외 처리
        bool isWall = false;
        if(droneType.Equals("WALL"))
        {
            isWall = true;
        }

        if (isAttackSuccess == true)
        {
            BBDebug.Log("공격성공쬐금 했다");
            DroneTile leaderDroneTile = cp_myDroneTilesLayer.GetLeaderDroneTile();

            cp_myCharacterManager.StartAttackMotionNormal();

            // Wall enemies are hit with the PhotonTower effect, other enemies with the leader
            // drone's weapon id.
            if (isWall)
            {
                cp_effectManager.StartAttackEffectWithWeaponKindOf(GlobalConfig.WeaponKindOf.PhotonTower, true, null, isWall);
            }
            else
            {
                cp_effectManager.StartAttackEffectWithWeaponKindOf(leaderDroneTile.droneInfoData.wp_id, true, null, isWall);
            }

            //적군에게 AP 표시
            SetEnymyCharacterAPAndUI(enymyTotalAP, cp_enymyCharacterManager.maxLife, true, 0.0f);
            // The new life goes into the enemy manager and UI before the hit animation, so the
            // death check further down reads the updated value.
            SetEnymyCharacterDEFAndUI(enymyTotalDEF, cp_enymyCharacterManager.maxDEF, true, 0.0f);

            yield return new WaitForSeconds(0.3f);
            cp_enymyCharacterManager.StartReceiveAttackking();

            //데미지 출력
            cp_effectManager.StartLetterEffect(_dmg.ToString(),
                new Vector3(400, 750, -150),
                new Color(1.0f, 0.0f, 0.0f, 1.0f));

            yield return new WaitForSeconds(1.3f);

            //더블어택이냐?
            if (doubleAttack==2)
            {
                //상대의 방어력과 내 공격력을 비교
                enymyTotalAP = cp_enymyCharacterManager.currentLife;
                // The second hit is computed from the enemy's life and defence after the first
                // hit. Example: after 20 drops to 11, another 9 leaves 2.
                enymyTotalDEF = cp_enymyCharacterManager.currentDEF;

                _dmg = myAtkDamage + addAtk - enymyTotalDEF;
                if (_dmg <= 0)
                {
                    _dmg = 0;
                }
                enymyTotalAP -= _dmg;
                if (enymyTotalAP < 0)
                {
                    enymyTotalAP = 0;
                }
                //stsrt second attack motion
                cp_myCharacterManager.StartAttackMotionNormal();

                if (isWall)
                {
                    cp_effectManager.StartAttackEffectWithWeaponKindOf(GlobalConfig.WeaponKindOf.PhotonTower, true, null, isWall);
                }
                else
                {
                    cp_effectManager.StartAttackEffectWithWeaponKindOf(leaderDroneTile.droneInfoData.wp_id, true, null, isWall);
                }

                //적군에게 AP 표시
                SetEnymyCharacterAPAndUI(enymyTotalAP, cp_enymyCharacterManager.maxLife, true, 0.0f);
                SetEnymyCharacterDEFAndUI(enymyTotalDEF, cp_enymyCharacterManager.maxDEF, true, 0.0f);

                yield return new WaitForSeconds(0.3f);
                cp_enymyCharacterManager.StartReceiveAttackking();

                //데미지 출력
                cp_effectManager.StartLetterEffect(_dmg.ToString(),
                    new Vector3(400, 750, -150),
                    new Color(1.0f, 0.0f, 0.0f, 1.0f));

                yield return new WaitForSeconds(1.3f);

                //reset valiable and Weapon skill icon status
                doubleAttack = 0;
                // Icon 1 on the player's bar marks the armed double attack and is hidden once it
                // has been used.
                transformMyWeaponIcon1.gameObject.SetActive(false);
            }
        }
        else
        {
            //망했군?
            BBDebug.Log("아깝다 빗나갔다");
            cp_myCharacterManager.StartAttackMotionWithAttackFail();
            yield return new WaitForSeconds(1.5f);
        }

        BBDebug.Log("***활성화 타일로 체력 회복계산은 바뀐 로직으로 전부 폐기***");
        int amountOfApHeal = 0;
        int amountOfDefHeal = 0;

        // not use !
        if (amountOfApHeal > 0)
        {
            MyCharacterApUpForHealling(amountOfApHeal);
            yield return new WaitForSeconds(1.0f);
        }
        if (amountOfDefHeal > 0)
        {
            MyCharacterDefUpForHealling(amountOfDefHeal);
            yield return new WaitForSeconds(1.0f);
        }


        // All five soldier positions are unlocked after the attack; the leader is unlocked at the
        // start of the next tile-control turn instead.
        BBDebug.Log("언르크가 활성화되어서 다음턴에는 타일조종탈출을 보자구나");
        //언르크를 제외한 동료 캐릭터 다 해제
        SetNoMoveStateClearMyCharacterAndDrone(DroneTile.AttackTeamPos.AttackDrone1);
        SetNoMoveStateClearMyCharacterAndDrone(DroneTile.AttackTeamPos.AttackDrone2);
        SetNoMoveStateClearMyCharacterAndDrone(DroneTile.AttackTeamPos.AttackDrone3);
        SetNoMoveStateClearMyCharacterAndDrone(DroneTile.AttackTeamPos.AttackDrone4);
        SetNoMoveStateClearMyCharacterAndDrone(DroneTile.AttackTeamPos.AttackDrone5);

        //상대의 피가 0일 때  죽음
        if (cp_enymyCharacterManager.currentLife <= 0)
        {
            // A dead enemy ends the coroutine here, going to StageClear in mission mode or
            // GamePvpWin in PvP, so the SetIsMyTurn(true) at the end is not reached.
            BBDebug.Log("역시 퍼펙트함 너무좋아~");
            cp_enymyCharacterManager.StartDeathEffect();
            yield return new WaitForSeconds(1f);

            //StageClear
            if (MyShared.shared().gameMode == GlobalConfig.GameMode.MissionMode)
            {
                StageClear();
            }
            else if (MyShared.shared().gameMode == GlobalConfig.GameMode.PvpMode)
            {
                GamePvpWin();
            }
            yield break;
        }
        //게임 오버 되지 않았던 경우 턴 진행한다.
        else
        {
            //공격종류 드론들 사라지기
            cp_myCharacterManager.DisappearSoldierDrones();

            yield return new WaitForSeconds(0.5f);

            // EnemyDefZero's timer drops by one after each player attack the enemy survives; at
            // zero the saved defence returns to currentDEF and the icon is hidden. Example:
            // tmpTurn 2 keeps the enemy at 0 defence for two attacks.
            if (cp_enymyCharacterManager.tmpTurn > 0)
            {
                cp_enymyCharacterManager.tmpTurn--;

                if (cp_enymyCharacterManager.tmpTurn <= 0)
                {
                    cp_enymyCharacterManager.tmpTurn = 0;
                    cp_enymyCharacterManager.currentDEF = cp_enymyCharacterManager.tmpDEF;
                    cp_enymyCharacterManager.tmpDEF = 0;

                    transformEnemyWeaponIcon1.gameObject.SetActive(false);
                }
            }
            // The next tile-control turn starts as a new coroutine; the enemy attack turn is not
            // entered from here.
            StartCoroutine(ChangeTurn_MyTurn_Tile_NormalControlling());

            //필살기 선택창 destory시켜 버리기
            if (cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.gameObject.activeSelf)
            {
                BBDebug.Log("//필살기선택창 사라져라~");
                cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.Hide();
            }
        }

        // Reached only when the enemy survives.
        SetIsMyTurn(true);
    }

    /// <summary>
    /// 적의 턴(공격 이펙트)
    /// </summary>
    /// <returns></returns>
    IEnumerator ChangeTurn_EnymyAttackTurn()
    {
        // The enemy's turn: refill the limit, skip the attack for a wall enemy or a locked enemy,
        // otherwise hit the player, twice when armed, advance the special-attack counter, then
        // check for the player's death or go back to tile control.
        SetIsMyTurn(false);

        //Step01...경고음악 재생 후 경고 메시지 스킵
        stateOfTurn = StateOfTurn.EnymyAttackTurn;

        //Step02..
        remainLimitTime = maxLimitTime;

        //왼 , 오 드런타일 연결처리
        cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.Show();

        //석삼족오 예외처리
        string droneType = GlobalConfig.GetDroneType(cp_enymyCharacterManager.enymyDroneInfoSchema.kindOfDrone);
        // Wall enemies never attack; the turn goes straight back to tile control.
        if (droneType.Equals("WALL"))
        {
            StartCoroutine(ChangeTurn_MyTurn_Tile_NormalControlling());

            //필살기 선택창 destory시켜 버리기
            if (cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.gameObject.activeSelf)
            {
                BBDebug.Log("//필살기선택창 사라져라~");
                cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.Hide();
            }
            yield break;
        }

        //상대의 로직은 AttackTeam 로직에 따르지 않고
        //Tile 자체에 제한을 걸게 된다.
        if (cp_enymyCharacterManager.isNoMoveThisTurn)
        {
            // A locked enemy loses this turn, and its lock is cleared for the next one.
            BBDebug.Log("언르크 음성이 들리는군!  My Puzzle Controll 단계로 돌아가자");

            //Next My Turn
            StartCoroutine(ChangeTurn_MyTurn_Tile_NormalControlling());


            SetNoMoveStateClearEnymyCharacter();

            //필살기 선택창 destory시켜 버리기
            if (cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.gameObject.activeSelf)
            {
                BBDebug.Log("//필살기선택창 사라져라~");
                cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.Hide();
            }
            yield break;
        }


        bool isAttackSuccess = true;
        bool isActivateCritical = false;

        int enymyAtkDamage = cp_enymyCharacterManager.enymyDroneInfoSchema.dmg;
        BBDebug.Log("쿠르켄의 공격력 : " + enymyAtkDamage);
        int userRemainAP = cp_myCharacterManager.currentAP;
        // Damage is enemy attack plus its bonus minus the player's defence and defence bonus,
        // floored at 0. Example: 10 + 0 - 4 - 2 gives 4, so 30 AP becomes 26;
        // SetMyCharacterAPAndUI writes the result during the hit sequence.
        int _dmg = enymyAtkDamage + addAtkEnemy - myTotalDef - addDef;
        if (_dmg <= 0)
        {
            _dmg = 0;
        }

        userRemainAP -= _dmg;
        if (userRemainAP < 0)
        {
            userRemainAP = 0;
        }
        BBDebug.Log("적의 공격력 " + enymyAtkDamage+"가 들어와서 나의 Remain AP:"+userRemainAP);



        if (isAttackSuccess == true)
        {
            if (isActivateCritical == true)
            {
                BBDebug.Log("크리쬐가 터졌다");

                BBDebug.Log("무기정보 :"+cp_enymyCharacterManager.enymyDroneInfoSchema.wp_id);

                cp_enymyCharacterManager.StartAttackMotionWithCriticalSteam();
                yield return new WaitForSeconds(0.3f);
                if (droneType.Equals("WALL"))
                {
                    cp_effectManager.StartCriticalRedLinesMoveEffect(0.0f, true);
                }
                else
                {
                    cp_effectManager.StartCriticalRedLinesMoveEffect(0.0f, false);
                }


                cp_effectManager.StartAttackEffectWithWeaponKindOf(cp_enymyCharacterManager.enymyDroneInfoSchema.wp_id, false, null, isWall:false);

                //나에게 AP 표시
                SetMyCharacterAPAndUI(userRemainAP, cp_myCharacterManager.maxAP, true, 0.0f);

                yield return new WaitForSeconds(0.3f);

                cp_myCharacterManager.StartReceiveAttackkingMotion();

                //데미지 출력
                cp_effectManager.StartLetterEffect(enymyAtkDamage.ToString(),
                    new Vector3(170, 750, -150),
                    new Color(1.0f, 0.0f, 0.0f, 1.0f));

                yield return new WaitForSeconds(1.5f);
            }
            else
            {
                BBDebug.Log("유유유유인유유 기본");

                BBDebug.Log("무기정보 :" + cp_enymyCharacterManager.enymyDroneInfoSchema.wp_id);


                cp_enymyCharacterManager.StartAttackMotionNormal();
                yield return new WaitForSeconds(0.3f);
                cp_effectManager.StartAttackEffectWithWeaponKindOf(cp_enymyCharacterManager.enymyDroneInfoSchema.wp_id, false, null, isWall:false);

                //나에게 AP 표시
                SetMyCharacterAPAndUI(userRemainAP, cp_myCharacterManager.maxAP, true, 0.0f);

                yield return new WaitForSeconds(0.3f);

                cp_myCharacterManager.StartReceiveAttackkingMotion();

                //데미지 출력
                cp_effectManager.StartLetterEffect(_dmg.ToString(),
                    new Vector3(170, 750, -150),
                    new Color(1.0f, 0.0f, 0.0f, 1.0f));

                yield return new WaitForSeconds(1.5f);

                //---Double Attack---
                if (doubleAttackEnemy == 2)
                {
                    // An armed enemy double attack takes the same damage again from the AP already
                    // reduced, floored at 0, then clears the flag and hides enemy icon 3.
                    cp_enymyCharacterManager.StartAttackMotionNormal();
                    yield return new WaitForSeconds(0.3f);
                    cp_effectManager.StartAttackEffectWithWeaponKindOf(cp_enymyCharacterManager.enymyDroneInfoSchema.wp_id, false, null, isWall: false);

                    //나에게 AP 표시
                    userRemainAP -= _dmg;
                    if (userRemainAP < 0)
                    {
                        userRemainAP = 0;
                    }
                    SetMyCharacterAPAndUI(userRemainAP, cp_myCharacterManager.maxAP, true, 0.0f);

                    yield return new WaitForSeconds(0.3f);

                    cp_myCharacterManager.StartReceiveAttackkingMotion();

                    //데미지 출력
                    cp_effectManager.StartLetterEffect(_dmg.ToString(),
                        new Vector3(170, 750, -150),
                        new Color(1.0f, 0.0f, 0.0f, 1.0f));

                    yield return new WaitForSeconds(1.5f);

                    //reset valiable and Weapon skill icon status
                    doubleAttackEnemy = 0;
                    transformEnemyWeaponIcon3.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            //망했군?
            BBDebug.Log("아깝다 빗나갔다");
            cp_enymyCharacterManager.StartAttackMotionWithAttackFail();

            yield return new WaitForSeconds(1.5f);
        }

        //----enymy--------------
        enemy_dmg_cnt++;
        // Each enemy turn counts toward the special; the label shows turns left and the warning
        // plays only with one left. Example with enemy_dmg_turn 3: after turns 1 and 2 the label
        // shows 2 and 1; after turn 3 the counter wraps to 0, the label shows 3 and the special
        // fires.
        lbEnemyDmgTurn.text = (enemy_dmg_turn - enemy_dmg_cnt).ToString();

        if ((enemy_dmg_turn - enemy_dmg_cnt) == 1)
        {
            animEnemyTurn.Play();
        }
        else
        {
            animEnemyTurn.Stop();
        }

        if (enemy_dmg_cnt >= enemy_dmg_turn)
        {
            enemy_dmg_cnt = 0;
            lbEnemyDmgTurn.text = (enemy_dmg_turn - enemy_dmg_cnt).ToString();
            if ((enemy_dmg_turn - enemy_dmg_cnt) == 1)
            {
                animEnemyTurn.Play();
            }
            else
            {
                animEnemyTurn.Stop();
            }

            BBDebug.Log(" ########## result = " + ((float)cp_enymyCharacterManager.maxLife / (float)cp_enymyCharacterManager.currentLife));
            // For the DarkSpace10_Leader_Crux drone the special depends on its life ratio: at half
            // or more it becomes MessedImmortalBody with value 50, below half MessedIntruduction,
            // which the switch runs as an ATOM special. Example: 30 of 50 life is 0.6, 20 of 50 is
            // 0.4.
            if (cp_enymyCharacterManager.enymyDroneInfoSchema.kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace10_Leader_Crux)
            {
                if (((float)cp_enymyCharacterManager.currentLife / (float)cp_enymyCharacterManager.maxLife) >= 0.5f)
                {
                    enemy_dmg_type = (int)GlobalConfig.YEHWATypeForSpecial.MessedImmortalBody;
                    enemy_dmg_value = 50;
                }
                else
                {
                    enemy_dmg_type = (int)GlobalConfig.YEHWATypeForSpecial.MessedIntruduction;
                }
            }

            // The stored type is matched against enum values cast to int, and a type with no case
            // does nothing. BONK, ACHO and ATOM use the enemy-side special damage, NOCTL locks a
            // random soldier drone, ATKUP adds enemy_dmg_value to the enemy's attack bonus, RCV2
            // heals the enemy by that percentage, ENMDEFZERO sets my_def_custom, ENMATKDN lowers
            // addAtk by 3 and ADDDMG arms the enemy double attack.
            switch (enemy_dmg_type)
            {
                case (int)GlobalConfig.SpecialWeaponType.BONK:
                    Bonk(false, GlobalConfig.BONK_DMG_RATE);
                    break;
                case (int)GlobalConfig.SpecialWeaponType.NOCTL:
                    NOCTL(false);
                    break;
                case (int)GlobalConfig.SpecialWeaponType.ATKUP:
                    AtkUpEnemy(enemy_dmg_value);
                    break;
                case (int)GlobalConfig.SpecialWeaponType.RCV2:
                    RCV2(enemy_dmg_value);
                    break;
                case (int)GlobalConfig.SpecialWeaponType.ENMDEFZERO:
                    UserDefZero();
                    break;
                case (int)GlobalConfig.SpecialWeaponType.ENMATKDN:
                    AtkDown(3);
                    break;
                case (int)GlobalConfig.SpecialWeaponType.ACHO:
                    ACHO(false, GlobalConfig.ACHO_DMG_RATE);
                    break;
                case (int)GlobalConfig.SpecialWeaponType.ADDDMG:
                    DoubleAttackEnemy();
                    break;
                case (int)GlobalConfig.YEHWATypeForSpecial.MessedIntruduction:
                    ATOM(false, GlobalConfig.ATOM_DMG_RATE);
                    break;

            }
        }
        //--------------------------
        //나의 AP가 0일 경우  GameOver
        if (cp_myCharacterManager.currentAP <= 0)
        {
            // Reads the manager's AP, which the hits and any special above have already updated; a
            // player at 0 ends in GameOver in mission mode or GamePvpDefeat in PvP.
            BBDebug.Log("역시 퍼펙트함 너무좋아~");
            cp_myCharacterManager.StartDeathEffect();
            yield return new WaitForSeconds(0.5f);

            //---Game Over
            if (MyShared.shared().gameMode == GlobalConfig.GameMode.MissionMode)
            {
                GameOver();
            }
            else if (MyShared.shared().gameMode == GlobalConfig.GameMode.PvpMode)
            {
                GamePvpDefeat();
            }
        }
        //게임 오버 되지 않았던 경우 턴 진행한다.
        else
        {
            //DEBUG detect 
            if (cp_myCharacterManager.currentAP <= 0)
            {
                BBDebug.Log("역시 퍼펙트함 너무좋아~");
                cp_myCharacterManager.StartDeathEffect();
                yield return new WaitForSeconds(0.5f);

                cp_enymyCharacterManager.StartJoyJumpingEffect(-1);
                yield return new WaitForSeconds(1.0f);

                //---Game Over
                if (MyShared.shared().gameMode == GlobalConfig.GameMode.MissionMode)
                {
                    GameOver();
                }
                else if (MyShared.shared().gameMode == GlobalConfig.GameMode.PvpMode)
                {
                    GamePvpDefeat();
                }
                yield break;
            }
            //DEBUG detect 

            //필살기 선택창 destory시켜 버리기
            if (cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.gameObject.activeSelf)
            {
                BBDebug.Log("//필살기선택창 사라져라~");
                cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.Hide();
            }

            //내 턴으로 복귀
            StartCoroutine(ChangeTurn_MyTurn_Tile_NormalControlling());
            //필살기 선택창 destory시켜 버리기
            cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.Hide();
        }
    }

    /// <summary>
    /// 제한 시간 초과, 내 캐릭터의 턴을 넘긴다. 대신 내 캐릭터는 파워 타일을 점등하지 못한 상태로 턴이 넘어간다.
    /// </summary>
    /// <returns></returns>
    IEnumerator ChangeTurn_TimeOut()
    {
        // Timeout: the war-field mode and special window are set as in an attack, the tiles
        // reshuffle after 0.5 seconds with only drone links rebuilt, a failed-attack motion plays,
        // and the enemy attack turn follows.
        stateOfTurn = StateOfTurn.TimeOut;

        string droneType = GlobalConfig.GetDroneType(cp_enymyCharacterManager.enymyDroneInfoSchema.kindOfDrone);
        if (droneType.Equals("WALL"))
        {
            cp_gameTopDisplayLayer.ChangeOfWarFiledMode(WarFiled.ModeOfDisplay.Puzzle, false);
        }
        else
        {
            cp_gameTopDisplayLayer.ChangeOfWarFiledMode(WarFiled.ModeOfDisplay.War, true);
        }

        cp_windowManagerForGameScene.cp_selectSpecialWpnWnd.Show();

        yield return new WaitForSeconds(.5f);

        cp_tileLayer.ChangeAllTiles(() =>
        {
            cp_myDroneTilesLayer.SettingLinkBetweenDrones();
        });

        BBDebug.Log("아깝다 빗나갔다");
        cp_myCharacterManager.StartAttackMotionWithAttackFail();

        yield return new WaitForSeconds(1.5f);

        StartCoroutine(ChangeTurn_EnymyAttackTurn());
    }

    /// <summary>
    /// 스테이지를 만족시킨 경우. (이펙트)
    /// </summary>
    /// <returns></returns>
    IEnumerator ChangeTurn_ClearStage()
    {
        stateOfTurn = StateOfTurn.ClearStage;

        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// 게임 시작시에만 사용되는 타이머처럼 동작하여 StartTimeCountDown를 호출
    /// </summary>
    public void StartCountDown()
    {
        // Guards against scheduling a second repeating countdown while one runs, and against
        // starting one when no stage is in play.
        if (isPlaying && !isCountDownning)
        {
            StartTimeCountDown();
        }
    }

    /// <summary>
    /// 주어진 시간 만큼 카운트 다운
    /// </summary>
    public void StartTimeCountDown()
    {
        // Shows and plays the sandglass, shows the time label and calls _CountDownLimitTime every
        // second after a one-second delay; remainLimitTime is not refilled here.
        isCountDownning = true;

        tk2dSpriteAnimator sandglass = cp_gameUiLayer.gameObject.transform.Find("Sandglass_anim").GetComponent<tk2dSpriteAnimator>();
        sandglass.gameObject.SetActive(true);
        sandglass.Play();

        if (spTime == null)
            spTime = cp_gameUiLayer.gameObject.transform.Find("spTime").GetComponent<UILabel>();

        spTime.gameObject.SetActive(true);

        BBDebug.Log("####################   remainLimitTime : " + remainLimitTime);
        InvokeRepeating("_CountDownLimitTime", 1f, 1f);
    }

    /// <summary>
    /// Cancels the repeating countdown and hides the sandglass; the time label and remainLimitTime
    /// are left as they are.
    /// </summary>
    public void StopTimeCountDown(bool isFinish)
    {
        isCountDownning = false;
        CancelInvoke("_CountDownLimitTime");
        BBDebug.Log("###############STOP");
        tk2dSpriteAnimator sandglass = cp_gameUiLayer.gameObject.transform.Find("Sandglass_anim").GetComponent<tk2dSpriteAnimator>();
        sandglass.Stop();
        sandglass.gameObject.SetActive(false);
    }

    void _CountDownLimitTime()
    {
        // Each call removes one second and updates the label. At exactly zero the countdown stops:
        // a wall enemy ends the game with GameOver, any other enemy gets its attack turn with the
        // limit refilled first. Example: starting from 3, the calls show 2, 1, 0 and the third one
        // ends the turn.
        remainLimitTime--;
        spTime.text = remainLimitTime.ToString();

        if (remainLimitTime == 0)
        {
            CancelInvoke("_CountDownLimitTime");
            BBDebug.Log("#######시간초과ㅏㅏ~  Game over");
            isCountDownning = false;
            
            tk2dSpriteAnimator sandglass = cp_gameUiLayer.gameObject.transform.Find("Sandglass_anim").GetComponent<tk2dSpriteAnimator>();
            sandglass.gameObject.SetActive(false);



            string droneType = GlobalConfig.GetDroneType(cp_enymyCharacterManager.enymyDroneInfoSchema.kindOfDrone);
            //wall일 경우 game over
            if (droneType.Equals("WALL"))
            {
                GameOver();
            }
            else
            {
                //드론 종류에 관계없이 시간이 지났을 때 타일 조종하는 턴이 넘어가게 되면 리셋
                remainLimitTime = maxLimitTime;

                //DEBUG .... TIME OUT
                StartCoroutine(ChangeTurn_EnymyAttackTurn());
            }
        }
    }

    /// <summary>
    /// 필살기에 의해서 캐릭터가 역장에 갇혀서 다음 턴 경우 타일 조종이 불가능 하도록 설정
    /// </summary>
    /// <param name="_teamPos"></param>
    public void SetNoMoveStateMyCharacterAndDrone(DroneTile.AttackTeamPos _teamPos)
    {
        // Locks one member of the player's team. The team position maps to a column on row 5 of
        // the tile matrix (leader 0, AttackDrone1 to 5 as columns 1 to 5); the drone tile becomes
        // ImpossibleActivate, that tile becomes NonGate and the no-move effect plays with the same
        // index. Soldier positions with no drone tile are skipped.
        if (_teamPos == DroneTile.AttackTeamPos.LeaderDronePos)
        {
            DroneTile myDroneTile = cp_myDroneTilesLayer.GetLeaderDroneTile();

            myDroneTile.ChangeDroneTileState(DroneTile.StateOfDroneTile.ImpossibleActivate);
            cp_tileLayer.ChangeTileKindOf(new Vector2(0, 5), Tile.KindOfTile.NonGate);

            cp_myCharacterManager.StartNoMoveStartEffect(0);
        }
        else if (_teamPos == DroneTile.AttackTeamPos.AttackDrone1)
        {
            DroneTile myDroneTile = cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(_teamPos);
            if (myDroneTile != null)
            {
                myDroneTile.ChangeDroneTileState(DroneTile.StateOfDroneTile.ImpossibleActivate);
                cp_tileLayer.ChangeTileKindOf(new Vector2(1, 5), Tile.KindOfTile.NonGate);

                cp_myCharacterManager.StartNoMoveStartEffect(1);
            }
        }
        else if (_teamPos == DroneTile.AttackTeamPos.AttackDrone2)
        {
            DroneTile myDroneTile = cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(_teamPos);
            if (myDroneTile != null)
            {
                myDroneTile.ChangeDroneTileState(DroneTile.StateOfDroneTile.ImpossibleActivate);
                cp_tileLayer.ChangeTileKindOf(new Vector2(2, 5), Tile.KindOfTile.NonGate);

                cp_myCharacterManager.StartNoMoveStartEffect(2);
            }
        }
        else if (_teamPos == DroneTile.AttackTeamPos.AttackDrone3)
        {
            DroneTile myDroneTile = cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(_teamPos);
            if (myDroneTile != null)
            {
                myDroneTile.ChangeDroneTileState(DroneTile.StateOfDroneTile.ImpossibleActivate);
                cp_tileLayer.ChangeTileKindOf(new Vector2(3, 5), Tile.KindOfTile.NonGate);

                cp_myCharacterManager.StartNoMoveStartEffect(3);
            }
        }
        else if (_teamPos == DroneTile.AttackTeamPos.AttackDrone4)
        {
            DroneTile myDroneTile = cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(_teamPos);
            if (myDroneTile != null)
            {
                myDroneTile.ChangeDroneTileState(DroneTile.StateOfDroneTile.ImpossibleActivate);
                cp_tileLayer.ChangeTileKindOf(new Vector2(4, 5), Tile.KindOfTile.NonGate);

                cp_myCharacterManager.StartNoMoveStartEffect(4);
            }
        }
        else if (_teamPos == DroneTile.AttackTeamPos.AttackDrone5)
        {
            DroneTile myDroneTile = cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(_teamPos);
            if (myDroneTile != null)
            {
                myDroneTile.ChangeDroneTileState(DroneTile.StateOfDroneTile.ImpossibleActivate);
                cp_tileLayer.ChangeTileKindOf(new Vector2(5, 5), Tile.KindOfTile.NonGate);

                cp_myCharacterManager.StartNoMoveStartEffect(5);
            }
        }
    }

    /// <summary>
    /// 필살기에 의해서 캐릭터가 역장에 갇혀서 다음 턴 경우 타일 조종이 불가능 하도록 설정 해제
    /// </summary>
    /// <param name="_teamPos"></param>
    public void SetNoMoveStateClearMyCharacterAndDrone(DroneTile.AttackTeamPos _teamPos)
    {
        // Reverses the lock for one position: the drone tile returns to Normal and the row-5 tile
        // gets back its originalKindOf. Soldier positions also need a non-empty drone tile before
        // anything changes.
        if (_teamPos == DroneTile.AttackTeamPos.LeaderDronePos)
        {
            DroneTile myDroneTile = cp_myDroneTilesLayer.GetLeaderDroneTile();

            myDroneTile.ChangeDroneTileState(DroneTile.StateOfDroneTile.Normal);

            Tile tile = cp_tileLayer.GetTileWithMatrix(new Vector2(0, 5));
            if (tile != null)
            {
                cp_tileLayer.ChangeTileKindOf(new Vector2(0, 5), tile.originalKindOf);
            }

            cp_myCharacterManager.StartNoMoveClearEffect(0);
        }
        else if (_teamPos == DroneTile.AttackTeamPos.AttackDrone1)
        {
            DroneTile myDroneTile = cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(_teamPos);
            if (myDroneTile != null && !myDroneTile.isEmpty)
            {
                myDroneTile.ChangeDroneTileState(DroneTile.StateOfDroneTile.Normal);

                Tile tile = cp_tileLayer.GetTileWithMatrix(new Vector2(1, 5));
                if (tile != null)
                {
                    cp_tileLayer.ChangeTileKindOf(new Vector2(1, 5), tile.originalKindOf);
                }

                cp_myCharacterManager.StartNoMoveClearEffect(1);
            }
        }
        else if (_teamPos == DroneTile.AttackTeamPos.AttackDrone2)
        {
            DroneTile myDroneTile = cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(_teamPos);
            if (myDroneTile != null && !myDroneTile.isEmpty)
            {
                myDroneTile.ChangeDroneTileState(DroneTile.StateOfDroneTile.Normal);

                Tile tile = cp_tileLayer.GetTileWithMatrix(new Vector2(2, 5));
                if (tile != null)
                {
                    cp_tileLayer.ChangeTileKindOf(new Vector2(2, 5), tile.originalKindOf);
                }

                cp_myCharacterManager.StartNoMoveClearEffect(2);
            }
        }
        else if (_teamPos == DroneTile.AttackTeamPos.AttackDrone3)
        {
            DroneTile myDroneTile = cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(_teamPos);
            if (myDroneTile != null && !myDroneTile.isEmpty)
            {
                myDroneTile.ChangeDroneTileState(DroneTile.StateOfDroneTile.Normal);

                Tile tile = cp_tileLayer.GetTileWithMatrix(new Vector2(3, 5));
                if (tile != null)
                {
                    cp_tileLayer.ChangeTileKindOf(new Vector2(3, 5), tile.originalKindOf);
                }

                cp_myCharacterManager.StartNoMoveClearEffect(3);
            }
        }
        else if (_teamPos == DroneTile.AttackTeamPos.AttackDrone4)
        {
            DroneTile myDroneTile = cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(_teamPos);
            if (myDroneTile != null && !myDroneTile.isEmpty)
            {
                myDroneTile.ChangeDroneTileState(DroneTile.StateOfDroneTile.Normal);

                Tile tile = cp_tileLayer.GetTileWithMatrix(new Vector2(4, 5));
                if (tile != null)
                {
                    cp_tileLayer.ChangeTileKindOf(new Vector2(4, 5), tile.originalKindOf);
                }

                cp_myCharacterManager.StartNoMoveClearEffect(4);
            }
        }
        else if (_teamPos == DroneTile.AttackTeamPos.AttackDrone5)
        {
            DroneTile myDroneTile = cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(_teamPos);
            if (myDroneTile != null && !myDroneTile.isEmpty)
            {
                myDroneTile.ChangeDroneTileState(DroneTile.StateOfDroneTile.Normal);

                Tile tile = cp_tileLayer.GetTileWithMatrix(new Vector2(5, 5));
                if (tile != null)
                {
                    cp_tileLayer.ChangeTileKindOf(new Vector2(5, 5), tile.originalKindOf);
                }

                cp_myCharacterManager.StartNoMoveClearEffect(5);
            }
        }
    }

    /// <summary>
    /// 상대의 턴이 바로 진행 될 경우 단순 색상을 변경해서 묶어두는 효과만 사용
    /// </summary>
    public void SetNoMoveStateEnymyCharacter()
    {
        // Only the enemy's look changes here; ChangeTurn_EnymyAttackTurn reads the manager's
        // isNoMoveThisTurn to skip an attack.
        cp_enymyCharacterManager.StartNoMoveState();
    }

    /// <summary>
    /// 상대의 턴이 바로 진행 될 경우 단순 색상을 변경해서 묶어 놓았던 것을 원상 복구하는 효과만 사용
    /// </summary>
    public void SetNoMoveStateClearEnymyCharacter()
    {
        cp_enymyCharacterManager.StartNoMoveClearEffect();
    }

    /// <summary>
    /// 내 캐릭터에게 필살기를 사용(힐링) 자신의 AP를 회복. 사용 타입 : MYHEALLING_AP
    /// </summary>
    /// <param name="_ap"></param>
    public void MyCharacterApUpForHealling(int _ap)
    {
        BBDebug.Log("회복AP : " + _ap);
        // AP is raised and capped at max. Example: 25 of 30 AP healed by 10 ends at 30, while the
        // floating text still shows "+10".
        cp_myCharacterManager.currentAP += _ap;
        if(cp_myCharacterManager.currentAP > cp_myCharacterManager.maxAP)
        {
            cp_myCharacterManager.currentAP = cp_myCharacterManager.maxAP;
        }

        SetMyCharacterAPAndUI(cp_myCharacterManager.currentAP, cp_myCharacterManager.maxAP, true, 0);

        cp_effectManager.StartLetterEffect("+"+_ap.ToString(),
                    new Vector3(170, 750, -150),
                    new Color(1.0f, 0.0f, 0.0f, 1.0f));

        cp_myCharacterManager.StartHeallingApEffect();
        cp_soundManager.effectMedicHealing();
    }

    /// <summary>
    /// 내 캐릭터에게 필살기를 사용(힐링) 자신의 DEF를 회복. 사용 타입 : MYHEALLING_DEF
    /// </summary>
    public void MyCharacterDefUpForHealling(int _def)
    {
        BBDebug.Log("회복DEF : " + _def);
        // Works like the AP heal, with DEF capped at maxDEF and green floating text.
        cp_myCharacterManager.currentDEF += _def;
        if(cp_myCharacterManager.currentDEF > cp_myCharacterManager.maxDEF)
        {
            cp_myCharacterManager.currentDEF = cp_myCharacterManager.maxDEF;
        }

        SetMyCharacterDEFAndUI(cp_myCharacterManager.currentDEF, cp_myCharacterManager.maxDEF, true, 0);

        cp_effectManager.StartLetterEffect("+" + _def.ToString(),
                    new Vector3(170, 750, -150),
                    new Color(0.0f, 1.0f, 0.0f, 1.0f));

        cp_myCharacterManager.StartHeallingDefEffect();
        cp_soundManager.effectMedicHealing();
    }

    /// <summary>
    /// 적 캐릭터에게 필살기를 사용(힐링) 자신의 AP를 회복. 사용 타입 : ENEMYHEALLING_AP
    /// </summary>
    /// <param name="_ap"></param>
    public void EnymyCharacterApUpForHealling(int _ap)
    {
        // Enemy life is capped at maxLife; the floating text shows the amount asked for, not the
        // amount gained.
        cp_enymyCharacterManager.currentLife += _ap;
        if (cp_enymyCharacterManager.currentLife > cp_enymyCharacterManager.maxLife)
        {
            cp_enymyCharacterManager.currentLife = cp_enymyCharacterManager.maxLife;
        }

        SetEnymyCharacterAPAndUI(cp_enymyCharacterManager.currentLife, cp_enymyCharacterManager.maxLife, true, 0);

        cp_effectManager.StartLetterEffect("+"+_ap.ToString(),
                    new Vector3(350, 750, -150),
                    new Color(1.0f, 0.0f, 0.0f, 1.0f));

        cp_enymyCharacterManager.StartHeallingApEffect();
        cp_soundManager.effectMedicHealing();
    }

    /// <summary>
    /// 적 캐릭터에게 필살기를 사용(힐링) 자신의 DEF를 회복. 사용 타입 : ENEMYHEALLING_DEF
    /// </summary>
    /// <param name="_def"></param>
    public void EnymyCharacterDefUpForHealling(int _def)
    {
        cp_enymyCharacterManager.currentDEF += _def;
        if (cp_enymyCharacterManager.currentDEF > cp_enymyCharacterManager.maxDEF)
        {
            cp_enymyCharacterManager.currentDEF = cp_enymyCharacterManager.maxDEF;
        }

        SetEnymyCharacterDEFAndUI(cp_enymyCharacterManager.currentDEF, cp_enymyCharacterManager.maxDEF, true, 0);

        cp_effectManager.StartLetterEffect("+" + _def.ToString(),
                    new Vector3(350, 750, -150),
                    new Color(0.0f, 1.0f, 0.0f, 1.0f));

        cp_enymyCharacterManager.StartHeallingDefEffect();
        cp_soundManager.effectMedicHealing();
    }

    /// <summary>
    /// myAP, myDEF 에 값 세팅
    /// gameUILayer의 SetMyAP, SetMyDEF 호출하여
    /// 값 세팅 및 UI에 나타내줌
    /// </summary>
    /// <param name="_currentAP"></param>
    /// <param name="_maxAP"></param>
    /// <param name="_withAnim"></param>
    /// <param name="_delayTime"></param>
    public void SetMyCharacterAPAndUI(int _currentAP, int _maxAP, bool _withAnim, float _delayTime)
    {
        // Both values go to the manager, where current is capped at the new max; the UI gets the
        // arguments as they were passed.
        cp_myCharacterManager.currentAP = _currentAP;
        cp_myCharacterManager.maxAP = _maxAP;

        if (cp_myCharacterManager.currentAP > cp_myCharacterManager.maxAP)
        {
            cp_myCharacterManager.currentAP = cp_myCharacterManager.maxAP;
        }

        cp_gameUiLayer.SetMyAP(_currentAP, _maxAP, _withAnim, _delayTime);
    }

    /// <summary>
    /// myDEF와 maxDEF에 값 세팅
    /// gameUILayer의 SetMyDEF 호출하여
    /// 값 세팅 및 UI에 나타내줌
    /// </summary>
    /// <param name="_currentDEF"></param>
    /// <param name="_maxDEF"></param>
    /// <param name="_withAnim"></param>
    /// <param name="_delayTime"></param>
    public void SetMyCharacterDEFAndUI(int _currentDEF, int _maxDEF, bool _withAnim, float _delayTime)
    {
        cp_myCharacterManager.currentDEF = _currentDEF;
        cp_myCharacterManager.maxDEF = _maxDEF;

        if (cp_myCharacterManager.currentDEF > cp_myCharacterManager.maxDEF)
        {
            cp_myCharacterManager.currentDEF = cp_myCharacterManager.maxDEF;
        }

        cp_gameUiLayer.SetMyDEF(_currentDEF, _maxDEF, _withAnim, _delayTime);
    }

    /// <summary>
    /// enymyAP, enymyMaxAP에 값 세팅
    /// gameUILayer의 SetEnymyAP 호출하여
    /// 값 세팅 및 UI에 나타내줌
    /// </summary>
    /// <param name="_currentAP"></param>
    /// <param name="_maxAP"></param>
    /// <param name="_withAnim"></param>
    /// <param name="_delayTime"></param>
    public void SetEnymyCharacterAPAndUI(int _currentAP, int _maxAP, bool _withAnim, float _delayTime)
    {
        // Only currentLife is written, capped by the manager's maxLife; _maxAP goes to the UI but
        // is not stored.
        cp_enymyCharacterManager.currentLife = _currentAP;
        if (cp_enymyCharacterManager.currentLife > cp_enymyCharacterManager.maxLife)
        {
            cp_enymyCharacterManager.currentLife = cp_enymyCharacterManager.maxLife;
        }

        cp_gameUiLayer.SetEnymyAP(_currentAP, _maxAP, _withAnim, _delayTime);
    }

    /// <summary>
    /// enymyDEF와 enymyMaxDEF에 값 세팅
    /// gameUILayer의 SetEnymyDEF 호출하여
    /// 값 세팅 및 UI에 나타내줌
    /// </summary>
    /// <param name="_currentDEF"></param>
    /// <param name="_maxDEF"></param>
    /// <param name="_withAnim"></param>
    /// <param name="_delayTime"></param>
    public void SetEnymyCharacterDEFAndUI(int _currentDEF, int _maxDEF, bool _withAnim, float _delayTime)
    {
        // Both DEF values are stored and current is capped at the new max; the UI gets the
        // arguments as they were passed.
        cp_enymyCharacterManager.currentDEF = _currentDEF;
        cp_enymyCharacterManager.maxDEF = _maxDEF;
        if (cp_enymyCharacterManager.currentDEF > cp_enymyCharacterManager.maxDEF)
        {
            cp_enymyCharacterManager.currentDEF = cp_enymyCharacterManager.maxDEF;
        }
        cp_gameUiLayer.SetEnymyDEF(_currentDEF, _maxDEF, _withAnim, _delayTime);
    }

    //해당 함수는 Oil의 총량을 늘리는 함수. 파라미터로 늘리고자 하는 양을 넣는다.
    //isChargeTime - 충전 시간에 의한 충전인 경우는 true,다른 조건에 의해 충전된 상태에서는 false
    //Full이 되었는지 여부를 리턴한다.
    public bool AddOilReturnFullCheck(int _count , bool isChargeTime)
    {
        Debug.Log("Oil 이 임으로 충전되었다 : " + _count);
        //새로 충전된 양을 계산
        int fullcount = GlobalConfig.COUNT_OF_MAX_OIL;
        // Reads the saved count, adds _count and caps it at COUNT_OF_MAX_OIL before saving; the
        // return value is true when the stock reached the maximum. Example: maximum 5, saved 4,
        // adding 2 saves 5 and returns true.
        int midCount = FileDataManager.GetOilCount();
        midCount += _count;

        bool isReturn = false;

        //midOil이 OVER 되는 경우는 oil의 양을 max값으로 설정한다.==>OIL CALCULATE
        if (isChargeTime)
        {
            Debug.Log("충전되었다시간에 따른충전이다.");
            // On reaching full after a timed charge, StartOilChargeProgress cancels the per-second
            // schedule and returns, since the count now equals the maximum.
            if (midCount >= fullcount)
            {
                midCount = fullcount;
                FileDataManager.SetOilCount(midCount);
                Debug.Log("HAVE OIL(FULL) : " + midCount);

                //충전 시간이 흐르고 있다면 멈춰야 한다.
                StartOilChargeProgress();
                isReturn = true;
            }
            else
            {
                FileDataManager.SetOilCount(midCount);
                Debug.Log("HAVE OIL : " + midCount);

                //충전 끝난 시간 + 충전시간 = 다음 충전 완료시간
                FileDataManager.SetOilChargeTime(DateTime.Now.Ticks / TimeSpan.TicksPerSecond + DF.TIME_OIL_CHARGEABLE);
                // A timed charge that leaves the stock short sets the next completion to now plus
                // DF.TIME_OIL_CHARGEABLE seconds, and the schedule restarts from that time.
                StartOilChargeProgress();
                isReturn = false;
            }
        }
        else
        {
            // A charge not caused by the timer only saves the count; the completion time stays as
            // it was.
            if (midCount >= fullcount)
            {
                midCount = fullcount;
                FileDataManager.SetOilCount(midCount);
                Debug.Log("HAVE OIL : " + midCount);

                //충전 시간이 흐르고 있다면 멈춰야 한다.
                StartOilChargeProgress();
                isReturn = true;
            }
            else
            {
                FileDataManager.SetOilCount(midCount);
                Debug.Log("HAVE OIL : " + midCount);
                isReturn = false;
            }
        }
        
        Debug.Log("I Have Oil Count : " + midCount);
        return isReturn;
    }



    /// <summary>
    /// Oil Spend
    /// </summary>
    public void SpendOil()
    {
        Debug.Log("Oil 1 사용했다 ");

        // Spending from an empty stock saves 0.
        int possessed_count = FileDataManager.GetOilCount();
        possessed_count--;

        if (possessed_count < 0)
        {
            possessed_count = 0;
        }

        FileDataManager.SetOilCount(possessed_count);
        Debug.Log("HAVE Oil : " + possessed_count);

        //충전하는 시간 체크하기. 기존에 충전중이 아니였다면 시간을 저장한다
        if (possessed_count == GlobalConfig.COUNT_OF_MAX_OIL - 1)
        {
            //현재시간 + 충전시간 = 충전 끝나는 시간
            FileDataManager.SetOilChargeTime(DateTime.Now.Ticks / TimeSpan.TicksPerSecond + DF.TIME_OIL_CHARGEABLE);
            // The completion time is set only when the stock drops from full to one below; at
            // lower counts a timer is already running. Example: maximum 5, spending at 5 leaves 4
            // and starts the timer, spending at 4 leaves the timer alone.
            StartOilChargeProgress();
        }
    }

    /// <summary>
    /// 게임이 끝나거나  Oil사용시 시작되는 함수
    /// </summary>
    public void StartOilChargeProgress()
    {
        // Any existing schedule is cancelled first, so repeated calls never run two per-second
        // timers.
        CancelInvoke("_scheduler_ChargeTime");

        int oilCount = FileDataManager.GetOilCount();
        // Returns with no timer when the stock is full, and below when the stored completion time
        // is 0.
        if (oilCount == GlobalConfig.COUNT_OF_MAX_OIL)
        {
            Debug.Log("오일이 꽉찼다... 충전불필요");
            return;
        }

        //충전이 완료되는 시간(초단위)
        long chargeTime = FileDataManager.GetOilChargeTimeSec();
        //현재 시간
        long currentTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        //충전이 시작되지 않았으면 = 0
        if (chargeTime == 0)
        {
            Debug.Log(" 시작되지않고처음에한번만실행됨");
            return;
        }

        //충전완료 시간에서 현재시간을 뺀다.
        long remainTime = chargeTime - currentTime;
        Debug.Log("충전완료되기까지 남은시간 : " + remainTime);

        //남은시간이 0보다 크면 재장전타이머를 다시 시작
        if (remainTime > 0)
        {
            // With time still left, the schedule runs at once and then every second.
            _remainTimeForOilCharge = remainTime;
            InvokeRepeating("_scheduler_ChargeTime", 0f, 1f);
        }
        //남은시간이 0이거나 0보다 작으면 재장전이 완료되고 기름이 1개 이상 충전된 것이다.
        else if (remainTime <= 0)
        {
            // The completion time has passed: one unit is owed for reaching it plus one per full
            // period since. Example: with a 300-second period and a completion 650 seconds ago,
            // 650 / 300 + 1 gives 3 units, and the 50 seconds left over shorten the next period,
            // so the new completion is now plus 250.
            Debug.Log("충전이 완료됬지만 게임을 진행중이다");
            //시간이 지난 량/재장전시간으로 몇개의 기름이 충전되어 있는지 계산
            int addCount = Mathf.Abs((int)remainTime);

            //게임을 했던 시간에 따라 기름이 몇개 충전되어 있어야하는지를 리턴한다.
            int chargedOilCount = 0;

            //몇개의 기름이 충전되었는지를 리턴한다.
            chargedOilCount = (addCount / DF.TIME_OIL_CHARGEABLE) + 1;
            Debug.Log("게임하는동안충전되어야할오일양:" + chargedOilCount);

            //현재 기름충전이 되고 있는 시간을 알기위해서 같이 계산한다.
            int remainChargeTime = addCount % DF.TIME_OIL_CHARGEABLE;

            //새로운 시간을 충전이 완료되는 시간에 셋팅한다.
            //현재시간 + DF에서 설정한 재장전 시간 - 게임하는동안에 재충전되었어야하는시간(remainChargeTime) = 재충전이 완료되는 시간
            FileDataManager.SetOilChargeTime(DateTime.Now.Ticks / TimeSpan.TicksPerSecond + DF.TIME_OIL_CHARGEABLE - remainChargeTime);

            //게임하는 동안 재장전되었어야하는 오일을 게임을 종료하면서 충전한다.
            //오일양을 셋팅하며 오일충전완료 여부를 리턴한다.
            bool isFullCharge = AddOilReturnFullCheck(chargedOilCount,false);

            //오일이 풀충전이면 기름재충전 타이머를 켜둘 필요가 없다.
            if (isFullCharge)
            {
                Debug.Log("오일이 꽉찼구나");
            }
            //오일이 풀충전이 아니면 기름을 재충전 해주는 카운트를 센다.
            else
            {
                // AddOilReturnFullCheck with false restarts nothing unless the stock became full,
                // so when still short the new completion time set above drives a fresh schedule
                // from here.
                _remainTimeForOilCharge = FileDataManager.GetOilChargeTimeSec() - DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
                InvokeRepeating("_scheduler_ChargeTime", 0f, 1f);
            }
        }
    }


    /// <summary>
    /// 현재 기름 충전시간이 지났는지를 검사하는 함수. 1초마다 실행된다.
    /// </summary>
    void _scheduler_ChargeTime()
    {
        // Runs each second. At zero or below it grants one unit through AddOilReturnFullCheck with
        // the timed flag, which either sets a new completion time and reschedules this method or,
        // at full, cancels it; that call does not lower the counter.
        if (_remainTimeForOilCharge <= 0)
        {
            Debug.Log("오일을 충전받을 시간이 되었다");
            AddOilReturnFullCheck(1, true);
            return;
        }

        // Splits the remaining seconds into minutes and seconds, e.g. 125 gives "2 : 5".
        int remainMin = (int)(_remainTimeForOilCharge / 60);
        int remainSec = (int)(_remainTimeForOilCharge - remainMin * 60);
        string strRemainTime = string.Empty + remainMin + " : " + remainSec;

        _remainTimeForOilCharge--;
    }


    /// <summary>
    /// 시간이 올라갔을 때
    /// </summary>
    /// <param name="_time"></param>
    public void TimeUp(int _time)
    {
        // Adds seconds to the running limit; the label changes only at the next countdown tick.
        // The completion handler list is set to null before adding, so repeated calls leave one
        // handler that hides the effect.
        remainLimitTime += _time;

        tk2dSpriteAnimator timeupEffect = cp_gameUiLayer.transform.FindChild("spTime").FindChild("EffectTimeup").GetComponent<tk2dSpriteAnimator>();
        timeupEffect.gameObject.SetActive(true);
        timeupEffect.Play();
        timeupEffect.AnimationCompleted = null;
        timeupEffect.AnimationCompleted += (tk2dSpriteAnimator _anim, tk2dSpriteAnimationClip _clip) =>
        {
            timeupEffect.gameObject.SetActive(false);
        };
    }

    /// <summary>
    /// 내 체력회복
    /// </summary>
    public void RCV(int _value)
    {
        // Same result as MyCharacterApUpForHealling, without the log line.
        cp_myCharacterManager.currentAP += _value;
        if (cp_myCharacterManager.currentAP > cp_myCharacterManager.maxAP)
        {
            cp_myCharacterManager.currentAP = cp_myCharacterManager.maxAP;
        }

        SetMyCharacterAPAndUI(cp_myCharacterManager.currentAP, cp_myCharacterManager.maxAP, true, 0);

        cp_effectManager.StartLetterEffect("+" + _value.ToString(),
                    new Vector3(170, 750, -150),
                    new Color(1.0f, 0.0f, 0.0f, 1.0f));

        cp_myCharacterManager.StartHeallingApEffect();
        cp_soundManager.effectMedicHealing();
    }

    /// <summary>
    /// 적의 체력회복
    /// </summary>
    public void RCV2(int _value)
    {
        // Heals a percentage of the enemy's current life, not of its maximum. Example: life 40
        // with _value 25 gives healValue 10 and life 50, capped at maxLife.
        int midValue = cp_enymyCharacterManager.currentLife;
        int healValue = Mathf.CeilToInt(midValue * (_value / 100f));

        cp_enymyCharacterManager.currentLife = Mathf.CeilToInt(midValue + (midValue * (_value / 100f)));
        if (cp_enymyCharacterManager.currentLife > cp_enymyCharacterManager.maxLife)
        {
            cp_enymyCharacterManager.currentLife = cp_enymyCharacterManager.maxLife;
        }

        SetEnymyCharacterAPAndUI(cp_enymyCharacterManager.currentLife, cp_enymyCharacterManager.maxLife, true, 0);

        cp_effectManager.StartLetterEffect("+" + healValue.ToString(),
                    new Vector3(400, 750, -150),
                    new Color(1.0f, 0.0f, 0.0f, 1.0f));

        cp_enymyCharacterManager.StartHeallingApEffect();
        cp_soundManager.effectMedicHealing();
    }

    /// <summary>
    /// 연속공격
    /// </summary>
    public void DoubleAttack()
    {
        // Arms the player's double attack; the next attack effect hits twice and then clears it.
        doubleAttack = 2;
        transformMyWeaponIcon1.gameObject.SetActive(true);
    }

    /// <summary>
    /// 적 : 연속공격
    /// </summary>
    public void DoubleAttackEnemy()
    {
        // Arms the enemy's double attack for its next normal attack.
        doubleAttackEnemy = 2;
        transformEnemyWeaponIcon3.gameObject.SetActive(true);
    }

    /// <summary>
    /// 공격력 상승
    /// </summary>
    public void AtkUp(int _addAtk)
    {
        // The bonus carries over to every later player damage calculation, across stages.
        addAtk += _addAtk;
        lbAddAtk.text = "+" + addAtk.ToString() + string.Empty;
    }

    /// <summary>
    /// 공격력 하락
    /// </summary>
    public void AtkDown(int _addAtk)
    {
        // The bonus label is cleared when the bonus comes back to exactly 0.
        addAtk -= _addAtk;

        if (addAtk != 0)
            lbAddAtk.text = "+" + addAtk.ToString() + string.Empty;
        else
            lbAddAtk.text = string.Empty;
    }

    /// <summary>
    /// 적 : 공격력 상승
    /// </summary>
    public void AtkUpEnemy(int _addAtk)
    {
        // The enemy attack label shows schema damage plus the total bonus, e.g. 20 + 5 shows 25.
        addAtkEnemy += _addAtk;

        UILabel lbEnemyDmg = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("EnymyEnergyDefBar").FindChild("AtkDefInfo").FindChild("lbAtk").GetComponent<UILabel>();
        
        int midValue = cp_enymyCharacterManager.enymyDroneInfoSchema.dmg + addAtkEnemy;
        lbEnemyDmg.text = midValue.ToString();
    }

    /// <summary>
    /// 골드업
    /// </summary>
    public void GoldUP(int addGoldAmt)
    {
        getGold += addGoldAmt;
        cp_gameTopDisplayLayer.SetGoldAmt(getGold.ToString());
    }

    /// <summary>
    /// 적 Def 삭감
    /// </summary>
    /// <param name="_value"></param>
    public void EnemyDefDown(int _value)
    {
        // Lowers the enemy's current defence, shows the new value and plays a one-shot effect
        // whose handler list is reset before the hide handler is added.
        cp_enymyCharacterManager.currentDEF -= _value;

        UILabel lbEnemyDef = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("EnymyEnergyDefBar").FindChild("AtkDefInfo").FindChild("lbDef").GetComponent<UILabel>();
        lbEnemyDef.text = cp_enymyCharacterManager.currentDEF.ToString();

        tk2dSpriteAnimator effectEnemyDefDown = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("EnymyEnergyDefBar").
                                                    FindChild("EffectEnemyDefDown").GetComponent<tk2dSpriteAnimator>();
        effectEnemyDefDown.gameObject.SetActive(true);
        effectEnemyDefDown.Play();
        effectEnemyDefDown.AnimationCompleted = null;
        effectEnemyDefDown.AnimationCompleted += (tk2dSpriteAnimator _anim, tk2dSpriteAnimationClip _clip) =>
        {
            effectEnemyDefDown.gameObject.SetActive(false);
        };
    }

    /// <summary>
    /// 내 Def 감소
    /// </summary>
    public void UserDefZero()
    {
        // A fixed cut of 5 to the player's defence, used from the next attack-effect calculation;
        // the player's icon 2 marks it.
        my_def_custom = 5;
        transformMyWeaponIcon2.gameObject.SetActive(true);
    }

    /// <summary>
    /// 적 Def 0
    /// </summary>
    /// <param name="_turn"></param>
    public void EnemyDefZero(int _turn)
    {
        // The current defence is saved in tmpDEF and replaced by 0 for _turn player attacks; the
        // attack-effect coroutine puts it back when tmpTurn reaches 0.
        cp_enymyCharacterManager.tmpDEF = cp_enymyCharacterManager.currentDEF;
        cp_enymyCharacterManager.tmpTurn = _turn;
        cp_enymyCharacterManager.currentDEF = 0;
        transformEnemyWeaponIcon1.gameObject.SetActive(true);
    }

    /// <summary>
    /// 봉크
    /// </summary>
    /// <param name="isMyTurn"></param>
    /// <param name="dmgRate"></param>
    public void Bonk(bool isMyTurn, float dmgRate)
    {
        // Bonk, ACHO, NEEDL and ATOM differ only in the special type they pass: the player's side
        // goes to SpecialWeaponAttack, the enemy's to EnemySpecialWeaponAttack.
        if (isMyTurn)
        {
            SpecialWeaponAttack(GlobalConfig.SpecialWeaponType.BONK, dmgRate);
        }
        else
        {
            EnemySpecialWeaponAttack(GlobalConfig.SpecialWeaponType.BONK, dmgRate);
        }
    }

    /// <summary>
    /// 아초
    /// </summary>
    /// <param name="isMyTurn"></param>
    /// <param name="dmgRate"></param>
    public void ACHO(bool isMyTurn, float dmgRate)
    {
        if (isMyTurn)
        {
            SpecialWeaponAttack(GlobalConfig.SpecialWeaponType.ACHO, dmgRate);
        }
        else
        {
            EnemySpecialWeaponAttack(GlobalConfig.SpecialWeaponType.ACHO, dmgRate);
        }
    }

    /// <summary>
    /// 니들
    /// </summary>
    /// <param name="isMyTurn"></param>
    /// <param name="dmgRate"></param>
    public void NEEDL(bool isMyTurn, float dmgRate)
    {
        if (isMyTurn)
        {
            SpecialWeaponAttack(GlobalConfig.SpecialWeaponType.NEEDL, dmgRate);
        }
        else
        {
            EnemySpecialWeaponAttack(GlobalConfig.SpecialWeaponType.NEEDL, dmgRate);
        }
    }

    /// <summary>
    /// 아톰
    /// </summary>
    /// <param name="isMyTurn"></param>
    /// <param name="dmgRate"></param>
    public void ATOM(bool isMyTurn, float dmgRate)
    {
        if (isMyTurn)
        {
            SpecialWeaponAttack(GlobalConfig.SpecialWeaponType.ATOM, dmgRate);
        }
        else
        {
            EnemySpecialWeaponAttack(GlobalConfig.SpecialWeaponType.ATOM, dmgRate);
        }
    }

    public void NOCTL(bool isMyTurn)
    {
        if (isMyTurn)
        {
        }
        else
        {
            // On the enemy side a random soldier drone of the player is locked; when none is
            // returned nothing happens.
            DroneTile droneTile = cp_myDroneTilesLayer.GetRandomSoldierDroneTile();
            if (droneTile != null)
            {
                SetNoMoveStateMyCharacterAndDrone(droneTile.teamPos);
            }
        }
    }

    /// <summary>
    /// 필살기에 의한 적 공격횟수 증감
    /// </summary>
    /// <param name="_value"></param>
    public void SPLTRNUP(int _value)
    {
        // Changes the manager's dmg_turn; this class copies it into enemy_dmg_turn when a stage's
        // enemy is set up.
        cp_enymyCharacterManager.dmg_turn += _value;
    }

    /// <summary>
    /// 적 공격력 감소
    /// </summary>
    /// <param name="_value"></param>
    public void ENMATKDN(int _value)
    {
        // Lowers the enemy schema damage for the rest of the stage. The label uses the old value
        // minus _value, which gives the same number: damage 20, bonus 5 and _value 3 show 22 and
        // leave the schema at 17. Wall enemies get no effect animation.
        UILabel lbDmg = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("EnymyEnergyDefBar").FindChild("AtkDefInfo").FindChild("lbAtk").GetComponent<UILabel>();
        int midValue = cp_enymyCharacterManager.enymyDroneInfoSchema.dmg + addAtkEnemy - _value;
        lbDmg.text = midValue.ToString();

        cp_enymyCharacterManager.enymyDroneInfoSchema.dmg -= _value;

        string droneType = GlobalConfig.GetDroneType(cp_enymyCharacterManager.enymyDroneInfoSchema.kindOfDrone);
        if (droneType.Equals("WALL") == false)
        {
            tk2dSpriteAnimator enemyChangeDmgEffect = cp_gameUiLayer.transform.FindChild("PanelEnergyAndDefBar").FindChild("EnymyEnergyDefBar").FindChild("EffectChangeDmg").GetComponent<tk2dSpriteAnimator>();
            enemyChangeDmgEffect.gameObject.SetActive(true);
            enemyChangeDmgEffect.Play();
            enemyChangeDmgEffect.AnimationCompleted = null;
            enemyChangeDmgEffect.AnimationCompleted += (tk2dSpriteAnimator _anim, tk2dSpriteAnimationClip _clip) =>
            {
                enemyChangeDmgEffect.gameObject.SetActive(false);
            };
        }
    }

    /// <summary>
    /// 내 필살기에 의한 적의 피해
    /// </summary>
    /// <param name="_stype"></param>
    /// <param name="_dmgRate"></param>
    private void SpecialWeaponAttack(GlobalConfig.SpecialWeaponType _stype, float _dmgRate)
    {
        // Damage scales the player's last base attack by the rate, rounded up: lastAttack 10 at
        // rate 1.5 gives 15. Red lines play for every rate except ACHO_SMALL_DMG_RATE.
        int dmg = lastAttack;
        int ap = cp_enymyCharacterManager.currentLife;

        cp_effectManager.StartSpecialWeaponAttack(_stype, true, null);

        if (_dmgRate != GlobalConfig.ACHO_SMALL_DMG_RATE)
            cp_effectManager.StartCriticalRedLinesMoveEffect(0.0f, true);

        dmg = Mathf.CeilToInt(dmg * _dmgRate);

        cp_enymyCharacterManager.StartReceiveAttackking();

        //데미지 출력
        cp_effectManager.StartLetterEffect(dmg.ToString(),
            new Vector3(400, 750, -150),
            new Color(1.0f, 0.0f, 0.0f, 1.0f));

        ap -= dmg;
        if (ap <= 0)
        {
            ap = 0;
        }

        SetEnymyCharacterAPAndUI(ap, cp_enymyCharacterManager.maxLife, true, 0.0f);

        // The life written through SetEnymyCharacterAPAndUI is checked at once, and a kill ends
        // the stage right after the death effect starts, through GamePvpWin in PvP and StageClear
        // otherwise.
        if (cp_enymyCharacterManager.currentLife <= 0)
        {
            BBDebug.Log("역시 퍼펙트함 너무좋아~");
            cp_enymyCharacterManager.StartDeathEffect();

            if (MyShared.shared().gameMode == GlobalConfig.GameMode.PvpMode)
                GamePvpWin();
            else
                StageClear();
        }
    }

    /// <summary>
    /// 적 필살기에 의한 내 캐릭터가 피해
    /// </summary>
    /// <param name="_stype"></param>
    /// <param name="_dmgRate"></param>
    private void EnemySpecialWeaponAttack(GlobalConfig.SpecialWeaponType _stype, float _dmgRate)
    {
        // Enemy special damage scales the schema damage by the rate, rounded up, and the player's
        // defence is not subtracted. Example: damage 12 at rate 1.5 deals 18.
        int dmg = cp_enymyCharacterManager.enymyDroneInfoSchema.dmg;
        int ap = cp_myCharacterManager.currentAP;

        cp_effectManager.StartSpecialWeaponAttack(_stype, false, null);

        if (_dmgRate != GlobalConfig.ACHO_SMALL_DMG_RATE)
            cp_effectManager.StartCriticalRedLinesMoveEffect(0.0f, true);

        dmg = Mathf.CeilToInt(dmg * _dmgRate);

        cp_myCharacterManager.StartReceiveAttackkingMotion();

        //데미지 출력
        cp_effectManager.StartLetterEffect(dmg.ToString(),
            new Vector3(250, 750, -150),
            new Color(1.0f, 0.0f, 0.0f, 1.0f));

        ap -= dmg;
        if (ap <= 0)
        {
            ap = 0;
        }

        SetMyCharacterAPAndUI(ap, cp_myCharacterManager.maxAP, true, 0.0f);

        // A player brought to 0 AP here gets the death effect and GameOver.
        if (cp_myCharacterManager.currentAP <= 0)
        {
            cp_myCharacterManager.StartDeathEffect();

            GameOver();
        }
    }
}
