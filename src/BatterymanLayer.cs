/*
 * Places the special battery men at game start and relays per-turn commands to the battery men in
 * arrayOfBatteryMan. Start turns random Normal slots into Attack and Gold when FileDataManager
 * reports them as owned, and always into Medic. The turn owner calls
 * InitBatteryMans_ForStartMyTurn at the start of each of the player's turns, then
 * ActivateBatteryMan by index with the current turn number. The query methods read the flags and
 * states that those calls leave behind.
 */
using Holoville.HOTween;
using System.Collections.Generic;

using UnityEngine;

public class BatterymanLayer : MonoBehaviour {
    /// <summary>
    /// Start and the index-based getters use indices 0 to 5, so the list is expected to hold at
    /// least six entries. Some of them must be Normal for the random placement to land on.
    /// </summary>
    public List<BatteryMan> arrayOfBatteryMan = new List<BatteryMan> ();


    // Use this for initialization
    void Start ()
    {
        // 보유중인 장비에 해당 배터리맨이 있는지 체크해서 
        if (FileDataManager.IsHaveBatteryMan (BatteryMan.KindOfBatteryMan.Attack)) {
            // Picks random slots until it hits one that is still Normal. This way Attack, Gold and
            // Medic each go to a different battery man instead of overwriting one another.
            bool isBatchComplete = false;

            while (isBatchComplete == false) {
                int randomIndex = UnityEngine.Random.Range (0, 6);    // 0~5

                BatteryMan batteryMan = arrayOfBatteryMan [randomIndex];

                if (batteryMan.kindOf == BatteryMan.KindOfBatteryMan.Normal) {
                    batteryMan.SetBatteryManKindOf (BatteryMan.KindOfBatteryMan.Attack);
                    BBDebug.Log ("Attack BatteryMan Batch Success!");
                    isBatchComplete = true;
                }
            }
        }

        if (FileDataManager.IsHaveBatteryMan (BatteryMan.KindOfBatteryMan.Gold)) {
            bool isBatchComplete = false;

            while (isBatchComplete == false) {
                int randomIndex = UnityEngine.Random.Range (0, 6); // 0~5

                BatteryMan batteryMan = arrayOfBatteryMan [randomIndex];

                if (batteryMan.kindOf == BatteryMan.KindOfBatteryMan.Normal) {
                    batteryMan.SetBatteryManKindOf (BatteryMan.KindOfBatteryMan.Gold);
                    BBDebug.Log ("Gold BatteryMan Batch Success!");
                    isBatchComplete = true;
                }
            }
        }

        // Medic is placed on every start with no ownership check, after Attack and Gold have taken
        // their slots.
        bool isBatchComplete2 = false;

        while (isBatchComplete2 == false) {
            int randomIndex2 = UnityEngine.Random.Range (0, 6);    // 0~5

            BatteryMan batteryMan2 = arrayOfBatteryMan [randomIndex2];

            if (batteryMan2.kindOf == BatteryMan.KindOfBatteryMan.Normal) {
                batteryMan2.SetBatteryManKindOf (BatteryMan.KindOfBatteryMan.Medic);
                BBDebug.Log ("Medic BatteryMan Batch Success!");
                isBatchComplete2 = true;
            }
        }
    }

    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// Clears each battery man's turn flag and returns it to the wait state and clip. Until
    /// ActivateBatteryMan runs again, IsActivateThisTurnWithBatterymanKindOf is false and
    /// GetActivatedBatterymanList is empty.
    /// </summary>
    public void InitBatteryMans_ForStartMyTurn ()
    {
        BBDebug.Log ("나의턴을 시작할때마다  배터리맨 초기화해주어야하는 부분, 이번턴에 활성화상태를 저장했던부분을 false로해줌");
        foreach (BatteryMan batteryMan in arrayOfBatteryMan) {
            batteryMan.isThisTurnActivated = false;
            batteryMan.StartRest ();
        }
    }

    /// <summary>
    /// True if any battery man of the given kind has been activated since the last turn reset.
    /// False when no battery man has that kind.
    /// </summary>
    public bool IsActivateThisTurnWithBatterymanKindOf (BatteryMan.KindOfBatteryMan _kindOfBatteryman)
    {
        bool isHaveActivated = false;

        foreach (BatteryMan batteryMan in this.arrayOfBatteryMan) {
            if (batteryMan.kindOf == _kindOfBatteryman) {
                if (batteryMan.isThisTurnActivated) {
                    isHaveActivated = true;
                    break;
                }
            }
        }

        return isHaveActivated;
    }

    /// <summary>
    /// Returns the first battery man in list order with the given kind, or null if none has it.
    /// </summary>
    public BatteryMan GetBatterymanWithKindOf (BatteryMan.KindOfBatteryMan _kindOfBatteryMan)
    {
        BatteryMan returnTargetBM = null;

        foreach (BatteryMan batteryman in arrayOfBatteryMan) {
            if (batteryman.kindOf == _kindOfBatteryMan) {
                returnTargetBM = batteryman;
                break;
            }
        }

        return returnTargetBM;
    }


    public BatteryMan.StateOfBatteryMan GetBatteryManState (int index_start0)
    {
        BatteryMan targetBMC = arrayOfBatteryMan [index_start0];
        return targetBMC.stateOfBatteryman;
    }

    public bool GetBatteryManIsCanUse (int index_start0)
    {
        BatteryMan targetBMC = arrayOfBatteryMan [index_start0];
        return targetBMC.isCanUse;
    }


    /// <summary>
    /// Forwards the turn number so BatteryMan.StartActivate can decide whether the combo continues
    /// or restarts.
    /// </summary>
    public void ActivateBatteryMan (int _index_start0, int currentTurnCount)
    {
        BatteryMan batteryMan = arrayOfBatteryMan [_index_start0];
        batteryMan.StartActivate (currentTurnCount);
    }

    /// <summary>
    /// Returns a new list, in list order, of the battery men whose state is Active. That state
    /// stays set until StartRest runs at the next turn reset.
    /// </summary>
    public List<BatteryMan> GetActivatedBatterymanList ()
    {
        List<BatteryMan> activatedBatterymanList = new List<BatteryMan> ();

        for (int i = 0; i < arrayOfBatteryMan.Count; i++) {
            BatteryMan bm = arrayOfBatteryMan [i];

            if (bm.stateOfBatteryman == BatteryMan.StateOfBatteryMan.Active) {
                activatedBatterymanList.Add (bm);
            }
        }

        return activatedBatterymanList;
    }
}
