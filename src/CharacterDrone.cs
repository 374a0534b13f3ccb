/*
 * Drives one drone character on the battlefield. SetDroneCharacter fixes its kind, grade, role and
 * team, mirrors enemies, loads the sprite animation library and starts the rest clip. The motion
 * methods then move it through the StateOfCharacter values: appear, rest, attack, get hit, die or
 * disappear. Each builds a clip name from kind, grade, motion and, for leaders, a skin number.
 * Timed moves, tints and shakes go through BBActionManager, whose completion callbacks return the
 * drone to rest or hide it. Effect methods spawn prefabs as children of the character sprite so
 * the effects follow its moves.
 */
using Holoville.HOTween;
using System;

using UnityEngine;

public class CharacterDrone : MonoBehaviour {
    public enum CharacterType {
        LeaderDrone, SoldierDrone, WallDrone
    }

    public enum KindOfTeam {
        OurDrone, EnymyDrone
    }

    public enum StateOfCharacter {
        Hide, Appearing, Disappearing, Rest, Attacking, ReceiveAttacking, Death
    }

    public GameObject prefab_AttackFailEffect;
    public GameObject prefab_HeallingAPEffect;
    public GameObject prefab_HeallingDefEffect;
    public GameObject prefab_SteamEffect;
    public GameObject prefab_NoMoveEffect;

    public GameObject shadowOBJ;

    public tk2dSpriteAnimator cp_deathEffectAnimator;
    public tk2dSpriteAnimator cp_characterAnimator;
    public tk2dSpriteAnimation effectAnimationLibrary;

    /// <summary>
    /// Set by StartNoMoveEffect and checked by StartNoMoveClearEffect, so the tint is reset only
    /// after a darkening.
    /// </summary>
    public bool isNoMoveState = false;


    public GlobalConfig.DroneKindOf kindOfDrone = GlobalConfig.DroneKindOf.Photon11_Leader_Blackbun;
    public CharacterType characterType = CharacterType.LeaderDrone;
    /// <summary>
    /// Starts as Hide. The appear, rest, attack, hit and death methods switch it, StartDisappear
    /// checks it, and the hit callback reads it to avoid resting after death.
    /// </summary>
    public StateOfCharacter stateOfCharacter = StateOfCharacter.Hide;

    public KindOfTeam kindOfTeam = KindOfTeam.OurDrone;

    private BBActionManager cp_ActionManager;
    /// <summary>
    /// Read when building leader clip names for our team; its selectedSkinKindOf plus one becomes
    /// the skin suffix.
    /// </summary>
    private DroneInfoData atkTeamLeaderDroneData;

    // 캐릭터의 애니메이션 라이브러리 파일
    private tk2dSpriteAnimation cp_characterAnimationLibrary;
    private Color originalColor;    // the sprite's colour before the red flash

    public int gradeLevel = 1;

    private SoundManager cp_soundManager;

