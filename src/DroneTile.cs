/*
 * Shows one drone slot: the drone's portrait, its attack and defense labels, and whether the slot
 * is activated. The slot also counts activations toward a special weapon. InitDroneTile copies
 * stats from a DroneInfoData and shows or hides the portrait and info panel. ChangeDroneTileState
 * drives the visuals, and each move into Activated calls ConnectTileCount, which shows the weapon
 * icon once dmg_cnt reaches dmg_turn. ActivSpecialWeapon resets that count, hides the icon and
 * sends dmg_type to a matching GameManager call. Awake must run before the other methods because
 * it resolves the child transforms and managers they use.
 */
using UnityEngine;

public class DroneTile : MonoBehaviour {

	public enum StateOfDroneTile
	{
		Normal,						//평소.
		ImpossibleActivate,			// 활성화 불가능한 타일
		Activated	,				// 이미 활성화된 타일 
	}

	
	/// <summary>
	/// Values run from 0 for the leader slot to 5 for the fifth soldier slot.
	/// </summary>
	public enum AttackTeamPos
	{
		LeaderDronePos,				 // 제일 앞정 위치한 드론 
		AttackDrone1,				 // 솔져 드론 1
		AttackDrone2,				 // 솔져 드론 2	
		AttackDrone3,				 // 솔져 드론 3	
		AttackDrone4,				 // 솔져 드론 4	
		AttackDrone5,				 // 솔져 드론 5	
		
	}

	public tk2dSpriteAnimator cp_droneConnectEffect;
	public UISprite cp_droneSprite;

	// event Flag
	public bool  isEmpty = false;
	// state Flag
	public StateOfDroneTile stateOfDrone;
	public AttackTeamPos    teamPos;

	public DroneInfoData droneInfoData;
	/// <summary>
	/// Goes up by one on each move into Activated and is never reset in this class.
	/// </summary>
	public int countOfActivated = 0;


    //for special weapon data
    public int ap;
    public int def;
    public int atk;
	public GlobalConfig.SpecialWeaponType dmg_type ;
    public int dmg_turn;
    public int dmg_value;
    /// <summary>
    /// Counts activations since the weapon last fired. Only ActivSpecialWeapon sets it back to 0.
    /// </summary>
    public int dmg_cnt = 0;

    // for special weapon data setting
    private Transform swIcon;

	private UISprite sp_specialWeapon;
	private AtlasBoxManager cp_atalsBoxManager ;
	private Transform droneInfo ;
	private GameManager cp_gameManager;

	void Awake() {
		
		cp_atalsBoxManager = GameObject.FindWithTag("AtlasBoxManager").GetComponent<AtlasBoxManager>();
		// The lookups go by exact child name, so the object needs DroneInfo and SpecialWeaponIcon
		// children. Otherwise the later SetActive and GetComponent calls throw.
		droneInfo = this.gameObject.transform.FindChild ("DroneInfo");
        swIcon = this.gameObject.transform.FindChild("SpecialWeaponIcon");
        sp_specialWeapon = swIcon.GetComponent<UISprite>();
		cp_gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();

		
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
				
	}


	public void InitDroneTile(DroneInfoData _droneInfoData,bool _isEmpty)
	{
        // A null argument leaves the previous stat values in place. The portrait lookup at the end
        // reads _droneInfoData, so a non-empty tile needs non-null data.
        if (_droneInfoData != null)
        {
            this.ap = _droneInfoData.life;
            this.def = _droneInfoData.def;
            this.atk = _droneInfoData.dmg;
            this.dmg_type = _droneInfoData.dmg_type;
            this.dmg_turn = _droneInfoData.dmg_turn;
            this.dmg_value = _droneInfoData.dmg_value;
        }

		isEmpty = _isEmpty;
		if(isEmpty == true)
		{
			// 비어있다
			this.cp_droneSprite.gameObject.SetActive(false);
			this.droneInfo.gameObject.SetActive(false);
			// An empty tile returns here, so the labels, droneInfoData and portrait keep whatever
			// they held before.
			return;
		}

		// 비어있지 않다
		this.cp_droneSprite.gameObject.SetActive(true);
		this.droneInfo.gameObject.SetActive(true);

		UILabel drnAtk = this.droneInfo.FindChild("DrnAtk").GetComponent<UILabel>();
		UILabel drnDef = this.droneInfo.FindChild("DrnDef").GetComponent<UILabel>();

		drnAtk.text = atk.ToString();
		drnDef.text = def.ToString();

        BBDebug.Log("########## dmg_type = "+dmg_type);
        BBDebug.Log("########## dmg_turn = "+dmg_turn);
        BBDebug.Log("########## dmg_value = "+dmg_value);

		this.droneInfoData = _droneInfoData;

		cp_atalsBoxManager.SetDroneProfileImage(_droneInfoData.kindOfDrone  , _droneInfoData.droneLevel ,this.cp_droneSprite);


	}

