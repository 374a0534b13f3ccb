/*
 * Sets up the opposing drone for a battle and forwards its animation requests to the
 * CharacterDrone component. CreateAndAppearEnymyCharacter reads stats from the PvP opponent's
 * leader drone or from the mission's per-stage enemy list. It picks the drone's character type,
 * copies life, defense, attack and damage values into the public fields, starts the appearing
 * motion and slides the name label out and back. The attack methods may play a short effect before
 * the attack motion, and only the two no-move methods set or clear isNoMoveThisTurn.
 */
using UnityEngine;
using System.Collections;

public class EnymyCharacterManager : MonoBehaviour {

    // Components of Inspector.
    public CharacterDrone   cp_enymyDrone;
    public UILabel          cp_labelOfDisplayName;

    public EnymyDroneInfo   enymyDroneInfoSchema;   // It directly includes information about enymy.

    public bool isNoMoveThisTurn = false;

    BBActionManager cp_actionManager;
    GameManager _gameManager;

    /// <summary>
    /// Compared below against the uppercase strings BOSS and WALL; any other value is handled as an
    /// ordinary drone.
    /// </summary>
    public string droneType;			// boss, drone, wall


    public int maxLife;
    public int currentLife;
    public int maxDEF;
    public int currentDEF;
    public int tmpDEF;
    public int tmpTurn;
    public int attackPoint;
    public int defensePoint;

    /// <summary>
    /// dmg_turn, dmg_type and dmg_value are copied from the enemy schema when the character is
    /// created.
    /// </summary>
    public int dmg_turn;
    public int dmg_type;
    public int dmg_value;
    public int dmg_cnt;

	// Use this for initialization
	void Awake () {
        cp_actionManager = BBActionManager.shared();
        // An object tagged GameManager must exist when this wakes, since GetComponent is called
        // directly on the FindWithTag result.
        _gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}

    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void CreateAndAppearEnymyCharacter(GlobalConfig.MissionZoneKindOf _missionGroup, int missionNumber, int _stage)
    {
        BBDebug.Log("적캐릭터 생성");
        
        // check pvp mode.
        if (MyShared.shared().gameMode == GlobalConfig.GameMode.PvpMode)
        {
            // 대전 상대의 리더 드론으로 적을 만든다.
            HttpsReturnValue_LoadPVPUserInfos pvpUserInfo = MyShared.shared().pvpUserInfo;
            // PvP builds a fresh schema object instead of reading mission data; life is taken from
            // the opponent's AP value.
            enymyDroneInfoSchema = new EnymyDroneInfo();
            enymyDroneInfoSchema.kindOfDrone = pvpUserInfo.leaderDrone_drn_id;
            enymyDroneInfoSchema.char_level = pvpUserInfo.leaderDrone_gradeLevel;
            enymyDroneInfoSchema.life = pvpUserInfo.leaderDrone_AP;
            enymyDroneInfoSchema.dmg = pvpUserInfo.leaderDrone_ATK;
            enymyDroneInfoSchema.def = pvpUserInfo.leaderDrone_DEF;
            enymyDroneInfoSchema.wp_id = pvpUserInfo.leaderDrone_wp_id;
            enymyDroneInfoSchema.displayname = SchemaFileManager.GetDroneInfoData(pvpUserInfo.leaderDrone_drn_id, pvpUserInfo.leaderDrone_gradeLevel, 0).displayName;
            enymyDroneInfoSchema.time = 9;     // 대전 상대도 일반 드론처럼 9초 제한

            droneType = GlobalConfig.GetDroneType(enymyDroneInfoSchema.kindOfDrone);
            cp_enymyDrone.SetDroneCharacter(enymyDroneInfoSchema.kindOfDrone,
                                            enymyDroneInfoSchema.char_level,
                                            CharacterDrone.CharacterType.LeaderDrone,
                                            CharacterDrone.KindOfTeam.EnymyDrone);
            // PvP and ordinary drones turn on the player's character display; the boss and wall
            // branches leave it unchanged.
            _gameManager.SetMyCharacterDisplay(true);
        }
        else
        {
            // get stage informations
            SchemaMissionInfoData missionInfoData = SchemaFileManager.GetMissionInfoData(_missionGroup, missionNumber);
            // _stage counts from 1, so stage 1 reads index 0; stage 0 or a stage above the list
            // length fails with an out-of-range exception.
            enymyDroneInfoSchema = missionInfoData.arrayOfEnymyDroneInfo[_stage-1];

            // Will be seted this character is boss or just drone character. 
            droneType = GlobalConfig.GetDroneType(enymyDroneInfoSchema.kindOfDrone);

            if (droneType == "BOSS")
            {
                // 보스 드론인 경우, Leader Drone 으로 설정한다.
                cp_enymyDrone.SetDroneCharacter(enymyDroneInfoSchema.kindOfDrone,
                                                enymyDroneInfoSchema.char_level,
                                                CharacterDrone.CharacterType.LeaderDrone,
                                                CharacterDrone.KindOfTeam.EnymyDrone);
            }
            else if(droneType == "WALL")
            {
                // 성벽인 경우, Wall Drone 으로 설정한다.
                cp_enymyDrone.SetDroneCharacter(enymyDroneInfoSchema.kindOfDrone,
                                                enymyDroneInfoSchema.char_level,
                                                CharacterDrone.CharacterType.WallDrone,
                                                CharacterDrone.KindOfTeam.EnymyDrone);
            }
            else
            {
                // 일반 드론.
                cp_enymyDrone.SetDroneCharacter(enymyDroneInfoSchema.kindOfDrone,
                                                enymyDroneInfoSchema.char_level,
                                                CharacterDrone.CharacterType.SoldierDrone,
                                                CharacterDrone.KindOfTeam.EnymyDrone);

                // will be display my character
                _gameManager.SetMyCharacterDisplay(true);
            }
        }

        // set status
        maxLife = enymyDroneInfoSchema.life;
        // Life and defense start at their maximums; currentDEF and defensePoint both take the
        // schema's def value.
        currentLife = enymyDroneInfoSchema.life;

        maxDEF = enymyDroneInfoSchema.def;
        currentDEF = enymyDroneInfoSchema.def;

        attackPoint = enymyDroneInfoSchema.dmg;
        defensePoint = enymyDroneInfoSchema.def;

        dmg_type = enymyDroneInfoSchema.dmg_type;
        dmg_turn = enymyDroneInfoSchema.dmg_turn;
        dmg_value = enymyDroneInfoSchema.dmg_value;

        // check wall drone
        if (droneType == "WALL")
        {
            // Walls pass false to the appearing motion, and all other types pass true.
            cp_enymyDrone.StartAppearingAndDirectRestMotion(false);
        }
        else
        {
            cp_enymyDrone.StartAppearingAndDirectRestMotion(true);
        }

        // Display Label of Character DisplayName
        cp_labelOfDisplayName.gameObject.SetActive(true);
        cp_labelOfDisplayName.text = enymyDroneInfoSchema.displayname;

        // The label moves 400 units left and then 400 right, so it ends where it started before
        // being hidden, ready for the next creation.
        BBActionForTime action_mv1 = cp_actionManager.BBAction_MoveBy(cp_labelOfDisplayName.gameObject, 0.2f, 1.5f, new Vector3(-400f, 0f, 0f));
        BBActionForTime action_mv2 = cp_actionManager.BBAction_MoveBy(cp_labelOfDisplayName.gameObject, 0.2f, 2f, new Vector3(400f, 0f, 0f));

        BBActionSequence seq = cp_actionManager.BBAction_Sequence(action_mv1, action_mv2);
        seq.completeCallback += () =>
        {
            cp_labelOfDisplayName.gameObject.SetActive(false);
        };
        seq.RunAction();
    }

