/*
 * Drives the attack team window: five slot cards plus a leader drone, with summed life, damage and
 * defense labels and per-drone experience bars. Every refresh rereads the saved player data from
 * FileDataManager, so the cards and labels mirror the stored team instead of keeping their own
 * copy. Card events and the two popups call back into this window while it is enabled; the popups
 * save the choice first, and this window then reloads. Show reloads the cards before the label
 * refreshes, because the sums and experience bars read each card's isEquiped and droneData.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindowAttackTeamEdit : MonoBehaviour 
{
	// ***** 프리팹 컴퍼넌트 *****
	
	// 로비씬 매니저 
	public LobbySceneManager cp_lobbySceneManager;
	
	// 드론 카드 리스트
	public List<TeamEditDroneCard> arrayOfTeamEditDroneCards;

	// 모든 AP의 합 라벨
	public UILabel cp_labelOfAP;
	
	// 모든 대미지의 합 라벨
	public UILabel cp_labelOfAttackPower;
	
	// 모든 방어력의 합 라벨
	public UILabel cp_labelOfDefense;
	
	// 각 드론별 경험치 라벨
	public UILabel cp_labelOfExpLeaderDrone;   // 대장드론
	/// <summary>
	/// Label and slider fields numbered 1 to 5 match arrayOfTeamEditDroneCards indexes 0 to 4.
	/// </summary>
	public UILabel cp_labelOfExpDrone1;        // 1번
	public UILabel cp_labelOfExpDrone2;        // 2번
	public UILabel cp_labelOfExpDrone3;        // 3번
	public UILabel cp_labelOfExpDrone4;        // 4번
	public UILabel cp_labelOfExpDrone5;        // 5번

	// 각드론 경험치바
	public UISlider cp_sliderExpLeaderDrone;   // 대장드론
	public UISlider cp_sliderExpDrone1;        // 1번
	public UISlider cp_sliderExpDrone2;        // 2번
	public UISlider cp_sliderExpDrone3;        // 3번
	public UISlider cp_sliderExpDrone4;        // 4번
	public UISlider cp_sliderExpDrone5;        // 5번

	// 대장드론의 전신샷
	public UISprite cp_leaderDroneFullshot;
	
	// 대장 웨폰 아이콘
	public UISprite cp_weaponIcon;
	
	// 종족타입 마크 이미지
	public UISprite cp_raceTypeMarkIcon;
	
	// 드론 선택창
	public WindowDroneTeamSelect cp_windowDroneTeamSelect;
	
	// 공격팀의 선택되어질 대장 드론의 선택창
	public WindowLeaderDroneSelect cp_windowLEaderDroneSelect;
	
	// **************************
	
	
	// ***** 일반 변수들 *****
	
    private AtlasBoxManager    cp_atlasBoxManager;	// 아틀라스 박스 매니저
    private SoundManager       cp_soundManager;     // 사운드 매니저        
	
	// *********************

	
	void OnEnable()
	{
		// Handlers are added here and removed in OnDisable with the same pairs. They fire only
		// while the window is active, and re-enabling does not attach them twice.
		foreach( TeamEditDroneCard teamEditDroneCard in arrayOfTeamEditDroneCards )
		{
			// 드론을 장착했을 때
		    teamEditDroneCard.WhenEquipedDrone += Event_WhenEquipedDrone;
			// 드론을 해제 했을때
		    teamEditDroneCard.WhenUnEquipedDrone += Event_WhenUnEquipedDrone;
			// 추가 버튼을 누를 때
		    teamEditDroneCard.WhenPushAddDroneButton += Event_WhenPushAddDroneButton;
			// 프로필 버튼을 누를때
		    teamEditDroneCard.WhenPushProfileButton += Event_WhenPushProfileButton;
		} // foreach () _end

		// 드론 선택창에서 드론을 선택했을 때
        cp_windowDroneTeamSelect.WhenDroneSelect += Event_WhenDroneSelect;

		// 대장 선택창에서 선택버튼을 눌렀을 때 발생
		cp_windowLEaderDroneSelect.WhenSelectLeaderCardSelectButtonPushed += Event_WhenSelectLeaderCardSelectButtonPushed;
		
	} // OnEnable () ..

	
	void OnDisable()
	{
		foreach( TeamEditDroneCard teamEditDroneCard in arrayOfTeamEditDroneCards )
		{
			// 드론을 장착했을 때
		    teamEditDroneCard.WhenEquipedDrone -= Event_WhenEquipedDrone;
			// 드론을 해제 했을때
		    teamEditDroneCard.WhenUnEquipedDrone -= Event_WhenUnEquipedDrone;
			// 추가 버튼을 누를 때
		    teamEditDroneCard.WhenPushAddDroneButton -= Event_WhenPushAddDroneButton;
			// 프로필 버튼을 누를때
		    teamEditDroneCard.WhenPushProfileButton -= Event_WhenPushProfileButton;
		} //  _end

		// 드론 선택창에서 드론을 선택했을 때
        cp_windowDroneTeamSelect.WhenDroneSelect -= Event_WhenDroneSelect;

		// 대장 선택창에서 선택버튼을 눌렀을 때 발생
		cp_windowLEaderDroneSelect.WhenSelectLeaderCardSelectButtonPushed -= Event_WhenSelectLeaderCardSelectButtonPushed;
		
	} // OnDisable () ..


	void Awake()
	{
		// 아틀라스 박스 매니저를 캐슁해 놓는다
	    GameObject atlasBoxManager = GameObject.FindGameObjectWithTag("AtlasBoxManager");
        // The atlas manager is cached only if an object with that tag exists; otherwise the field
        // keeps its default.
        if( atlasBoxManager != null )
        {
            cp_atlasBoxManager = atlasBoxManager.GetComponent<AtlasBoxManager>();
        }
		
		// 사운드 매니저를 캐슁해 놓는다
        cp_soundManager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
		
	} // Awake () ..


	// Use this for initialization
	void Start () 
	{
	
	} // Start () ..


	// Update is called once per frame
	void Update () 
	{
	
	} // Update () ..


	/// <summary>
	/// Activating the object first also runs OnEnable, so the card and popup handlers are attached
	/// before any refresh below.
	/// </summary>
	public void Show()
	{
		// 활성화
		gameObject.SetActive( true );
		
		// 드론 카드들에 데이타를 셋팅한다
		ResetEquipOrUnEquipDroneCards();
		
		// 대장드론 디스플레이를 초기화 한다
		ResetLeaderDroneDisplay();

		// 부가되어지는 속성 라벨을 갱신해준다	
		ResetAttributeDisplayLabel();
		
		// 드론들에 각자 가지고 있는 경험치를 보여준다
		ResetExpDisplayLabel();
		
	} // Show () ..

	
	public void Hide()
	{
		// 비활성화
		gameObject.SetActive( false );
		
	} // Hide () ..


	public void ResetAllInfo()
	{
		
	} // ResetAllInfo () ..


	/// <summary>
	/// Looks up the attack leader by uuidOfSelectedAttakLeaderDrone and sets its full shot, weapon
	/// icon and race mark from that one record.
	/// </summary>
	public void ResetLeaderDroneDisplay()
	{
		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
		
		// 선택되어져있는 리더드론을 얻어옴
		DroneInfoData selectedLeaderDroneInfoData = FileDataManager.GetLeaderDroneDataWithUUID( playerUserInfoData.uuidOfSelectedAttakLeaderDrone );
		
		// 대장드론의 이미지 출력
		cp_atlasBoxManager.SetLeaderDroneFullshotImage( selectedLeaderDroneInfoData.kindOfDrone, selectedLeaderDroneInfoData.droneLevel, selectedLeaderDroneInfoData.selectedSkinKindOf, cp_leaderDroneFullshot );        
		// MakePixelPerfect sets the sprite back to its native size. Multiplying by 1.1 afterwards
		// therefore gives a fixed 10 percent enlargement instead of growing on every call.
		cp_leaderDroneFullshot.MakePixelPerfect();
		cp_leaderDroneFullshot.transform.localScale = cp_leaderDroneFullshot.transform.localScale * 1.1f;

		// 대장드론의 무기정보 출력
		Debug.Log ("Wepon Type : " + selectedLeaderDroneInfoData.wp_id );
		// Each weapon kind maps to one sprite name. A wp_id not listed here leaves the icon
		// showing whatever it had before.
		if( selectedLeaderDroneInfoData.wp_id == GlobalConfig.WeaponKindOf.BeamGun )
		{
			cp_weaponIcon.spriteName = "beam_gun";
		}
		else if( selectedLeaderDroneInfoData.wp_id == GlobalConfig.WeaponKindOf.RedEnergy )
		{
			cp_weaponIcon.spriteName = "red_energy";
		}
		else if( selectedLeaderDroneInfoData.wp_id == GlobalConfig.WeaponKindOf.BlackEnergy )
		{
			cp_weaponIcon.spriteName = "black_energy";
		}
		else if( selectedLeaderDroneInfoData.wp_id == GlobalConfig.WeaponKindOf.FollowMissile )
		{
			cp_weaponIcon.spriteName = "glued_missile";
		}
		else if( selectedLeaderDroneInfoData.wp_id == GlobalConfig.WeaponKindOf.Hammer )
		{
			cp_weaponIcon.spriteName = "hammer";
		}
		else if( selectedLeaderDroneInfoData.wp_id == GlobalConfig.WeaponKindOf.IonCanon )
		{
			cp_weaponIcon.spriteName = "ion_cannon";
		}
		else if( selectedLeaderDroneInfoData.wp_id == GlobalConfig.WeaponKindOf.LightningStrike )
		{
			cp_weaponIcon.spriteName = "lightning_strike";
		}
		else if( selectedLeaderDroneInfoData.wp_id == GlobalConfig.WeaponKindOf.Missile )
		{
			cp_weaponIcon.spriteName = "missile";
		}
		else if( selectedLeaderDroneInfoData.wp_id == GlobalConfig.WeaponKindOf.RailGun )
		{
			cp_weaponIcon.spriteName = "railgun";
		}
		else if( selectedLeaderDroneInfoData.wp_id == GlobalConfig.WeaponKindOf.Sword )
		{
			cp_weaponIcon.spriteName = "sword";
		}


		// 대장드론의 종족타입 출력
		if( selectedLeaderDroneInfoData.kindOfRace == GlobalConfig.DroneRaceKindOf.Photon )
		{
			// An unlisted kindOfRace likewise keeps the previous race mark.
			cp_raceTypeMarkIcon.spriteName = "photon_leader_mark_icon";
		}
		else if( selectedLeaderDroneInfoData.kindOfRace == GlobalConfig.DroneRaceKindOf.Graviton )
		{
			cp_raceTypeMarkIcon.spriteName = "graviton_leader_mark_icon";
		}
		else if( selectedLeaderDroneInfoData.kindOfRace == GlobalConfig.DroneRaceKindOf.Gluon )
		{
			cp_raceTypeMarkIcon.spriteName = "gluon_leader_mark_icon";
		}
		else if( selectedLeaderDroneInfoData.kindOfRace == GlobalConfig.DroneRaceKindOf.Boson )
		{
			cp_raceTypeMarkIcon.spriteName = "boson_leader_mark_icon";
		}
		else if( selectedLeaderDroneInfoData.kindOfRace == GlobalConfig.DroneRaceKindOf.DarkSpace )
		{
			cp_raceTypeMarkIcon.spriteName = "dark_space_leader_mark_icon";
		}
		
	} // ResetLeaderDroneDisplay ()..
	
	
	// 스텟 속성 라벨을 갱신해준다
	public void ResetAttributeDisplayLabel()
	{
		//UI의 AP , Defense, AttackPower 갱신 
		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
		
		// 선택되어져 있는 리더드론 
		DroneInfoData selectedLeaderDroneInfoData = FileDataManager.GetLeaderDroneDataWithUUID( playerUserInfoData.uuidOfSelectedAttakLeaderDrone );
		if( selectedLeaderDroneInfoData == null )
		{
			Debug.LogError( "선택되어진 리더드론이 현재없다" );
		}
		
		BBDebug.Log ( "속성라벨을 리셋해준다"  );
		
		// Totals start at zero and only equipped slots add to them. Example: cards with life 100
		// and 150 equipped, the other three empty, and a leader with life 300 give an AP label of
		// 550.
		int allAp = 0;
		int allAttackPower = 0;
		int allDefense = 0;
		foreach( TeamEditDroneCard teamEditDroneCard in arrayOfTeamEditDroneCards )
		{
			if( teamEditDroneCard.isEquiped == true )
			{
				allAp += teamEditDroneCard.droneData.life;
				allAttackPower += teamEditDroneCard.droneData.dmg;
				allDefense += teamEditDroneCard.droneData.def;
			}
		} // foreach ()
			
		// The leader is added after the loop, so the labels show the leader's own stats even when
		// no slot is equipped.
		allAp += selectedLeaderDroneInfoData.life;
		allAttackPower += selectedLeaderDroneInfoData.dmg;
		allDefense += selectedLeaderDroneInfoData.def;
		
		// 모든 AP의 합 라벨
		cp_labelOfAP.text = allAp.ToString();
		
		// 모든 대미지의 합 라벨
		cp_labelOfAttackPower.text = allAttackPower.ToString();
		
		// 모든 방어력의 합 라벨
		cp_labelOfDefense.text = allDefense.ToString();
		
	} // ResetAttributeDisplayLabel () ..
	
	
	/// <summary>
	/// The leader's level-up threshold comes from the schema table by kind and level, while slot
	/// drones use their own lvup_exp.
	/// </summary>
	public void ResetExpDisplayLabel()
	{
		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
		
		// 선택되어져 있는 리더드론 
		DroneInfoData selectedLeaderDroneInfoData = FileDataManager.GetLeaderDroneDataWithUUID( playerUserInfoData.uuidOfSelectedAttakLeaderDrone );
		if( selectedLeaderDroneInfoData == null )
		{
			Debug.LogError( "유저정보(PlayerInfo)에 선택되어져있는 대장드론이 없다" );
		}
		
		
		// 대장드론 경험치
		// 디바이스에 저장된 경험치 정보로 출력한다
		DroneInfoData schemaLeaderDroneInfo = SchemaFileManager.GetDroneInfoData( selectedLeaderDroneInfoData.kindOfDrone, selectedLeaderDroneInfoData.droneLevel, 0 );
		// The float divisor makes the division fractional and the int cast truncates. exp_now 45
		// with lvup_exp 180 gives 25, shown as Exp 25% with slider 0.25; 199 of 200 gives 99, not
		// 100.
		int percent = (int)(selectedLeaderDroneInfoData.exp_now / (float)schemaLeaderDroneInfo.lvup_exp * 100);
		cp_labelOfExpLeaderDrone.text = "Exp " + percent + "%";
		cp_sliderExpLeaderDrone.sliderValue = (percent/100f);
		
		
		// 1번
		TeamEditDroneCard card1 = arrayOfTeamEditDroneCards[0];
		// An empty slot resets to Exp 0% and an empty bar, so a drone removed from the slot leaves
		// no stale value. The same pattern repeats for cards 2 to 5 at indexes 1 to 4.
		if( card1.isEquiped == true )
		{
			int percent1 = (int)(card1.droneData.exp_now / (float)card1.droneData.lvup_exp * 100);
			cp_labelOfExpDrone1.text = "Exp " + percent1 + "%";
			cp_sliderExpDrone1.sliderValue = (percent1/100f);
		}
		else
		{
			cp_labelOfExpDrone1.text = "Exp 0%";
			cp_sliderExpDrone1.sliderValue = 0;
		}
				
		// 2번
		TeamEditDroneCard card2 = arrayOfTeamEditDroneCards[1];
		if( card2.isEquiped == true )
		{
			int percent2 = (int)(card2.droneData.exp_now / (float)card2.droneData.lvup_exp * 100);
			cp_labelOfExpDrone2.text = "Exp " + percent2 + "%";
			cp_sliderExpDrone2.sliderValue = (percent2/100f);
		}
		else
		{
			cp_labelOfExpDrone2.text = "Exp 0%";
			cp_sliderExpDrone2.sliderValue = 0;
		}
		
		
		// 3번
		TeamEditDroneCard card3 = arrayOfTeamEditDroneCards[2];
		if( card3.isEquiped == true )
		{
			int percent3 = (int)(card3.droneData.exp_now / (float)card3.droneData.lvup_exp * 100);
			cp_labelOfExpDrone3.text = "Exp " + percent3 + "%";
			cp_sliderExpDrone3.sliderValue = (percent3/100f);
		}
		else
		{
			cp_labelOfExpDrone3.text = "Exp 0%";
			cp_sliderExpDrone3.sliderValue = 0;
		}
		
		
		
		// 4번
		TeamEditDroneCard card4 = arrayOfTeamEditDroneCards[3];
		if( card4.isEquiped == true )
		{
			int percent4 = (int)(card4.droneData.exp_now / (float)card4.droneData.lvup_exp * 100);
			cp_labelOfExpDrone4.text = "Exp " + percent4 + "%";
			cp_sliderExpDrone4.sliderValue = (percent4/100f);
		}
		else
		{
			cp_labelOfExpDrone4.text = "Exp 0%";
			cp_sliderExpDrone4.sliderValue = 0;
		}
		
		
		// 5번
		TeamEditDroneCard card5 = arrayOfTeamEditDroneCards[4];
		if( card5.isEquiped == true )
		{
			int percent5 = (int)(card5.droneData.exp_now / (float)card5.droneData.lvup_exp * 100);
			cp_labelOfExpDrone5.text = "Exp " + percent5 + "%";
			cp_sliderExpDrone5.sliderValue = (percent5/100f);
		}
		else
		{
			cp_labelOfExpDrone5.text = "Exp 0%";
			cp_sliderExpDrone5.sliderValue = 0;
		}
		
	} // ResetExpDisplayLabel ()..


	/// <summary>
	/// Reloads all five slots from uuidOfAtckTeamDrone1 to 5 in the saved data, then enables or
	/// disables the card buttons based on how many are filled.
	/// </summary>
	public void ResetEquipOrUnEquipDroneCards()
	{
		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
		
		// 각각의 팀편성 카드들에 데이타를 셋팅한다
		
		// 1번 카드
		if( playerUserInfoData.uuidOfAtckTeamDrone1 != string.Empty )
		{
			// A uuid that is set but returns no drone is treated like an empty slot. The card is
			// unequipped rather than left showing old data.
			DroneInfoData drone1 = FileDataManager.GetDroneDataWithUUID( playerUserInfoData.uuidOfAtckTeamDrone1 );
			if( drone1 != null )
			{
				TeamEditDroneCard card1 = arrayOfTeamEditDroneCards[0];
				card1.EquipDrone( drone1 );
			}
			else
			{
				TeamEditDroneCard card1 = arrayOfTeamEditDroneCards[0];
				card1.UnEquipDrone();
			}
		}
		else
		{
			TeamEditDroneCard card1 = arrayOfTeamEditDroneCards[0];
			card1.UnEquipDrone();
		}
		
		
		// 2번 카드
		if( playerUserInfoData.uuidOfAtckTeamDrone2 != string.Empty )
		{
			DroneInfoData drone2 = FileDataManager.GetDroneDataWithUUID( playerUserInfoData.uuidOfAtckTeamDrone2 );
			if( drone2 != null )
			{
				TeamEditDroneCard card2 = arrayOfTeamEditDroneCards[1];
				card2.EquipDrone( drone2 );
			}
			else
			{
				TeamEditDroneCard card2 = arrayOfTeamEditDroneCards[1];
				card2.UnEquipDrone();
			}
		}
		else
		{
			TeamEditDroneCard card2 = arrayOfTeamEditDroneCards[1];
			card2.UnEquipDrone();
		}
		
		
		
		// 3번 카드
		if( playerUserInfoData.uuidOfAtckTeamDrone3 != string.Empty )
		{
			DroneInfoData drone3 = FileDataManager.GetDroneDataWithUUID( playerUserInfoData.uuidOfAtckTeamDrone3 );
			if( drone3 != null )
			{
				TeamEditDroneCard card3 = arrayOfTeamEditDroneCards[2];
				card3.EquipDrone( drone3 );
			}
			else
			{
				TeamEditDroneCard card3 = arrayOfTeamEditDroneCards[2];
				card3.UnEquipDrone();
			}
		} 
		else
		{
			TeamEditDroneCard card3 = arrayOfTeamEditDroneCards[2];
			card3.UnEquipDrone();
		}
		
		
		// 4번 카드
		if( playerUserInfoData.uuidOfAtckTeamDrone4 != string.Empty )
		{
			DroneInfoData drone4 = FileDataManager.GetDroneDataWithUUID( playerUserInfoData.uuidOfAtckTeamDrone4 );
			if( drone4 != null )
			{
				TeamEditDroneCard card4 = arrayOfTeamEditDroneCards[3];
				card4.EquipDrone( drone4 );
			}
			else
			{
				TeamEditDroneCard card4 = arrayOfTeamEditDroneCards[3];
				card4.UnEquipDrone();
			}
		} 
		else
		{
			TeamEditDroneCard card4 = arrayOfTeamEditDroneCards[3];
			card4.UnEquipDrone();
		}
		
		
		// 5번 카드
		if( playerUserInfoData.uuidOfAtckTeamDrone5 != string.Empty )
		{
			DroneInfoData drone5 = FileDataManager.GetDroneDataWithUUID( playerUserInfoData.uuidOfAtckTeamDrone5 );
			if( drone5 != null )
			{
				TeamEditDroneCard card5 = arrayOfTeamEditDroneCards[4];
				card5.EquipDrone( drone5 );
			}
			else
			{
				TeamEditDroneCard card5 = arrayOfTeamEditDroneCards[4];
				card5.UnEquipDrone();
			}
		} 
		else
		{
			TeamEditDroneCard card5 = arrayOfTeamEditDroneCards[4];
			card5.UnEquipDrone();
		}
		
		
		// 장착되어진 드론의 갯수가 전체 드론수와 같은지 판단 ; 같으면 추가버튼을 터치 못하게 만든다
		int allEquipedDroneCount = 0;
		// Buttons are disabled only when every owned drone is already on the team. Example: 3
		// owned and 3 equipped passes false to all five cards; 4 owned and 3 equipped passes true.
		int haveAllDroneCount = 0;
		
		// 팀편성카드에 장착되어진 갯수 알아보기
		for( int i = 0; i < 5; i++ )
		{
			TeamEditDroneCard teamEditDroneCard = arrayOfTeamEditDroneCards[i];
			
			if( teamEditDroneCard.isEquiped == true )
			{
				allEquipedDroneCount++;
			}
		} // for () ..
		
		
		// 유저가 가진 모든 드론수
		haveAllDroneCount = FileDataManager.GetHaveDroneCount();
		
		if( haveAllDroneCount == allEquipedDroneCount )
		{
			for( int i = 0; i < 5; i++ )
			{
				TeamEditDroneCard teamEditDroneCard = arrayOfTeamEditDroneCards[i];
				teamEditDroneCard.SetButtonEnableState( false );
			}
		}
		else
		{
			for( int i = 0; i < 5; i++ )
			{
				TeamEditDroneCard teamEditDroneCard = arrayOfTeamEditDroneCards[i];
				teamEditDroneCard.SetButtonEnableState( true );
			}
		} 
		
	} // ResetEquipOrUnEquipDroneCards ()..
	
	
	/// <summary>
	/// Opens the leader selection popup. When the player confirms there,
	/// Event_WhenSelectLeaderCardSelectButtonPushed refreshes the leader display, sums and
	/// experience bars.
	/// </summary>
	public void PushedLeaderDrone()
	{
        // 버튼 사운드 플레이
        cp_soundManager.effectButtonClick();
		
		// 리더드론 선택창을 활성화 
		cp_windowLEaderDroneSelect.Show();
		
	} // PushedLeaderDrone ()..
	
	
	/// <summary>
	/// This back button always goes to MissionLayer and does not use TeamEditLayer.previousLayer.
	/// </summary>
	public void PushedBackButton()
	{
        // 버튼 사운드 플레이
        cp_soundManager.effectButtonClick();
		
		// 로비씬의 미션래이어로 가준다
		cp_lobbySceneManager.ChangeLayer( LobbySceneManager.StateOfLayer.MissionLayer );
		
	} // PushedBackButton () ..


	/// <summary>
	/// Clears the five saved attack slots, then reloads cards, sums and experience bars from the
	/// saved data in that order.
	/// </summary>
	public void PushedResetButton()
	{
        // 버튼 사운드 플레이
        cp_soundManager.effectButtonClick();

		// 출격팀의 모든드론을 해제한다
		FileDataManager.AttackTeamEdit_UnEquipDrone( 1, false );
		// Only slot 5 passes true, so that flag is given once, after all five slots are cleared.
		FileDataManager.AttackTeamEdit_UnEquipDrone( 2, false );
		FileDataManager.AttackTeamEdit_UnEquipDrone( 3, false );
		FileDataManager.AttackTeamEdit_UnEquipDrone( 4, false );
		FileDataManager.AttackTeamEdit_UnEquipDrone( 5, true );		// 마지막 true는 서버에 데이타 저장을 체크하는 파라메타이다
		// ---------------------------------

		// 드론카드들에 출격할 드론이 장착되어졌는지 확인후 데이타를 새로 셋팅한다
		ResetEquipOrUnEquipDroneCards();

		// 부가되어지는 속성 라벨을 갱신해준다	
		ResetAttributeDisplayLabel();
		
		// 드론들에 각자 가지고 있는 경험치를 보여준다
		ResetExpDisplayLabel();

	} // PushedResetButton () ..


	//////////////////////////////////////////////////////
	//   Event Handling ////////////////////////////////// ..
	//////////////////////////////////////////////////////
	// 드론을 장착했을 때
    public void Event_WhenEquipedDrone( TeamEditDroneCard _droneCard )
    {
		// Equipping or unequipping on a card changes only the sums. Experience bars are refreshed
		// by the paths that reload the cards.
		ResetAttributeDisplayLabel();

    } // Event_WhenEquipedDrone () ..

	
	// 드론을 해제 했을때
    public void Event_WhenUnEquipedDrone( TeamEditDroneCard _droneCard )
    {
		ResetAttributeDisplayLabel();

    } // Event_WhenUnEquipedDrone () ..

	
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
		// 모조리 드론 데이타를 파일에서 한번 갱신해준다.
		ResetEquipOrUnEquipDroneCards();
				
		// 게임데이타 파일에 셋팅한 후 팀편성 카드에 셋팅해준다
		DroneInfoData selectedDroneInfoData = FileDataManager.GetDroneDataWithUUID( _droneUUID );
		// The reload above reads the slots that WindowDroneTeamSelect.PushedSelect has just saved.
		// This loop then equips the selected drone on the card that opened the popup, matched by
		// reference.
		foreach( TeamEditDroneCard teamEditDroneCard in arrayOfTeamEditDroneCards )
		{
			if( teamEditDroneCard == _teamEditDroneCard )
			{
				teamEditDroneCard.EquipDrone( selectedDroneInfoData );
			}
		} // foreach () .._end 

		// 드론들에 각자 가지고 있는 경험치를 보여준다
		ResetExpDisplayLabel();
		
		// 부가되어지는 속성 라벨을 갱신해준다	
		ResetAttributeDisplayLabel();

    } // Event_WhenDroneSelect () ..


	// 대장 선택창에서 선택버튼을 눌렀을 때 발생
	public void Event_WhenSelectLeaderCardSelectButtonPushed()
	{
		// 대장드론의 디스플레이를 갱신한다
		ResetLeaderDroneDisplay();
		
        // 부가되어지는 속성 라벨을 갱신해준다	
        ResetAttributeDisplayLabel();
		
        // 드론들에 각자 가지고 있는 경험치를 보여준다
        ResetExpDisplayLabel();
		
	} // Event_WhenSelectLeaderCardSelectButtonPushed () ..

} // class WindowAttackTeamEdit () ..
