/*
 * Drives one entry of a mission-select list. InitMissionList records the entry's zone, mission
 * number and boss flag. It reads the entry's star score from the player data, picks a state by
 * comparing the entry with the player's progress, and hands both to ChangeState. ChangeState
 * switches the completed, lock and progress-step sprites, the boss animation and up to three star
 * sprites to match. Awake must run before ChangeState, because it fetches the action manager that
 * ChangeState uses. Pressing the entry raises WhenPushedMissionList with the entry itself.
 */
using UnityEngine;

public class MissionList : MonoBehaviour
{
    /// <summary>
    /// Display states chosen by InitMissionList; None matches no branch in ChangeState, so only the
    /// stars are updated for it.
    /// </summary>
    public enum StateOfMissionList
    {
        None		= 0,
        Completed	= 1,
        Progressing = 2,
        Lock		= 3,
    };

    /// <summary>
    /// Sprites whose game objects ChangeState shows or hides for each state.
    /// </summary>
    public UISprite cp_stateCompleted;
    public UISprite cp_stateLock;
    public UISprite cp_stateProgressStep;
	
	/// <summary>
	/// Only switched when isBoss is true: on for Progressing, off for Completed.
	/// </summary>
	public GameObject mBossAnim;
	
	/// <summary>
	/// Looked up again under the "Star" child on every ChangeState call, so they are null until the
	/// first call.
	/// </summary>
	private UISprite mStarBoard;
	private UISprite mStar1;
	private UISprite mStar2;
	private UISprite mStar3;

    /// <summary>
    /// Shared instance taken in Awake; used to stop actions on the progress-step sprite.
    /// </summary>
    private BBActionManager	cp_actionManager;

	/// <summary>
	/// Raised with the pressed entry as its argument; null while nothing is subscribed.
	/// </summary>
	public event System.Action<MissionList>	 WhenPushedMissionList;


	public GlobalConfig.MissionZoneKindOf kindOfMissionZone;
	/// <summary>
	/// Mission numbers 1 to 10 have star data; SelectStarPoint returns 0 for any other number.
	/// </summary>
	public int missionNumber	= 1;
	public StateOfMissionList stateOf;
    public bool isBoss          = false;

    void Awake()
    {
        // Set before any ChangeState call; ChangeState dereferences it straight away.
        this.cp_actionManager = BBActionManager.shared();
    }

	void Start()
	{
        
	}

	// Update is called once per frame
	void Update()
	{

	}

    /// <summary>
    /// The group check comes first, so every mission in a zone whose value is below
    /// progressMissionGroupNumber shows Completed. Otherwise only mission numbers are compared.
    /// Example with progressMissionNumber 3: mission 4 is Progressing, missions 1 to 3 are
    /// Completed, and 5 and above are Lock. isBoss is stored before ChangeState because ChangeState
    /// reads it.
    /// </summary>
    public void InitMissionList(int _missionNumber,
	                            GlobalConfig.MissionZoneKindOf _kindOfMissionZone,
                                bool _isBoss,
                                PlayerInfoData _playerInfo)
    {
		this.kindOfMissionZone	= _kindOfMissionZone;
		this.missionNumber		= _missionNumber;
        this.isBoss			   = _isBoss;
		// The star count is read before the state is chosen, so locked entries receive their
		// stored value as well.
		int numStarPoint = SelectStarPoint(this.kindOfMissionZone, this.missionNumber, _playerInfo);
		if(_playerInfo.progressMissionGroupNumber > (int)kindOfMissionZone)
			ChangeState(StateOfMissionList.Completed, numStarPoint);
		else if(_playerInfo.progressMissionNumber + 1 == this.missionNumber)
			ChangeState(StateOfMissionList.Progressing, numStarPoint);
		else if(_playerInfo.progressMissionNumber >= this.missionNumber)
			ChangeState(StateOfMissionList.Completed, numStarPoint);
		else
			ChangeState(StateOfMissionList.Lock, numStarPoint);
    }