    public void StartAttackMotionNormal()
    {
        StartCoroutine(_StartAttackMotionNormal());
    }

    IEnumerator _StartAttackMotionNormal()
    {
        cp_enymyDrone.StartAttackMotion();

        yield return true;
    }

    public void StartAttackMotionWithCriticalSteam()
    {
        StartCoroutine(_StartAttackMotionWithCriticalSteam());
    }

    IEnumerator _StartAttackMotionWithCriticalSteam()
    {
        cp_enymyDrone.StartSteamEffect();
        // The steam effect gets 0.3 seconds before the attack motion starts; the attack-fail
        // variant below waits 0.5 seconds.
        yield return new WaitForSeconds(0.3f);
        cp_enymyDrone.StartAttackMotion();

        yield return true;
    }

    public void StartAttackMotionWithAttackFail()
    {
        StartCoroutine(_StartAttackMotionWithAttackFail());
    }

    IEnumerator _StartAttackMotionWithAttackFail()
    {
        cp_enymyDrone.StartAttackFailEffect();
        yield return new WaitForSeconds(0.5f);
        
        cp_enymyDrone.StartAttackMotion();

        yield return true;
    }

    public void StartDeathEffect()
    {
        // The three DarkSpace tower kinds get a death position of 722 before the death effect;
        // other drones start it without setting a position.
        if (enymyDroneInfoSchema.kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace11_Small_Tower)
        {
            cp_enymyDrone.SetDeathPosition(722f);
        }
        else if (enymyDroneInfoSchema.kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace12_Middle_Tower)
        {
            cp_enymyDrone.SetDeathPosition(722f);
        }
        else if (enymyDroneInfoSchema.kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace13_High_Tower)
        {
            cp_enymyDrone.SetDeathPosition(722f);
        }

        cp_enymyDrone.StartDeathEffect();
    }

    public void StartHeallingApEffect()
    {
        cp_enymyDrone.StartHeallingAP_Effect();
    }

    public void StartHeallingDefEffect()
    {
        cp_enymyDrone.StartHeallingDEF_Effect();
    }

    public void StartReceiveAttackking()
    {
        cp_enymyDrone.StartReceiveAttackking();
    }

    public void StartNoMoveState()
    {
        // StartNoMoveClearEffect is the only method here that resets this flag to false.
        isNoMoveThisTurn = true;
        cp_enymyDrone.StartNoMoveEffect();        
    }

    public void StartNoMoveClearEffect()
    {
        isNoMoveThisTurn = false;
        cp_enymyDrone.StartNoMoveClearEffect();
    }

    public void StartJoyJumpingEffect(int _count)
    {
        cp_enymyDrone.StartJoyJumping(_count);        
    }
    
}
