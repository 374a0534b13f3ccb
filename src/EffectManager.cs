/*
 * Spawns and drives the battle screen's visual effects. Both attack methods reuse the single
 * attackEffectOBJ: each call moves it, swaps its tk2d animation library loaded from Resources and
 * plays a clip with a matching sound. When the clip ends, the object is hidden and the caller's
 * callback runs. Most other methods instantiate a prefab per call and parent it under this object.
 * Some hand the instance to its own component; others animate it with BBActionManager actions and
 * destroy it when the fade ends.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour {

    public GameObject prefab_NumberEffect;
    public GameObject prefab_CriticalRedLinesEffect;
    public GameObject prefab_StageNumberShowEffect;
    public GameObject prefab_myTurnLabelEffect;
    public GameObject prefab_labelOfLetterEffect;
    public GameObject prefab_getGoldEffect;
    public GameObject prefab_tileRotateEffect;
    public GameObject prefab_tileComboStarEffect;
    public GameObject prefab_comboLetterEffect;
    /// <summary>
    /// Shared by both attack methods, so only one attack animation shows at a time; it needs a
    /// tk2dSpriteAnimator, which is activated for each attack and deactivated when its clip
    /// completes.
    /// </summary>
    public GameObject attackEffectOBJ;

    BBActionManager cp_actionManager;
    SoundManager cp_soundManager;

    void Awake()
    {
        cp_actionManager = BBActionManager.shared();
        // FindWithTag returns null when no object has the SoundManager tag, so such an object must
        // exist when this component wakes or this line throws; every attack sound goes through
        // this cached reference.
        cp_soundManager = GameObject.FindWithTag("SoundManager").gameObject.GetComponent<SoundManager>();
    }

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {

	}

    /// <summary>
    /// Plays the attack clip for a weapon kind and calls _WhenFinishEffect when the clip completes;
    /// that callback is the caller's only signal that the animation has ended.
    /// </summary>
    public void StartAttackEffectWithWeaponKindOf(GlobalConfig.WeaponKindOf _kindOfWeapon, bool _isMyAttack, System.Action _WhenFinishEffect, bool isWall)
    {
        // start position case.
        if (isWall)
        {
            // Wall targets sit higher, so the effect starts at y 820 instead of 658; x 320 and z
            // -10 are the same in both cases.
            attackEffectOBJ.transform.localPosition = new Vector3(320f, 820f, -10f);
        }
        else
        {
            attackEffectOBJ.transform.localPosition = new Vector3(320f, 658f, -10f);
        }
        
        

        tk2dSpriteAnimator t_tk2dSpriteAnimator = attackEffectOBJ.GetComponent<tk2dSpriteAnimator>();
        t_tk2dSpriteAnimator.gameObject.SetActive(true);

        // Clearing the event first drops the handler left by an earlier attack; without it, each
        // call would add a handler and one finished clip would run every earlier callback too. A
        // new attack started while a clip still plays replaces the earlier callback, which then
        // never runs.
        t_tk2dSpriteAnimator.AnimationCompleted = null;
        t_tk2dSpriteAnimator.AnimationCompleted += (tk2dSpriteAnimator _animator, tk2dSpriteAnimationClip _clip) =>
        {
            attackEffectOBJ.SetActive(false);
            if (_WhenFinishEffect != null) _WhenFinishEffect();
        };

        BBDebug.Log("ATTACK  : " + _kindOfWeapon);

        // FlipX is set on every call because the object is shared and would otherwise keep the
        // flip from the previous attacker.
        if (_isMyAttack)
        {
            t_tk2dSpriteAnimator.Sprite.FlipX = false;
        }
        else
        {
            t_tk2dSpriteAnimator.Sprite.FlipX = true;
        }

        tk2dSpriteAnimation t_tk2dSpriteAnimation;

        // The chosen name is used twice, as the suffix of the Resources path and as the clip to
        // play, so each library asset must hold a clip named like its file: Sword gives
        // SA_graviton_sword holding clip graviton_sword. Missile reuses the guided-missile sound,
        // and all four towers use the railgun sound.
        string t_animationName = string.Empty;
        if (_kindOfWeapon == GlobalConfig.WeaponKindOf.BeamGun)
        {
            t_animationName = "boson_beamgun";
            cp_soundManager.effectBeamGun();
        }
        else if (_kindOfWeapon == GlobalConfig.WeaponKindOf.BlackEnergy)
        {
            t_animationName = "darkspace_black_energy";
            cp_soundManager.effectDarkEnergyl();
        }
        else if (_kindOfWeapon == GlobalConfig.WeaponKindOf.FollowMissile)
        {
            t_animationName = "gluon_guide_missile";
            cp_soundManager.effectGuidedMissile();
        }
        else if (_kindOfWeapon == GlobalConfig.WeaponKindOf.Hammer)
        {
            t_animationName = "graviton_hammer";
            cp_soundManager.effectHammer();
        }
        else if (_kindOfWeapon == GlobalConfig.WeaponKindOf.IonCanon)
        {
            t_animationName = "boson_ion_cannon";
            cp_soundManager.effectIonCannon();
        }
        else if (_kindOfWeapon == GlobalConfig.WeaponKindOf.LightningStrike)
        {
            t_animationName = "photon_lightning_strike";
            cp_soundManager.effectLightning();
        }
        else if (_kindOfWeapon == GlobalConfig.WeaponKindOf.Missile)
        {
            t_animationName = "gluon_missile";
            cp_soundManager.effectGuidedMissile();
        }
        else if (_kindOfWeapon == GlobalConfig.WeaponKindOf.RailGun)
        {
            t_animationName = "photon_railgun";
            cp_soundManager.effectRailgun();
        }
        else if (_kindOfWeapon == GlobalConfig.WeaponKindOf.RedEnergy)
        {
            t_animationName = "darkspace_red_energy";
            cp_soundManager.effectRedEnergyl();
        }
        else if (_kindOfWeapon == GlobalConfig.WeaponKindOf.Sword)
        {
            t_animationName = "graviton_sword";
            cp_soundManager.effectSword();
        }
        else if (_kindOfWeapon == GlobalConfig.WeaponKindOf.PhotonTower)
        {
            t_animationName = "photon_tower";
            cp_soundManager.effectRailgun();
        }
        else if (_kindOfWeapon == GlobalConfig.WeaponKindOf.GravitonTower)
        {
            t_animationName = "graviton_tower";
            cp_soundManager.effectRailgun();
        }
        else if (_kindOfWeapon == GlobalConfig.WeaponKindOf.GluonTower)
        {
            t_animationName = "gluon_tower";
            cp_soundManager.effectRailgun();
        }
        else if (_kindOfWeapon == GlobalConfig.WeaponKindOf.BosonTower)
        {
            t_animationName = "boson_tower";
            cp_soundManager.effectRailgun();
        }
        BBDebug.Log("!@#!@#!@#!@#!@#!@# : NAme : " + t_animationName);
        // Resources.Load returns null when no asset of that type exists at the path; the library
        // is assigned before Play so the clip name is looked up in the new library.
        t_tk2dSpriteAnimation = Resources.Load("SpriteAnimation/AttackEffects/SA_" + t_animationName, typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;

        t_tk2dSpriteAnimator.Library = t_tk2dSpriteAnimation;
        t_tk2dSpriteAnimator.Play(t_animationName);

    }

    /// <summary>
    /// Follows the normal attack flow, but with one fixed start position and no wall case. Its
    /// clips come from the SpecialWeaponAtkEffects folder, and the sound is chosen after Play
    /// starts.
    /// </summary>
    public void StartSpecialWeaponAttack(GlobalConfig.SpecialWeaponType _specialWeaponType, bool _isMyAttack, System.Action _WhenFinishEffect)
    {
        // start position case.
        attackEffectOBJ.transform.localPosition = new Vector3(320f, 620f, -10f);

        tk2dSpriteAnimator t_tk2dSpriteAnimator = attackEffectOBJ.GetComponent<tk2dSpriteAnimator>();
        t_tk2dSpriteAnimator.gameObject.SetActive(true);

        // Cleared for the same reason as in the normal attack, since both methods share this
        // animator.
        t_tk2dSpriteAnimator.AnimationCompleted = null;
        t_tk2dSpriteAnimator.AnimationCompleted += (tk2dSpriteAnimator _animator, tk2dSpriteAnimationClip _clip) =>
        {
            attackEffectOBJ.SetActive(false);
            BBDebug.Log("FInish Special Attack Effect!");
            if (_WhenFinishEffect != null) _WhenFinishEffect();
        };

        BBDebug.Log("SPECIAL ATTACK  : " + _specialWeaponType);

        if (_isMyAttack)
        {
            t_tk2dSpriteAnimator.Sprite.FlipX = false;
        }
        else
        {
            t_tk2dSpriteAnimator.Sprite.FlipX = true;
        }

        tk2dSpriteAnimation t_tk2dSpriteAnimation;

        string t_animationName = string.Empty;
        if (_specialWeaponType == GlobalConfig.SpecialWeaponType.ACHO)
        {
            t_animationName = "special_weapon_achoo";
        }
        else if (_specialWeaponType == GlobalConfig.SpecialWeaponType.ATOM)
        {
            t_animationName = "special_weapon_atomic_bang";
        }
        else if (_specialWeaponType == GlobalConfig.SpecialWeaponType.BONK)
        {
            t_animationName = "special_weapon_bonk_hammer";
        }
        else if (_specialWeaponType == GlobalConfig.SpecialWeaponType.NEEDL)
        {
            t_animationName = "special_weapon_the_needle";
        }
        // ATOM, for example, maps to special_weapon_atomic_bang, which again serves as both the
        // file suffix after SA_ and the clip name.
        t_tk2dSpriteAnimation = Resources.Load("SpriteAnimation/SpecialWeaponAtkEffects/SA_" + t_animationName, typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;

        t_tk2dSpriteAnimator.Library = t_tk2dSpriteAnimation;
        t_tk2dSpriteAnimator.Play(t_animationName);

        if (_specialWeaponType == GlobalConfig.SpecialWeaponType.ACHO)
        {
            cp_soundManager.effectAchoo();
        }
        else if (_specialWeaponType == GlobalConfig.SpecialWeaponType.ATOM)
        {
            cp_soundManager.effectAtomicBang();
        }
        else if (_specialWeaponType == GlobalConfig.SpecialWeaponType.BONK)
        {
            cp_soundManager.effectBonkHammer();
        }
        else if (_specialWeaponType == GlobalConfig.SpecialWeaponType.NEEDL)
        {
            cp_soundManager.effectNeedle();
        }

    }

    /// <summary>
    /// Creates a new instance per call, so overlapping calls produce separate effects; the delay
    /// goes unchanged to CriticalEffect.StartEffect.
    /// </summary>
    public void StartCriticalRedLinesMoveEffect(float _delay, bool isWall)
    {
        GameObject I_criticalLinesEffect = Instantiate(prefab_CriticalRedLinesEffect) as GameObject;
        // Assigning parent keeps the world position, so the localPosition set next is what places
        // the effect in this object's space.
        I_criticalLinesEffect.transform.parent = gameObject.transform;
        
        // set position
        if (isWall)
        {
            // Raised by 124 units for wall targets.
            I_criticalLinesEffect.transform.localPosition = new Vector3(640f, 674f, 80f);
        }
        else
        {
            I_criticalLinesEffect.transform.localPosition = new Vector3(640f, 550f, 80f);
        }
        
        CriticalEffect t_criticalEffect = I_criticalLinesEffect.GetComponent<CriticalEffect>();
        t_criticalEffect.StartEffect(_delay);
    }

    /// <summary>
    /// _position is in this object's local space; the spawned NumberEffect lays out the digits and
    /// destroys itself when its animation sequence completes.
    /// </summary>
    public void StartNumberEffect(int number, Vector3 _position)
    {
        GameObject I_numberEffect = Instantiate(prefab_NumberEffect) as GameObject;
        NumberEffect t_numberEffect = I_numberEffect.GetComponent<NumberEffect>();
        t_numberEffect.transform.parent = gameObject.transform;
        t_numberEffect.transform.localPosition = _position;
        
        t_numberEffect.ShowNumberEffect(number);
    }

    /// <summary>
    /// The label rises 50 units and fades to alpha 0 through two actions running side by side, and
    /// the fade's callback destroys it.
    /// </summary>
    public void StartLetterEffect(string _letter, Vector3 _position, Color _color)
    {
        GameObject letterOBJ = Instantiate(prefab_labelOfLetterEffect) as GameObject;
        letterOBJ.transform.parent = gameObject.transform;
        letterOBJ.transform.localPosition = _position;

        UILabel t_label = letterOBJ.GetComponent<UILabel>();
        t_label.color = _color;
        t_label.text = _letter;
        
        BBActionForTime action_moveBy = cp_actionManager.BBAction_MoveBy(letterOBJ, 0.2f, 1.4f, new Vector3(0f, 50f, 0f));
        action_moveBy.RunAction();

        BBActionForTime action_fadeTo = cp_actionManager.BBAction_FadeTo(letterOBJ, 0.1f, 1.5f, 0f,BBActionManager.BBActionGraphicType.NGUI);
        action_fadeTo.RunAction();
        action_fadeTo.completeCallback += () =>
        {
            Destroy(letterOBJ);
        };
    }

    /// <summary>
    /// The stage text is handed to the StageNumberShow component; this method does not remove the
    /// instance.
    /// </summary>
    public void StartStageNumberShowEffect(string _currentStage)
    {
        GameObject st_obj = Instantiate(prefab_StageNumberShowEffect) as GameObject;
        st_obj.transform.parent = gameObject.transform;
        st_obj.transform.localPosition = new Vector3(330f, 800f, -50f);

        StageNumberShow st_showEft = st_obj.GetComponent<StageNumberShow>();
        st_showEft.Show(_currentStage);
    }

    public void StartMyTurnLabelShowEffect()
    {
        GameObject myTurnLabelOBJ = Instantiate(prefab_myTurnLabelEffect) as GameObject;
        myTurnLabelOBJ.transform.parent = gameObject.transform;
        myTurnLabelOBJ.transform.localPosition = new Vector3(320f, 850f, -50f);
        // Starting at scale 0.3 lets the bounce-eased action grow the label to 1.2. The fade then
        // takes it to alpha 0 over NGUI and 2D Toolkit graphics, and its callback destroys the
        // label.
        myTurnLabelOBJ.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

        BBActionForTime action_scaleTo = cp_actionManager.BBAction_ScaleTo(myTurnLabelOBJ, 0.1f, 0f, new Vector3(1.2f, 1.2f, 1.2f), Holoville.HOTween.EaseType.EaseInOutBounce);
        action_scaleTo.RunAction();

        BBActionForTime action_fadeTo = cp_actionManager.BBAction_FadeTo(myTurnLabelOBJ, 0.2f, 1.5f, 0f, BBActionManager.BBActionGraphicType.NGUIAnd2DToolKit);
        // The callback is attached before RunAction, so it is in place before the fade can finish.
        action_fadeTo.completeCallback += () =>
        {
            Destroy(myTurnLabelOBJ);
        };
        action_fadeTo.RunAction();
    }

    /// <summary>
    /// The amount is shown by GetGoldEffect; the position is local to this object, as for the
    /// number effect.
    /// </summary>
    public void StartGetGoldEffect(int _getGoldAmount, Vector3 _position)
    {
        GameObject I_gold = Instantiate(prefab_getGoldEffect) as GameObject;
        I_gold.transform.parent = this.gameObject.transform;
        I_gold.transform.localPosition = _position;
        GetGoldEffect t_getGoldEffect = I_gold.GetComponent<GetGoldEffect>();

        t_getGoldEffect.Show(_getGoldAmount);
    }

    /// <summary>
    /// Only spawns and places the prefab; nothing here animates or destroys it.
    /// </summary>
    public void StartTileRotateEffect(Vector3 _position)
    {
        GameObject I_rotate = Instantiate(prefab_tileRotateEffect) as GameObject;
        I_rotate.transform.parent = this.gameObject.transform;
        I_rotate.transform.localPosition = _position;
    }

    /// <summary>
    /// Same spawn-and-place pattern as the tile rotate effect, with no animation or removal here.
    /// </summary>
    public void StartTileComboStarEffect(Vector3 _position)
    {
        GameObject I_comboStar = Instantiate(prefab_tileComboStarEffect) as GameObject;
        I_comboStar.transform.parent = this.gameObject.transform;
        I_comboStar.transform.localPosition = _position;
    }

    /// <summary>
    /// No localPosition is set, so after parenting the instance keeps the prefab's world position;
    /// the combo count goes to ComboLetterEffect.Show.
    /// </summary>
    public void StartComboLetterEffect(int _comboCount)
    {
        GameObject I_comboLetter = Instantiate(prefab_comboLetterEffect) as GameObject;
        I_comboLetter.transform.parent = this.gameObject.transform;

        ComboLetterEffect t_comboLetter = I_comboLetter.GetComponent<ComboLetterEffect>();
        t_comboLetter.Show(_comboCount);
    }
}