    public void ConnectTileCount()
    {

        // Example with dmg_turn 3: the third activation shows the icon. Later activations keep
        // raising dmg_cnt and set the icon again. If dmg_turn is 0 or less, the first activation
        // shows it.
        this.dmg_cnt += 1;
        if (this.dmg_cnt >= this.dmg_turn) { // 스위칭횟수가 특수공격 발동 카운트 이상이면 특수무기 아이콘을 표시한다.
            BBDebug.Log("######## Special Weapon is Ready["+dmg_type+"]. ########");
			// A type with no case in getSpecialWeaponIconName yields an empty sprite name.
			sp_specialWeapon.spriteName = getSpecialWeaponIconName(dmg_type);
            swIcon.gameObject.SetActive(true);
        }

    }


    public void ActivSpecialWeapon()
    {
		// If it is not the player's turn in Play state, nothing changes. Readiness is not checked
		// here, so dmg_cnt is reset whether or not it had reached dmg_turn.
		if( cp_gameManager.GetIsMyTurn() && cp_gameManager.gameState == GameManager.GameState.Play ){
			this.dmg_cnt = 0;
			swIcon.gameObject.SetActive(false);
			BBDebug.Log("##### Activ Special Weapon #######");
			BBDebug.Log("########## dmg_type = "+dmg_type);
			BBDebug.Log("########## dmg_turn = "+dmg_turn);
			BBDebug.Log("########## dmg_value = "+dmg_value);
			
			// Most types pass dmg_value on. ADDDMG, BONK, SPLDMGDN, ACHO, NEEDL and ATOM use fixed
			// arguments instead. ATKUPPV, ATKDNPV and INOP have no branch, so for them the call
			// only resets the count and hides the icon.
			if(dmg_type == GlobalConfig.SpecialWeaponType.TIMEUP){
				cp_gameManager.TimeUp(dmg_value);
			} else if(dmg_type == GlobalConfig.SpecialWeaponType.RCV){
				cp_gameManager.RCV(dmg_value);
			} else if(dmg_type == GlobalConfig.SpecialWeaponType.ADDDMG){
				cp_gameManager.DoubleAttack();
			} else if(dmg_type == GlobalConfig.SpecialWeaponType.GLDUP){
				cp_gameManager.GoldUP(dmg_value);
			} else if(dmg_type == GlobalConfig.SpecialWeaponType.ENMDEFDN){
				cp_gameManager.EnemyDefDown(dmg_value);
			} else if(dmg_type == GlobalConfig.SpecialWeaponType.ENMATKDN){
				cp_gameManager.ENMATKDN(dmg_value);
			} else if(dmg_type == GlobalConfig.SpecialWeaponType.ENMDEFZERO){
				cp_gameManager.EnemyDefZero(dmg_value);
			} else if(dmg_type == GlobalConfig.SpecialWeaponType.SPLTRNUP){
				cp_gameManager.SPLTRNUP(dmg_value);
			} else if(dmg_type == GlobalConfig.SpecialWeaponType.BONK) {
				cp_gameManager.Bonk(true,GlobalConfig.BONK_DMG_RATE);
			} else if(dmg_type == GlobalConfig.SpecialWeaponType.SPLDMGDN){
				cp_gameManager.ACHO(true,GlobalConfig.ACHO_SMALL_DMG_RATE); //0.7 = 100-30
			} else if(dmg_type == GlobalConfig.SpecialWeaponType.ATKUP){
				cp_gameManager.AtkUp(dmg_value);
			} else if(dmg_type == GlobalConfig.SpecialWeaponType.ACHO){
				cp_gameManager.ACHO(true,GlobalConfig.ACHO_DMG_RATE);
			} else if(dmg_type == GlobalConfig.SpecialWeaponType.NEEDL){
				cp_gameManager.NEEDL(true,GlobalConfig.NEEDL_DMG_RATE);
			} else if(dmg_type == GlobalConfig.SpecialWeaponType.ATOM){
				cp_gameManager.ATOM(true,GlobalConfig.ATOM_DMG_RATE);
			}
		}
    }

