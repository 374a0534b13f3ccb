/*
 * Drives the defense team window: one slot card plus a defense leader, with summed life, damage
 * and defense labels. Enabling the object attaches the handlers and refreshes the leader image and
 * sums. Show's SetActive call therefore refreshes them before Show equips the saved defense drone
 * on the card. The drone popup saves the choice through FileDataManager before raising
 * WhenDroneSelect, and the handler here equips the card and recomputes the sums.
 */
using UnityEngine;

public class WindowDefenseTeamEdit : MonoBehaviour 
{
	// ***** 프리팹 컴퍼넌트 *****

	// 방어팀의 대장 선택창
	public WindowLeaderDroneSelect cp_windowLEaderDroneSelect;
	
	// 방어팀의 드론 카드
	public TeamEditDroneCard cp_teamEditDroneCard;

	// 드론 선택창
	public WindowDroneTeamSelect cp_windowDroneTeamSelect;
	
	// 모든 AP의 합 라벨
	public UILabel cp_labelOfAP;
	
	// 모든 대미지의 합 라벨
	public UILabel cp_labelOfAttackPower;
	
	// 모든 방어력의 합 라벨
	public UILabel cp_labelOfDefense;
	
	// 방어팀 리더드론의 이미지 스프라이트
	public UISprite cp_leaderDroneSprite;
	
	// **************************
	
	
	// ***** 일반 변수들 *****
	
	private AtlasBoxManager    cp_atlasBoxManager;	// 아틀라스 박스 매니저
	private SoundManager       cp_soundManager;     // 사운드 매니저        
	
	// *********************
	
	
	void OnEnable()
	{
		// 추가 버튼과 프로필 버튼을 누를 때
		cp_teamEditDroneCard.WhenPushAddDroneButton += Event_WhenPushAddDroneButton;
		cp_teamEditDroneCard.WhenPushProfileButton += Event_WhenPushProfileButton;
		
		// 드론 선택창에서 드론을 선택했을 때
		cp_windowDroneTeamSelect.WhenDroneSelect += Event_WhenDroneSelect;
		
		// 대장 선택창에서 선택버튼을 눌렀을 때 발생
		cp_windowLEaderDroneSelect.WhenSelectLeaderCardSelectButtonPushed += Event_WhenSelectLeaderCardSelectButtonPushed;
		
		
		// 방어팀 리더드론의 디스플레이를 갱신한다
		ResetLeaderDroneDisplay ();
		
		// 방어팀에 부가되어지는 속성 라벨을 갱신해준다	
		ResetAttributeDisplayLabel();

	} // OnEnable () ..
	
	
	/// <summary>
	/// Removes exactly the handlers OnEnable added, so re-enabling does not attach them twice.
	/// </summary>
	void OnDisable()
	{
		// 추가 버튼과 프로필 버튼을 누를 때
		cp_teamEditDroneCard.WhenPushAddDroneButton -= Event_WhenPushAddDroneButton;
		cp_teamEditDroneCard.WhenPushProfileButton -= Event_WhenPushProfileButton;
		
		// 드론 선택창에서 드론을 선택했을 때
		cp_windowDroneTeamSelect.WhenDroneSelect -= Event_WhenDroneSelect;
		
		// 대장 선택창에서 선택버튼을 눌렀을 때 발생
		cp_windowLEaderDroneSelect.WhenSelectLeaderCardSelectButtonPushed -= Event_WhenSelectLeaderCardSelectButtonPushed;
	
	} // OnDisable () ..
	
	
	void Awake()
	{
		// This runs before any display code reads the defense leader. When
		// uuidOfSelectedDefenseLeaderDrone is empty, the attack leader is equipped there and saved.
		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
		
		// 방어팀 선택된 대장드론이 비어있을 때, 방어팀 대장드론을 셋팅한다
		if( playerUserInfoData.uuidOfSelectedDefenseLeaderDrone == string.Empty )
		{
			FileDataManager.DefenseTeamEdit_EquipLeaderDrone( playerUserInfoData.uuidOfSelectedAttakLeaderDrone, true );
		}
		
		// 아틀라스 박스 매니저를 캐슁해 놓는다
		GameObject atlasBoxManager = GameObject.FindGameObjectWithTag("AtlasBoxManager");
		cp_atlasBoxManager = atlasBoxManager.GetComponent<AtlasBoxManager>();
		
		cp_soundManager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
		
	} // Awake () ..
	
	
	// Use this for initialization
	void Start () 
	{
		
	} // Start () ..
	
	
	public void Show()
	{
		// 활성화
		gameObject.SetActive( true );
		
		// 게임파일에서 데이타를 가져와서 셋팅해 준다
		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
		// When no defense drone is stored, the card is left as it was. The sums do not depend on
		// the card, since ResetAttributeDisplayLabel reads the uuid from saved data.
		if( playerUserInfoData.uuidOfDefenseTeamDrone != string.Empty )
		{
			// 방어팀에서 선택되어져 있는 드론을 가짐
		    DroneInfoData selectedDroneInfoData = FileDataManager.GetDroneDataWithUUID( playerUserInfoData.uuidOfDefenseTeamDrone );
		    cp_teamEditDroneCard.EquipDrone( selectedDroneInfoData );
		} // if () ..
		
		
	} // Show () ..
	
	
	public void Hide()
	{
		// 비활성화
		gameObject.SetActive( false );
		
	} // Hide () ..


