/*
 * Tracks one battery man's kind, its wait or active state and its activation combo, and plays the
 * tk2d clip that matches. StartRest and StartActivate each set the state and then pick a clip by
 * kind. SetBatteryManKindOf changes the kind and replays whichever of the two matches the current
 * state. StartActivate keeps comboCount growing only across consecutive turn numbers.
 */
using Holoville.HOTween;

using UnityEngine;

public class BatteryMan : MonoBehaviour {
    public enum KindOfBatteryMan
    {
        None, Normal, Attack, Medic, Gold
    }
    public enum StateOfBatteryMan
    {
        None, Wait, Active
    }


    public KindOfBatteryMan kindOf = KindOfBatteryMan.Normal;
    public StateOfBatteryMan stateOfBatteryman = StateOfBatteryMan.Wait;

    public tk2dSpriteAnimator cp_animation;
    public UILabel cp_labelOfComboCount;
    public bool isCanUse = true;
    public bool isThisTurnActivated = false;
    public int comboCount = 0;
    public int countOfActivated = 0;

    /// <summary>
    /// Turn number of the latest StartActivate. It starts at 0, so a first activation on turn 1
    /// counts as consecutive and lifts comboCount from 0 to 1.
    /// </summary>
    public int lastTurnHaveBeenActivated = 0;

    // Use this for initialization
    void Start () {
        cp_labelOfComboCount.text = string.Empty;
    }

    // Update is called once per frame
    void Update () {
    }

    public void SetBatteryManKindOf (KindOfBatteryMan _kindOfBatteryMan)
    {
        kindOf = _kindOfBatteryMan;

        // 대기일때, 활성화일때의 Animation 을 재설정해준다
        if (stateOfBatteryman == StateOfBatteryMan.Wait)    {
            StartRest ();
        }
        else if (stateOfBatteryman == StateOfBatteryMan.Active)    {
            // Replaying with the stored turn also raises countOfActivated. Because a turn never
            // equals itself minus one, it also sets comboCount back to 1.
            StartActivate (lastTurnHaveBeenActivated);
        }
    }

    public void StartRest ()
    {
        // A kind of None matches no branch below, so only the state changes and the current clip
        // keeps playing.
        stateOfBatteryman = StateOfBatteryMan.Wait;

        // 대기 Animation 재생
        if (kindOf == KindOfBatteryMan.Attack)
        {
            cp_animation.Play ("attack_bat_wait");
        }
        else  if ( kindOf == KindOfBatteryMan.Gold)  {
            cp_animation.Play ("gold_bat_wait");
        }
        else  if (kindOf == KindOfBatteryMan.Medic)  {
            cp_animation.Play ("medic_bat_wait");
        }
        else if ( kindOf == KindOfBatteryMan.Normal)  {
            cp_animation.Play ("normal_bat_wait");
        }
    }

    public void StartActivate(int _currentTurnCount)
    {
        stateOfBatteryman = StateOfBatteryMan.Active;

        countOfActivated++;

        // Example: activations on turns 3 and 4 take comboCount from 1 to 2. A next activation on
        // turn 6 fails this check and restarts it at 1.
        if (lastTurnHaveBeenActivated == _currentTurnCount - 1) {
            // 마지막에 활성화 되었었던 기록이 바로 직전턴에 활성화되었었다면, 콤보상승
            comboCount++;
            BBDebug.Log ("배터리맨 콤보카운트 :" + comboCount);
        } else {
            // 활성화 회수 초기화
            comboCount = 1;
        }

        // 이번턴 활성화된 기록을 등록해준다
        lastTurnHaveBeenActivated = _currentTurnCount;

        isThisTurnActivated = true;


        // 활성 Animation 재생
        if (this.kindOf == KindOfBatteryMan.Attack)
        {
            cp_animation.Play ("attack_bat_active");
        }
        else if (this.kindOf == KindOfBatteryMan.Gold)
        {
            cp_animation.Play ("gold_bat_active");
        }
        else if (this.kindOf == KindOfBatteryMan.Medic)
        {
            cp_animation.Play ("medic_bat_active");
        }
        else if (this.kindOf == KindOfBatteryMan.Normal)
        {
            cp_animation.Play ("normal_bat_active");
        }
    }

}
