/*
 * Builds the battlefield background for the selected mission zone and passes display updates on to
 * it. Awake reads the zone chosen in MyShared and calls SetttingWarFiled. That method picks one of
 * two prefab sets by the is_iPhone5 flag, instantiates the prefab from Resources, keeps its
 * WarFiled component, and parents it under backgroundPivotOBJ at the local origin. The mode, stage
 * number and gold methods only forward to that stored component, so they need SetttingWarFiled to
 * have run first.
 */
using UnityEngine;

public class GameTopDisplayLayer : MonoBehaviour
{
	public GameObject backgroundPivotOBJ;


	/// <summary>
	/// Set by SetttingWarFiled, and used by every forwarding method below.
	/// </summary>
	public WarFiled cp_currentWarfiled;


	/// <summary>
	/// Holds the zone last passed to SetttingWarFiled, whether or not it matched a prefab.
	/// </summary>
	public GlobalConfig.MissionZoneKindOf kindOfMissionZone;



	void Awake()
	{
		// Running this in Awake means the battlefield exists before any Start method in the scene
		// runs.
		SetttingWarFiled (MyShared.shared().selectedMissionGroupForMissionPlay);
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
    /// Each call instantiates a new prefab. This method does not destroy the earlier instance; it
    /// only stops referencing it through cp_currentWarfiled.
    /// </summary>
    public void SetttingWarFiled(GlobalConfig.MissionZoneKindOf _kindOfMissionZone)
    {
        BBDebug.Log("전장의 종류를 세팅해준다 : " + _kindOfMissionZone);

        this.kindOfMissionZone = _kindOfMissionZone;


        // Each of the five zones has an "_ip5" prefab for this device flag and a plain prefab
        // otherwise. A zone outside the five leaves cp_currentWarfiled as it was, so the
        // reparenting below acts on that earlier value.
        if (MyShared.shared().is_iPhone5 == true)
        {
            if (_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon)
            {
                GameObject temp = Instantiate(Resources.Load("Prefabs/GameScene/WarField/Warfiled_Photon_ip5(@)")) as GameObject;

                this.cp_currentWarfiled = temp.GetComponent<WarFiled>();
            }
            else if (_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton)
            {
                GameObject temp = Instantiate(Resources.Load("Prefabs/GameScene/WarField/Warfiled_Graviton_ip5(@)")) as GameObject;

                this.cp_currentWarfiled = temp.GetComponent<WarFiled>();
            }
            else if (_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon)
            {
                GameObject temp = Instantiate(Resources.Load("Prefabs/GameScene/WarField/Warfiled_Gluon_ip5(@)")) as GameObject;

                this.cp_currentWarfiled = temp.GetComponent<WarFiled>();
            }
            else if (_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson)
            {
                GameObject temp = Instantiate(Resources.Load("Prefabs/GameScene/WarField/Warfiled_Boson_ip5(@)")) as GameObject;

                this.cp_currentWarfiled = temp.GetComponent<WarFiled>();
            }
            else if (_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.DarkSpace)
            {
                GameObject temp = Instantiate(Resources.Load("Prefabs/GameScene/WarField/Warfiled_DarkSpace_ip5(@)")) as GameObject;

                this.cp_currentWarfiled = temp.GetComponent<WarFiled>();
            }
        }
        else
        {
            if (_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon)
            {
                GameObject temp = Instantiate(Resources.Load("Prefabs/GameScene/WarField/Warfiled_Photon(@)")) as GameObject;

                this.cp_currentWarfiled = temp.GetComponent<WarFiled>();
            }
            else if (_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton)
            {
                GameObject temp = Instantiate(Resources.Load("Prefabs/GameScene/WarField/Warfiled_Graviton(@)")) as GameObject;

                this.cp_currentWarfiled = temp.GetComponent<WarFiled>();
            }
            else if (_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon)
            {
                GameObject temp = Instantiate(Resources.Load("Prefabs/GameScene/WarField/Warfiled_Gluon(@)")) as GameObject;

                this.cp_currentWarfiled = temp.GetComponent<WarFiled>();
            }
            else if (_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson)
            {
                GameObject temp = Instantiate(Resources.Load("Prefabs/GameScene/WarField/Warfiled_Boson(@)")) as GameObject;

                this.cp_currentWarfiled = temp.GetComponent<WarFiled>();
            }
            else if (_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.DarkSpace)
            {
                GameObject temp = Instantiate(Resources.Load("Prefabs/GameScene/WarField/Warfiled_DarkSpace(@)")) as GameObject;

                this.cp_currentWarfiled = temp.GetComponent<WarFiled>();
            }
        }


        // Setting transform.parent keeps the world position, so the local position is reset
        // afterwards to place the field exactly on the pivot.
        this.cp_currentWarfiled.transform.parent = this.backgroundPivotOBJ.transform;
        this.cp_currentWarfiled.transform.localPosition = new Vector3( 0, 0, 0 );

    }


    public void ChangeOfWarFiledMode(WarFiled.ModeOfDisplay _mode, bool _withAnimation)
    {
        // Only Puzzle selects puzzle mode; every other mode value switches to war mode.
        if (_mode == WarFiled.ModeOfDisplay.Puzzle)
        {
            this.cp_currentWarfiled.ChangeToPuzzleMode(_withAnimation);
        }
        else
        {
            this.cp_currentWarfiled.ChangeToWarMode(_withAnimation);
        }
    }


    /// <summary>
    /// The stage display belongs to the battlefield prefab, so both numbers are handed to it
    /// unchanged.
    /// </summary>
    public void SetStageNumberForDisplay(int currentStageNumber, int totalStageCount)
    {
        this.cp_currentWarfiled.SetStageNumber(currentStageNumber, totalStageCount);
    }                        




    /// <summary>
    /// The gold arrives already formatted as a string and is passed on as is.
    /// </summary>
    public void SetGoldAmt(string _gold)
    {
        this.cp_currentWarfiled.SetGoldValue(_gold);
    }







}