	// 스텟 속성 라벨을 갱신해준다
	public void ResetAttributeDisplayLabel()
	{
		BBDebug.Log ( "속성라벨을 리셋해준다"  );
		
		// Leader and drone are each optional, and a missing one adds nothing. Example: leader life
		// 300 and no defense drone gives AP 300; adding a drone with life 120 gives 420.
		int allAp = 0;
		int allAttackPower = 0;
		int allDefense = 0;
		
		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
		
		// 방어팀에 선택되어져있는 대장드론
		DroneInfoData selectedLeaderDroneInfoData = FileDataManager.GetLeaderDroneDataWithUUID( playerUserInfoData.uuidOfSelectedDefenseLeaderDrone );
		if( selectedLeaderDroneInfoData == null )
		{
			BBDebug.Log( "선택되어진 방어팀 리더드론이 현재없다" );
		}
		else
		{
		    allAp += selectedLeaderDroneInfoData.life;
		    allAttackPower += selectedLeaderDroneInfoData.dmg;
		    allDefense += selectedLeaderDroneInfoData.def;
		} // if ()..
		
		
		// 방어팀에 선택되어져 있는 드론 
		DroneInfoData selectedDroneInfoData = FileDataManager.GetDroneDataWithUUID( playerUserInfoData.uuidOfDefenseTeamDrone );     
		if( selectedDroneInfoData == null )
		{
		} 
		else
		{
		    allAp += selectedDroneInfoData.life;
		    allAttackPower += selectedDroneInfoData.dmg;
		    allDefense += selectedDroneInfoData.def;
		} // if ()..

	
		
		// 모든 AP의 합 라벨
		cp_labelOfAP.text = allAp.ToString();
		
		// 모든 대미지의 합 라벨
		cp_labelOfAttackPower.text = allAttackPower.ToString();
		
		// 모든 방어력의 합 라벨
		cp_labelOfDefense.text = allDefense.ToString();
		
	} // ResetAttributeDisplayLabel () ..
	
	
	/// <summary>
	/// Uses GetLeaderDroneDataForDefenseTeamEquip rather than the uuid lookup used for the sums.
	/// When that returns null, the sprite keeps its previous image.
	/// </summary>
	public void ResetLeaderDroneDisplay()
	{
		// 선택되어져있는 리더드론을 가져온다
		DroneInfoData selectedLeaderDroneInfoData = FileDataManager.GetLeaderDroneDataForDefenseTeamEquip();
		
		if( selectedLeaderDroneInfoData != null )
		{
			// 대장드론의 이미지 출력
			cp_atlasBoxManager.SetLeaderDroneFullshotImage( selectedLeaderDroneInfoData.kindOfDrone, selectedLeaderDroneInfoData.droneLevel, selectedLeaderDroneInfoData.selectedSkinKindOf, cp_leaderDroneSprite );
			
			// 사이즈를 크게 출력한다
		    cp_leaderDroneSprite.MakePixelPerfect();
		    // MakePixelPerfect resets the size first, so the 1.1 factor does not build up over
		    // repeated refreshes.
		    cp_leaderDroneSprite.transform.localScale = cp_leaderDroneSprite.transform.localScale * 1.1f;
		}
		
	} // ResetLeaderDroneDisplay ()..
	
	
	/// <summary>
	/// The leader popup's confirm event is handled by Event_WhenSelectLeaderCardSelectButtonPushed,
	/// which redraws the leader and the sums.
	/// </summary>
	public void PushedLeaderDroneProfile()
	{
		// 버튼 사운드 플레이
		cp_soundManager.effectButtonClick();
		
		// 리더드론 선택창을 활성화 
		cp_windowLEaderDroneSelect.Show();
		
	} // PushedLeaderDroneProfile ()..


	//////////////////////////////////////////////////////
	//   Event Handling ////////////////////////////////// ..
	//////////////////////////////////////////////////////

	// 드론을 장착했을 때
    public void Event_WhenEquipedDrone( TeamEditDroneCard _droneCard )
    {
		ResetAttributeDisplayLabel();

    } // Event_WhenEquipedDrone () ..

	
	// 추가 버튼을 누를 때
    public void Event_WhenPushAddDroneButton( TeamEditDroneCard _droneCard )
    {
		// 드론 선택창을 활성화 한다
		cp_windowDroneTeamSelect.Show( _droneCard );
	
    } // Event_WhenPushAddDroneButton () ..
	
	
	// 프로필 버튼을 누를때
    public void Event_WhenPushProfileButton( TeamEditDroneCard _droneCard )
    {
		// 드론 선택창을 활성화 한다
		cp_windowDroneTeamSelect.Show( _droneCard );
	
    } // Event_WhenPushProfileButton () ..
	
	
	// 드론 선택창에서 드론을 선택했을 때
    public void Event_WhenDroneSelect( TeamEditDroneCard _teamEditDroneCard, string _droneUUID )
    {
		// 게임데이타 파일에 셋팅한 후 팀편성 카드에 셋팅해준다
		DroneInfoData selectedDroneInfoData = FileDataManager.GetDroneDataWithUUID( _droneUUID );
		// The card argument is not consulted. The window's only card, cp_teamEditDroneCard, is
		// always the one equipped.
		cp_teamEditDroneCard.EquipDrone( selectedDroneInfoData );

		// 부가되어지는 속성 라벨을 갱신해준다	
		ResetAttributeDisplayLabel();

    } // Event_WhenDroneSelect () ..

	
	// 대장 선택창에서 선택버튼을 눌렀을 때 발생
	public void Event_WhenSelectLeaderCardSelectButtonPushed()
	{
		// 방어팀 리더드론의 디스플레이를 갱신한다
		ResetLeaderDroneDisplay();
		
		// 방어팀에 부가되어지는 속성 라벨을 갱신해준다	
		ResetAttributeDisplayLabel();
		
	} // Event_WhenSelectLeaderCardSelectButtonPushed () ..

} // class WindowDefenseTeamEdit () ..