    /// <summary>
    /// Caches shared services before any other method runs. A GameObject tagged SoundManager with a
    /// SoundManager component must exist by then, because the hit, appear and death sounds use it.
    /// </summary>
    void Awake () {
        cp_ActionManager = BBActionManager.shared ();
        atkTeamLeaderDroneData = FileDataManager.GetAttackTeamLeaderDroneData ();

        cp_soundManager = GameObject.FindWithTag ("SoundManager").GetComponent<SoundManager> ();
    }

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// Must run before the motion methods, since it sets the fields they build clip names from and
    /// loads the library those clips are played from.
    /// </summary>
    public void SetDroneCharacter (GlobalConfig.DroneKindOf _kindOfDrone, int _gradeLevel, CharacterType _characterType, KindOfTeam _kindOfTeam)
    {
        this.kindOfDrone = _kindOfDrone;
        this.gradeLevel = _gradeLevel;
        this.characterType = _characterType;
        this.kindOfTeam = _kindOfTeam;

        // 하나의 Y축, -Y축 기준으로 회전을 시킴
        if (this.kindOfTeam == KindOfTeam.OurDrone)    {
            // Flips the drone through the x scale. Our leader faces the default way at 1 and
            // enemies of every role are mirrored at -1. Our soldier and wall keep whatever scale
            // they already had.
            if (characterType == CharacterType.LeaderDrone)   {
                gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
            }
            else if (characterType == CharacterType.SoldierDrone)    {
            }
        }
        else    {
            if (characterType == CharacterType.LeaderDrone)    {
                gameObject.transform.localScale = new Vector3 (-1f, 1f, 1f);
            }
            else if (characterType == CharacterType.SoldierDrone)    {
                gameObject.transform.localScale = new Vector3 (-1f, 1f, 1f);
            }
            else   {
                gameObject.transform.localScale = new Vector3 (-1f, 1f, 1f);
            }
        }

        // 캐릭터 애니메이션 Library 부착
        string droneType = string.Empty;
        string droneKindOfString = string.Empty;
        // The kind's numeric value selects a family and a number counted from the start of that
        // family's range. For example, 35 falls in 32 to 41, giving Boson and 35 - 31 = 4, so the
        // file becomes SA_Boson4. A value in none of the ranges leaves both parts empty.
        string fileName = string.Empty;

        // (1) Photon
        if ((int)this.kindOfDrone >= 1 && (int)this.kindOfDrone <= 11) {
            droneType = "Photon"; droneKindOfString = ( (int)this.kindOfDrone ).ToString ();
        }
        // (2) Boson
        else if ((int)this.kindOfDrone >= 32 && (int)this.kindOfDrone <= 41) {
            droneType = "Boson"; droneKindOfString = ( (int)this.kindOfDrone - 31 ).ToString ();
        }
        // (3) Graviton
        else if ((int)this.kindOfDrone >= 12 && (int)this.kindOfDrone <= 21) {
            droneType = "Graviton"; droneKindOfString = ( (int)this.kindOfDrone - 11 ).ToString ();
        }
        // (4) Gluon
        else if ((int)this.kindOfDrone >= 22 && (int)this.kindOfDrone <= 31) {
            droneType = "Gluon"; droneKindOfString = ( (int)this.kindOfDrone - 21 ).ToString ();
        }
        // (5) Darkspace
        else if ((int)this.kindOfDrone >= 42 && (int)this.kindOfDrone <= 54) {
            droneType = "Darkspace"; droneKindOfString = ( (int)this.kindOfDrone - 41 ).ToString ();
        }

        // 그 결과물인 파일명은
        fileName = "SA_" + droneType + droneKindOfString;

        // The loaded library replaces the animator's current one, so every clip played afterwards
        // must exist in it.
        cp_characterAnimationLibrary = Resources.Load ("SpriteAnimation/CharacterAnim/" + fileName, typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;

        cp_characterAnimator.Library = cp_characterAnimationLibrary;

        StartRestMotion ();
    }

    /// <summary>
    /// Raised when the animated appearance move completes, before the appear sound and rest clip.
    /// It is not raised when appearing without animation.
    /// </summary>
    public event System.Action WhenAppearingFinished;

    /// <summary>
    /// Activates the object and sets Appearing. With animation, the sprite starts 500 units up and
    /// is moved back to its resting offset. Without animation, it is placed there at once and tower
    /// kinds get fixed positions.
    /// </summary>
    public void StartAppearingAndDirectRestMotion (bool withAnimation)
    {
        this.gameObject.SetActive (true);

        BBDebug.Log (" 캐릭터가 출현하는 연출을 시작해준다 Animation : " + withAnimation);

        // 연출전에는 외부에서 못건들이게  !!!!! 여기서 protect가 풀림
        stateOfCharacter = StateOfCharacter.Appearing;

        // Resets the tint to opaque white so a colour left over from a hit flash or a darkening
        // does not carry into the new appearance.
        cp_characterAnimator.Sprite.color = new Color (1, 1, 1, 1);

        // Rest Motion 시작
        if (withAnimation == true)    {
            // 잠시 비켜주었다가 
            cp_characterAnimator.transform.localPosition = new Vector3 (0f, 500f, -1f);

            // Enemies are also moved as a whole to a fixed spot before their sprite comes down.
            if (kindOfTeam == CharacterDrone.KindOfTeam.EnymyDrone) {
                this.gameObject.transform.localPosition = new Vector3 (500f, 700f, -1f);
            }

            BBActionForTime moveAction = cp_ActionManager.BBAction_MoveTo (cp_characterAnimator.gameObject, 0f, 0f, new Vector3 (0f, 0f, -1f));

            // 이동이 끝나는 시점을 체크할 수 있도록
            moveAction.completeCallback += () => {
                if (WhenAppearingFinished != null) {
                    WhenAppearingFinished.Invoke ();
                }

                cp_soundManager.effectDroneAppear ();

                StartRestMotion ();
            };

            moveAction.RunAction ();
        }
        else    {
            cp_characterAnimator.transform.localPosition = new Vector3 (0f, 0f, -1f);

            // Only these three tower kinds get fixed positions; other kinds keep their current
            // object position.
            if (kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace11_Small_Tower)   {
                this.gameObject.transform.localPosition = new Vector3 (321f, 711f, -1f);
            }
            else if (kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace12_Middle_Tower)   {
                this.gameObject.transform.localPosition = new Vector3 (321f, 670f, -1f);
            }
            else if (kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace13_High_Tower)  {
                this.gameObject.transform.localPosition = new Vector3 (320f, 790f, -1f);
            }

            StartRestMotion ();
        }
    }

    /// <summary>
    /// Ignored for inactive objects and for ones already in Hide. Otherwise it moves the sprite up
    /// by 500 and, when that finishes, marks the drone Hide and deactivates it.
    /// StartAppearingAndDirectRestMotion undoes both.
    /// </summary>
    public void StartDisappear ()
    {
        // 죽었던놈이면 지시무시
        if (this.gameObject.activeSelf == false) {
            return;
        }

        if (stateOfCharacter == StateOfCharacter.Hide) {
            return;
        }


        // 아무런 Motion도 취하지 않음 (Protected)
        this.stateOfCharacter = StateOfCharacter.Disappearing;

        // 천천히 사라지는 효과
        BBActionForTime moveAction = cp_ActionManager.BBAction_MoveTo (cp_characterAnimator.gameObject, 0.3f, 0f, new Vector3 (0, 500f, 0f));

        // 이동이 끝나는 시점을 체크할 수 있도록
        moveAction.completeCallback += () => {
            stateOfCharacter = StateOfCharacter.Hide;

            this.gameObject.SetActive (false);
        };

        moveAction.RunAction ();
    }


    // 종류/등급/모션
    public void StartRestMotion ()
    {
        // Also serves as the end point of the appear, attack and hit sequences. The family ranges
        // match those in SetDroneCharacter, but the names here are lower case.
        stateOfCharacter = StateOfCharacter.Rest;

        string strDroneType = string.Empty;
        string kindOfDroneString = string.Empty;
        string strGradeLevel = string.Empty;
        string strMotionType = string.Empty;

        string skinLevelString = string.Empty;

        // (1) Photon
        if ((int)this.kindOfDrone >= 1 && (int)this.kindOfDrone <= 11) {
            strDroneType = "photon";
            kindOfDroneString = ( (int)this.kindOfDrone ).ToString ();
        }
        // (2) Boson
        else if ((int)this.kindOfDrone >= 32 && (int)this.kindOfDrone <= 41) {
            strDroneType = "boson";
            kindOfDroneString = ( (int)this.kindOfDrone - 31 ).ToString ();
        }
        // (3) Graviton
        else if ((int)this.kindOfDrone >= 12 && (int)this.kindOfDrone <= 21) {
            strDroneType = "graviton";
            kindOfDroneString = ( (int)this.kindOfDrone - 11 ).ToString ();
        }
        // (4) Gluon
        else if ((int)this.kindOfDrone >= 22 && (int)this.kindOfDrone <= 31) {
            strDroneType = "gluon";
            kindOfDroneString = ( (int)this.kindOfDrone - 21 ).ToString ();
        }
        // (5) DarkSpace
        else if ((int)this.kindOfDrone >= 42 && (int)this.kindOfDrone <= 54) {
            strDroneType = "darkspace";
            kindOfDroneString = ( (int)this.kindOfDrone - 41 ).ToString ();
        }

        strGradeLevel = this.gradeLevel.ToString ();
        strMotionType = "rest";

        // Example: a grade 2 Boson soldier of kind 35 plays boson_4_2_rest. Our leader appends its
        // skin number, and an enemy leader always appends 1.
        string playAnimationClip = string.Empty;

        // 아군드론, 리더 : 커스터마이징이 반영되거나
        // (적기지에는 적드론만이 나오므로)
        if (kindOfTeam == KindOfTeam.OurDrone)   {
            if (characterType == CharacterType.LeaderDrone) {
                // The skin suffix is the selected skin enum value plus one.
                skinLevelString = ( (int)this.atkTeamLeaderDroneData.selectedSkinKindOf + 1 ).ToString ();
                playAnimationClip = strDroneType + "_" + kindOfDroneString + "_" + strGradeLevel + "_" + strMotionType + "_" + skinLevelString;
            }
            else   {
                playAnimationClip = strDroneType + "_" + kindOfDroneString + "_" + strGradeLevel + "_" + strMotionType;
            }     
        }
        // 그 이외 Soldier/Wall은 본래 것
        else    {
            if (characterType == CharacterType.LeaderDrone)	{
                playAnimationClip = strDroneType + "_" + kindOfDroneString + "_" + strGradeLevel + "_" + strMotionType + "_" + "1";
            }
            else	{
                playAnimationClip = strDroneType + "_" + kindOfDroneString + "_" + strGradeLevel + "_" + strMotionType;
            }
        }

        this.cp_characterAnimator.Play (playAnimationClip);
    }

    /// <summary>
    /// Plays the attack clip and returns to rest when it ends. The healing effects call it too, so
    /// they get the same motion.
    /// </summary>
    public void StartAttackMotion ()
    {
        BBDebug.Log ("  공격 모션을 시작해준다 : " + kindOfDrone);
        this.stateOfCharacter = StateOfCharacter.Attacking;

        string strDroneType = string.Empty;
        string kindOfDroneString = string.Empty;
        string strGradeLevel = string.Empty;
        string strMotionType = string.Empty;

        string skinLevelString = string.Empty;

        // (1) Photon
        if ((int)this.kindOfDrone >= 1 && (int)this.kindOfDrone <= 11) {
            strDroneType = "photon";
            kindOfDroneString = ( (int)this.kindOfDrone ).ToString ();
        }
        // (2) Boson
        else if ((int)this.kindOfDrone >= 32 && (int)this.kindOfDrone <= 41) {
            strDroneType = "boson";
            kindOfDroneString = ( (int)this.kindOfDrone - 31 ).ToString ();
        }
        // (3) Graviton
        else if ((int)this.kindOfDrone >= 12 && (int)this.kindOfDrone <= 21) {
            strDroneType = "graviton";
            kindOfDroneString = ( (int)this.kindOfDrone - 11 ).ToString ();
        }
        // (4) Gluon
        else if ((int)this.kindOfDrone >= 22 && (int)this.kindOfDrone <= 31) {
            strDroneType = "gluon";
            kindOfDroneString = ( (int)this.kindOfDrone - 21 ).ToString ();
        }
        // (5) Darkspace
        else if ((int)this.kindOfDrone >= 42 && (int)this.kindOfDrone <= 54) {
            strDroneType = "darkspace";
            kindOfDroneString = ( (int)this.kindOfDrone - 41 ).ToString ();
        }

        strGradeLevel = this.gradeLevel.ToString ();
        strMotionType = "attack";

        string playAnimationClip = string.Empty;

        // 아군드론, 리더 : 커스터마이징이 반영되거나
        // (적기지에는 적드론만이 나오므로)
        if (kindOfTeam == KindOfTeam.OurDrone)    {
            if (characterType == CharacterType.LeaderDrone) {
                skinLevelString = ( (int)this.atkTeamLeaderDroneData.selectedSkinKindOf + 1 ).ToString ();
                playAnimationClip = strDroneType + "_" + kindOfDroneString + "_" + strGradeLevel + "_" + strMotionType + "_" + skinLevelString;
            }
            else    {
                playAnimationClip = strDroneType + "_" + kindOfDroneString + "_" + strGradeLevel + "_" + strMotionType;
            }
        }
        // 그 이외 Soldier/Wall은 본래 것
        else    {
            if (characterType == CharacterType.LeaderDrone)	{
                playAnimationClip = strDroneType + "_" + kindOfDroneString + "_" + strGradeLevel + "_" + strMotionType + "_" + "1";
            }
            else	{
                playAnimationClip = strDroneType + "_" + kindOfDroneString + "_" + strGradeLevel + "_" + strMotionType;
            }
        }

        cp_characterAnimator.Play (playAnimationClip);

        // Complete Callback
        cp_characterAnimator.AnimationCompleted = null;
        cp_characterAnimator.AnimationCompleted += (_animator, _clip) => {
            StartRestMotion ();
        };
    }

    /// <summary>
    /// Plays the hit sound and stops the current clip. It then flashes the sprite red and back four
    /// times and shakes it sideways, and at the end restores the colour and rests, unless the drone
    /// died meanwhile.
    /// </summary>
    public void StartReceiveAttackking ()
    {
        cp_soundManager.effectReceiveAttack ();

        // 피격의 경우 정지된 자동화면이 제외된다
        if (stateOfCharacter != StateOfCharacter.ReceiveAttacking) originalColor = cp_characterAnimator.Sprite.color;
        stateOfCharacter = StateOfCharacter.ReceiveAttacking;
        cp_characterAnimator.Stop ();

        // Tint Effect로 Flash효과

        BBActionForTime tintRedAction = cp_ActionManager.BBAction_TintTo (cp_characterAnimator.gameObject, 0.1f, 0f, new Color (1f, 0f, 0f, 1f), BBActionManager.BBActionGraphicType.TOOLKIT_2D);
        // Built with originalColor as it stands now. The completion callback below also sets that
        // colour directly once all loops have ended.
        BBActionForTime tintBackAction = cp_ActionManager.BBAction_TintTo (cp_characterAnimator.gameObject, 0.1f, 0f, originalColor, BBActionManager.BBActionGraphicType.TOOLKIT_2D);

        BBActionSequence sequence = cp_ActionManager.BBAction_Sequence (new BBActionForTime[] { tintRedAction, tintBackAction });
        sequence.SetLoopCount (4);

        // Complete Callback
        sequence.completeCallback += () => {
            // 아직 살아있을 때
            cp_characterAnimator.Sprite.color = originalColor;

            // StartDeathEffect may have run while the sprite was flashing, and resting then would
            // replace the death clip.
            if (this.stateOfCharacter != StateOfCharacter.Death) {
                StartRestMotion ();
            }
        };

        sequence.RunAction ();



        // Moves left and then right by the same 14 units, so after six loops the sprite ends at
        // its starting offset.
        BBActionForTime vibrateAction1 = cp_ActionManager.BBAction_MoveBy (cp_characterAnimator.gameObject, 0.05f, 0f, new Vector3 (-14f, 0f, 0f));
        BBActionForTime vibrateAction2 = cp_ActionManager.BBAction_MoveBy (cp_characterAnimator.gameObject, 0.05f, 0f, new Vector3 (14f, 0f, 0f));

        BBActionSequence sequence2 = cp_ActionManager.BBAction_Sequence (new BBActionForTime[] { vibrateAction1, vibrateAction2 });
        sequence2.SetLoopCount (6);
        sequence2.RunAction ();       
    }

    /// <summary>
    /// Changes only the world y position and keeps x and z.
    /// </summary>
    public void SetDeathPosition (float _position)
    {
        this.gameObject.transform.position = new Vector3 (this.gameObject.transform.position.x,
        																		_position,
        																		this.gameObject.transform.position.z);
    }

    /// <summary>
    /// Switches the animator to the effect library, so the character clips are unavailable until
    /// SetDroneCharacter loads them again. The completion handler is cleared so a pending attack
    /// end cannot start a rest clip over the death clip.
    /// </summary>
    public void StartDeathEffect ()
    {
        stateOfCharacter = StateOfCharacter.Death;

        // 리소스는 EffectLibrary로 변경
        this.cp_characterAnimator.Library = effectAnimationLibrary;
        cp_characterAnimator.AnimationCompleted = null;

        cp_characterAnimator.Play ("Death");


        // 하얀 Circle 연기 폭발
        cp_deathEffectAnimator.gameObject.SetActive (true);
        // Activated before playing, since the death effect's GameObject may be inactive.
        cp_deathEffectAnimator.Play ();


        // 캐릭터 피격당하면 파열 사운드
        cp_soundManager.effectDroneDeath ();
    }



    /// <summary>
    /// Ignored for inactive drones. A count of -1 is passed through unchanged, and any other count
    /// is doubled because the Yoyo loop spends one loop going up and one coming back. For example,
    /// 3 becomes 6 loops, giving three full jumps of 100 units.
    /// </summary>
    public void StartJoyJumping (int _count)
    {
        // 죽었던놈이면 지시무시
        if (this.gameObject.activeSelf == false) {
            return;
        }

        if (_count != -1) {
            _count *= 2;
        }

        BBActionForTime jump = cp_ActionManager.BBAction_MoveBy (cp_characterAnimator.gameObject, 0.15f, 0f, new Vector3 (0f, 100f, 0f), EaseType.EaseOutCubic);
        jump.loopCount = _count;
        jump.SetLoopType (LoopType.Yoyo);

        jump.RunAction ();
    }

    /// <summary>
    /// Attaches the effect under the character sprite, 55 units up, so it moves with the sprite. It
    /// then plays the attack clip, which returns to rest on completion.
    /// </summary>
    public void StartHeallingAP_Effect ()
    {
        GameObject healAPOBJ = (GameObject)Instantiate (this.prefab_HeallingAPEffect);
        healAPOBJ.transform.parent = cp_characterAnimator.transform;
        healAPOBJ.transform.localPosition = new Vector3 (0, 55, -1);

        StartAttackMotion ();
    }

    /// <summary>
    /// Same as the AP version but with the defence prefab.
    /// </summary>
    public void StartHeallingDEF_Effect ()
    {
        GameObject healDEFOBJ = (GameObject)Instantiate (this.prefab_HeallingDefEffect);
        healDEFOBJ.transform.parent = cp_characterAnimator.transform;
        healDEFOBJ.transform.localPosition = new Vector3 (0, 55, -1);

        StartAttackMotion ();
    }

    /// <summary>
    /// Places the effect higher, at 105 units, and plays no motion, leaving the current clip and
    /// state as they are.
    /// </summary>
    public void StartAttackFailEffect ()
    {
        GameObject attackFailOBJ = (GameObject)Instantiate (this.prefab_AttackFailEffect);
        attackFailOBJ.transform.parent = cp_characterAnimator.transform;
        attackFailOBJ.transform.localPosition = new Vector3 (0, 105, -1);
    }

    /// <summary>
    /// Same placement as the attack-fail effect, also without any motion.
    /// </summary>
    public void StartSteamEffect ()
    {
        GameObject steamOBJ = (GameObject)Instantiate (this.prefab_SteamEffect);
        steamOBJ.transform.parent = cp_characterAnimator.transform;
        steamOBJ.transform.localPosition = new Vector3 (0, 105, -1);
    }

    /// <summary>
    /// Ignored for inactive drones. Sets isNoMoveState, attaches the effect and shakes the sprite
    /// by 10 units each way six times, ending where it started. It then darkens the sprite to 30
    /// percent grey until StartNoMoveClearEffect runs.
    /// </summary>
    public void StartNoMoveEffect ()
    {
        // 죽었던놈이면 지시무시
        if (this.gameObject.activeSelf == false) {
            return;
        }

        isNoMoveState = true;

        GameObject noMoveOBJ = (GameObject)Instantiate (this.prefab_NoMoveEffect);
        noMoveOBJ.transform.parent = cp_characterAnimator.transform;
        noMoveOBJ.transform.localPosition = new Vector3 (0, 70, -1);

        // 그리고 흔들어주기
        BBActionForTime vibrateAction1 = cp_ActionManager.BBAction_MoveBy (cp_characterAnimator.gameObject, 0.02f, 0f, new Vector3 (-10f, 0f, 0f));
        BBActionForTime vibrateAction2 = cp_ActionManager.BBAction_MoveBy (cp_characterAnimator.gameObject, 0.02f, 0f, new Vector3 (+10f, 0f, 0f));

        BBActionSequence sequence = cp_ActionManager.BBAction_Sequence (new BBActionForTime[] { vibrateAction1, vibrateAction2 });
        sequence.SetLoopCount (6);
        sequence.RunAction ();

        // Dark Color 변경
        cp_characterAnimator.Sprite.color = new Color (0.3f, 0.3f, 0.3f, 1f);
    }

    /// <summary>
    /// Acts only after StartNoMoveEffect, so a second call, or a call on an unaffected drone,
    /// changes nothing.
    /// </summary>
    public void StartNoMoveClearEffect ()
    {
        // 이동 불능 이펙트를 장착한 상태가 아니면 return
        if (isNoMoveState == false) {
            return;
        }

        isNoMoveState = false;

        // Resets to opaque white, not originalColor, which is captured only on hits.
        cp_characterAnimator.Sprite.color = new Color (1, 1, 1, 1);
    }


}