    /// <summary>
    /// Maps a type to a sprite name in the atlas. RCV and BONK share an icon, as do ENMATKDN and
    /// SPLDMGDN. Types with no case return an empty string.
    /// </summary>
    private string getSpecialWeaponIconName(GlobalConfig.SpecialWeaponType dmg_type)
    {
        string iconName = string.Empty;

        switch (dmg_type)
        {
            case GlobalConfig.SpecialWeaponType.TIMEUP: iconName = "time_plus_icon"; break;		// 턴추가
            case GlobalConfig.SpecialWeaponType.RCV: iconName = "healing_icon"; break;			// 쎄이프(체력회복)
            case GlobalConfig.SpecialWeaponType.BONK: iconName = "healing_icon"; break;			// 방어력회복
            case GlobalConfig.SpecialWeaponType.ADDDMG: iconName = "second_strike_icon"; break;	// 이중타
            case GlobalConfig.SpecialWeaponType.GLDUP: iconName = "gold_plus_icon"; break;		// 획득골드+
            case GlobalConfig.SpecialWeaponType.ENMDEFDN: iconName = "def_minus_icon"; break;	// 적의 방어력 -
            case GlobalConfig.SpecialWeaponType.ENMATKDN: iconName = "enemy_atk_minus_icon"; break;// 적공격력
            case GlobalConfig.SpecialWeaponType.SPLDMGDN: iconName = "enemy_atk_minus_icon"; break;// 적공격력
            case GlobalConfig.SpecialWeaponType.ENMDEFZERO: iconName = "def_crash_icon"; break; // 적의 방어력0
            case GlobalConfig.SpecialWeaponType.SPLTRNUP: iconName = "turn_plus_icon"; break;	// 적의 특수공격턴 +
            case GlobalConfig.SpecialWeaponType.ATKUP: iconName = "sp1_icon"; break;			// 주인공 공격력+
            case GlobalConfig.SpecialWeaponType.ATKUPPV: iconName = "sp_def_plus_icon"; break;	// 80%p 방어력+
            case GlobalConfig.SpecialWeaponType.ATKDNPV: iconName = "atk_plus_icon"; break;		// 40%p 공격력+
            case GlobalConfig.SpecialWeaponType.ACHO: iconName = "sp2_icon"; break;				// 아쵸(방어무시피해1.5배)
            case GlobalConfig.SpecialWeaponType.NEEDL: iconName = "sp3_icon"; break;			// 니들(방어무시피해2배)
            case GlobalConfig.SpecialWeaponType.ATOM: iconName = "sp4_icon"; break;				// 아톰(방어무시피해2.5배)
            case GlobalConfig.SpecialWeaponType.INOP: iconName = "inop_icon"; break;			// 인오펀스(한턴간 적 공격 차단3)
        }
        return iconName;
    }

	public void ChangeDroneTileState( StateOfDroneTile _stateOf    )
	{
		// Setting the state it already has returns early, so activation is counted per change of
		// state. For example, Normal, Activated, Activated counts one activation, while Normal,
		// Activated, Normal, Activated counts two.
		if(this.stateOfDrone == _stateOf )
		{
			return ;
		}
		
		this.stateOfDrone = _stateOf;
        if (stateOfDrone == StateOfDroneTile.Activated)
        {
            this.countOfActivated = this.countOfActivated + 1;

            this.ConnectTileCount();

            this.cp_droneConnectEffect.gameObject.SetActive(true);
            this.cp_droneConnectEffect.Play();

        }
        else if (this.stateOfDrone == StateOfDroneTile.ImpossibleActivate)
        {
			// Dims the portrait to 30% grey. Only the Normal branch restores the colour, so a tile
			// that goes from ImpossibleActivate to Activated stays dimmed.
			this.cp_droneSprite.color = new Color(0.3f, 0.3f, 0.3f, 1.0f);

        }

		// This is a separate check after the first if/else. Returning to Normal turns off the
		// connect effect and restores full colour.
		if(stateOfDrone == StateOfDroneTile.Normal)
		{
			this.cp_droneSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

			this.cp_droneConnectEffect.gameObject.SetActive(false);
			this.cp_droneConnectEffect.Stop();
		}
	}


}