	/// <summary>
	/// The outer switch picks the mission number and the inner chain picks the zone. Any zone other
	/// than Photon, Graviton, Gluon or Boson reads the darkspace field. A number outside 1 to 10
	/// falls through with 0.
	/// </summary>
	int SelectStarPoint(GlobalConfig.MissionZoneKindOf _kindOfMissionZone, int _missionNumber , PlayerInfoData _playerInfo)
	{
		int numStarPoint = 0;
		
		switch(_missionNumber)
		{
		case 1:
			if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon)
			{
				numStarPoint = _playerInfo.photon_mission_1;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton)
			{
				numStarPoint = _playerInfo.graviton_mission_1;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon)
			{
				numStarPoint = _playerInfo.gluon_mission_1;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson)
			{
				numStarPoint = _playerInfo.boson_mission_1;
			}
			else
			{
				numStarPoint = _playerInfo.darkspace_mission_1;
			}
			break;
		case 2:
			if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon)
			{
				numStarPoint = _playerInfo.photon_mission_2;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton)
			{
				numStarPoint = _playerInfo.graviton_mission_2;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon)
			{
				numStarPoint = _playerInfo.gluon_mission_2;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson)
			{
				numStarPoint = _playerInfo.boson_mission_2;
			}
			else
			{
				numStarPoint = _playerInfo.darkspace_mission_2;
			}
			break;
		case 3:
			if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon)
			{
				numStarPoint = _playerInfo.photon_mission_3;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton)
			{
				numStarPoint = _playerInfo.graviton_mission_3;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon)
			{
				numStarPoint = _playerInfo.gluon_mission_3;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson)
			{
				numStarPoint = _playerInfo.boson_mission_3;
			}
			else
			{
				numStarPoint = _playerInfo.darkspace_mission_3;
			}
			break;
		case 4:
			if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon)
			{
				numStarPoint = _playerInfo.photon_mission_4;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton)
			{
				numStarPoint = _playerInfo.graviton_mission_4;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon)
			{
				numStarPoint = _playerInfo.gluon_mission_4;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson)
			{
				numStarPoint = _playerInfo.boson_mission_4;
			}
			else
			{
				numStarPoint = _playerInfo.darkspace_mission_4;
			}
			break;
		case 5:
			if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon)
			{
				numStarPoint = _playerInfo.photon_mission_5;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton)
			{
				numStarPoint = _playerInfo.graviton_mission_5;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon)
			{
				numStarPoint = _playerInfo.gluon_mission_5;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson)
			{
				numStarPoint = _playerInfo.boson_mission_5;
			}
			else
			{
				numStarPoint = _playerInfo.darkspace_mission_5;
			}
			break;
		case 6:
			if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon)
			{
				numStarPoint = _playerInfo.photon_mission_6;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton)
			{
				numStarPoint = _playerInfo.graviton_mission_6;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon)
			{
				numStarPoint = _playerInfo.gluon_mission_6;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson)
			{
				numStarPoint = _playerInfo.boson_mission_6;
			}
			else
			{
				numStarPoint = _playerInfo.darkspace_mission_6;
			}
			break;
		case 7:
			if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon)
			{
				numStarPoint = _playerInfo.photon_mission_7;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton)
			{
				numStarPoint = _playerInfo.graviton_mission_7;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon)
			{
				numStarPoint = _playerInfo.gluon_mission_7;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson)
			{
				numStarPoint = _playerInfo.boson_mission_7;
			}
			else
			{
				numStarPoint = _playerInfo.darkspace_mission_7;
			}
			break;
		case 8:
			if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon)
			{
				numStarPoint = _playerInfo.photon_mission_8;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton)
			{
				numStarPoint = _playerInfo.graviton_mission_8;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon)
			{
				numStarPoint = _playerInfo.gluon_mission_8;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson)
			{
				numStarPoint = _playerInfo.boson_mission_8;
			}
			else
			{
				numStarPoint = _playerInfo.darkspace_mission_8;
			}
			break;
		case 9:
			if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon)
			{
				numStarPoint = _playerInfo.photon_mission_9;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton)
			{
				numStarPoint = _playerInfo.graviton_mission_9;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon)
			{
				numStarPoint = _playerInfo.gluon_mission_9;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson)
			{
				numStarPoint = _playerInfo.boson_mission_9;
			}
			else
			{
				numStarPoint = _playerInfo.darkspace_mission_9;
			}
			break;
		case 10:
			if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon)
			{
				numStarPoint = _playerInfo.photon_mission_10;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton)
			{
				numStarPoint = _playerInfo.graviton_mission_10;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon)
			{
				numStarPoint = _playerInfo.gluon_mission_10;
			}
			else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson)
			{
				numStarPoint = _playerInfo.boson_mission_10;
			}
			else
			{
				numStarPoint = _playerInfo.darkspace_mission_10;
			}
			break;
		}
		
		
		// A value of 0, or any value outside 1 to 3, makes ChangeState hide all three stars.
		return numStarPoint;
	}

	/// <summary>
	/// Every state sets all the visibility it controls again, so calling it repeatedly with
	/// different states is allowed. The star sprites are updated last, whatever the state.
	/// </summary>
	public void ChangeState(StateOfMissionList _state, int starPoint)
	{
		this.stateOf = _state;

        // Stops any action the manager runs on the progress-step sprite before its visibility is
        // reset below.
        this.cp_actionManager.StopAction(this.cp_stateProgressStep.gameObject);


		// Each lookup walks the hierarchy again; if "Star" or a named child is missing, the chain
		// throws a NullReferenceException.
		mStarBoard 			= this.transform.FindChild("Star").Find("StarBgSprite").GetComponent<UISprite>();
		mStar1				= this.transform.FindChild("Star").Find("Star1Sprite").GetComponent<UISprite>();
		mStar2				= this.transform.FindChild("Star").Find("Star2Sprite").GetComponent<UISprite>();
		mStar3				= this.transform.FindChild("Star").Find("Star3Sprite").GetComponent<UISprite>();
		
        if (this.stateOf == StateOfMissionList.Completed)
        {
            // A completed boss entry keeps the progress-step sprite visible and turns the boss
            // animation off; other completed entries hide that sprite.
            this.cp_stateCompleted.gameObject.SetActive(true);
            this.cp_stateLock.gameObject.SetActive(false);
			mStarBoard.gameObject.SetActive(true);
			if(this.isBoss)
			{
                this.mBossAnim.SetActive(false);
                this.cp_stateProgressStep.gameObject.SetActive(true);
			}
			else
			{
                this.cp_stateProgressStep.gameObject.SetActive(false);
			}
           
        }
        else if (this.stateOf == StateOfMissionList.Lock)
        {

            // Locked entries hide the star board, so any stars shown below sit on no board.
            this.cp_stateProgressStep.gameObject.SetActive(false);
            this.cp_stateCompleted.gameObject.SetActive(false);
            this.cp_stateLock.gameObject.SetActive(true);
			mStarBoard.gameObject.SetActive(false);
        }
        else if (this.stateOf == StateOfMissionList.Progressing)
        {
            // Progressing leaves the star board as a previous call left it, and for non-boss
            // entries it does not touch mBossAnim.
            this.cp_stateProgressStep.gameObject.SetActive(true);
            this.cp_stateCompleted.gameObject.SetActive(false);
            this.cp_stateLock.gameObject.SetActive(false);

			if(this.isBoss)
			{
                this.mBossAnim.SetActive(true);
			}
                       
        }

		
		// Stars fill from left to right: 1 shows Star1, 2 shows Star1 and Star2, and 3 shows all
		// three.
		if(starPoint == 1)
		{
			mStar1.gameObject.SetActive(true);
			mStar2.gameObject.SetActive(false);
			mStar3.gameObject.SetActive(false);
		}
		else if(starPoint == 2)
		{
			mStar1.gameObject.SetActive(true);
			mStar2.gameObject.SetActive(true);
			mStar3.gameObject.SetActive(false);
		}
		else if(starPoint == 3)
		{
			mStar1.gameObject.SetActive(true);
			mStar2.gameObject.SetActive(true);
			mStar3.gameObject.SetActive(true);
		}
		else
		{
			mStar1.gameObject.SetActive(false);
			mStar2.gameObject.SetActive(false);
			mStar3.gameObject.SetActive(false);
			// The components are disabled here as well as hidden. The 1 to 3 branches above only
			// reactivate the game objects and do not set enabled back to true.
			mStar1.enabled = false;
			mStar2.enabled = false;
			mStar3.enabled = false;
		}

	}



	public void PushedMissionListButton()
	{
		// The null check covers the case where nothing is subscribed; in that case the press does
		// nothing.
		if(this.WhenPushedMissionList != null)
			this.WhenPushedMissionList(this);

	}

}
