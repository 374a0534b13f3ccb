/*
 * Runs the drone picking popup shared by the attack and defense windows. Show records the slot
 * card that opened it, rebuilds a horizontal row of TeamDroneCard objects from the owned drones,
 * plays a bounce-in scale, and recenters the row shortly after. PushedSelect saves the centered
 * drone to the attack or defense slot through FileDataManager. It then raises WhenDroneSelect so
 * the opening window can reload, and hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class WindowDroneTeamSelect : MonoBehaviour 
{
    // ***** 프리팹 컴퍼넌트 *****

	// 프리팹 팀 드론의 복사본
	public GameObject prefab_TeamDroneCardOBJ;

	// 팝업윈도우 패널-_ -;
	public GameObject panelPopWindowOBJ;

	// 센터 차일드
	public UICenterOnChild cp_centerOfChild;
	
	// 드레그패널
	public UIDraggablePanel cp_panelDraggable;
	
	/// <summary>
	/// Set by Show and read by SettingTeamDroneCards and PushedSelect for kindOfTeam and the
	/// 1-based slot index. It must be set before either of them runs.
	/// </summary>
	public TeamEditDroneCard teamEditDroneCard;

    // **************************
	
	
	// ***** 일반 변수들 *****
	
	// 드론들의 스크립트 리스트
	public List<TeamDroneCard> arrayOfTeamDroneCards = new List<TeamDroneCard>();
	
	private BBActionManager    cp_ActionManager;	// BB 액션 매니저
    private SoundManager       cp_soundManager; // 사운드 매니저     
	
	// *********************

				
	public event System.Action WhenPushedCloseButton;
	public event System.Action< TeamEditDroneCard, string > WhenDroneSelect;

		
	void Awake()
	{
		cp_ActionManager = BBActionManager.shared();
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
	
	
	public void Show( TeamEditDroneCard _teamEditDroneCard )
	{
		// 여기서 파라메타 게임구조상 - 어텍 팀 편성 혹은 디펜스 팀편성의 드론 카드가 누른 카드가 전해짐
		teamEditDroneCard = _teamEditDroneCard;
		
		// 활성화
		gameObject.SetActive( true );

		// 팝업창의 드론카드를 셋팅한다
		SettingTeamDroneCards();

        cp_soundManager.effectPopupOpen();
		
		// 팝업 후 여운감
		panelPopWindowOBJ.transform.localScale = new Vector3(0.5f,0.5f,1);
		// The panel starts at half size and is scaled back to 1 with EaseOutBounce.
		BBActionForTime scaleElaysticAction = cp_ActionManager.BBAction_ScaleTo( panelPopWindowOBJ, 0.4f, 0.0f, new Vector3(1,1,1), EaseType.EaseOutBounce );
        scaleElaysticAction.RunAction();
		
		// Destroy in SettingTeamDroneCards takes effect only at the end of the frame. Recentering
		// is therefore put off by 0.1 s, when only the new cards remain as children.
		Invoke("RecenterDragContents", 0.1f );
		
	} // Show ()..
	
	// 재화면의 중앙으로 끌고 온다
	private void RecenterDragContents()
	{
		cp_centerOfChild.Recenter();
		
	} // RecenterDragContents ()



	public void Hide()
	{
		// 비활성화
		gameObject.SetActive( false );
		
	} // Hide () ..


	public void SettingTeamDroneCards()
	{
		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();

		// 아래에서 팀파편성 카드들을 셋팅하기 전에 일단 모두 제거
		foreach( TeamDroneCard teamDroneCard in arrayOfTeamDroneCards )
		{
			// Old cards are destroyed and the list is cleared, so every Show builds the row from
			// current data without duplicates.
			Destroy( teamDroneCard.gameObject );	
		}
		arrayOfTeamDroneCards.Clear();
		
		// 유저가 가지고 있는 기체정보가 동적으로 변경되므로 서버로부터 가져온 기체정보를 가지고 온다
		List< DroneInfoData > haveDroneInfoList = FileDataManager.GetHaveDroneInfoAll_FormDroneData();
		
		// 팀편성창의 1레이어 공격팀 선택 드론편성일 경우에는 이미 셋팅된 드론은 팝업창에서 제외 시킨다
		// 출격팀 드론편성 --> 이미셋팅된 드론은 제외시키고 팝업창을 보여줌
		for( int i = 0; i < haveDroneInfoList.Count; i++ )
		{
			DroneInfoData droneInfoData = haveDroneInfoList[ i ];

			// 공격팀 편집일때의 이벤트 처리
			if( teamEditDroneCard.kindOfTeam == TeamEditDroneCard.TeamKindOf.AttackTeam && 
			   (droneInfoData.uuid == playerUserInfoData.uuidOfAtckTeamDrone1 || droneInfoData.uuid == playerUserInfoData.uuidOfAtckTeamDrone2 || 
			    droneInfoData.uuid == playerUserInfoData.uuidOfAtckTeamDrone3 || droneInfoData.uuid == playerUserInfoData.uuidOfAtckTeamDrone4 || 
			    droneInfoData.uuid == playerUserInfoData.uuidOfAtckTeamDrone5) )
			{
				// For the attack team, drones already in any of the five slots are skipped,
				// including the one on the card being edited. The defense team shows every owned
				// drone.
				continue;
			} // if () ..
				
			// The index counts cards actually added, so skipped drones leave no gap. Example:
			// owned A, B and C with B equipped puts A at x 0 and C at x 120.
			int index = arrayOfTeamDroneCards.Count;
			
			// 팀드론 카드를 생성해준다
			GameObject teamDroneCardOBJ = Instantiate( prefab_TeamDroneCardOBJ ) as GameObject;
			teamDroneCardOBJ.transform.parent = cp_centerOfChild.gameObject.transform;
			teamDroneCardOBJ.transform.localPosition = new Vector3( index * 120, 0, 0 );
				
			// 팀편성 드론카드 스크립트에 드론 정보를 넘겨준다
			TeamDroneCard teamDroneCardSC = teamDroneCardOBJ.GetComponent<TeamDroneCard>();
			teamDroneCardSC.InitTeamDroneCard( droneInfoData );
				
			// 팀편성 드론카드의 스크립트를 바인딩 시켜준다
			arrayOfTeamDroneCards.Add( teamDroneCardSC );

		} // for () ..
		
		
	} // SettingTeamDroneCards () ..
	
	
	public void PushedSelect()
	{
		// With no centered card the popup just hides: nothing is saved and WhenDroneSelect is not
		// raised.
		if( cp_centerOfChild.centeredObject != null )
		{
            cp_soundManager.effectButtonSelectDroneTeamEdit();

			// 클릭되어진 카드
			TeamDroneCard clickedCard = cp_centerOfChild.centeredObject.GetComponent<TeamDroneCard>();
			
			if( teamEditDroneCard.kindOfTeam == TeamEditDroneCard.TeamKindOf.AttackTeam )
			{
				// indexOfCard_Srart1 runs from 1 to 5. Any other value saves nothing, though the
				// event below is still raised.
				if( teamEditDroneCard.indexOfCard_Srart1 == 1 )
				    FileDataManager.AttackTeamEdit_EquipDrone( clickedCard.droneData.uuid, 1, true ); // 1번 자리에 드론셋팅
				else if( teamEditDroneCard.indexOfCard_Srart1 == 2 )
				    FileDataManager.AttackTeamEdit_EquipDrone( clickedCard.droneData.uuid, 2, true ); // 2번 자리에 드론셋팅
				else if( teamEditDroneCard.indexOfCard_Srart1 == 3 )
				    FileDataManager.AttackTeamEdit_EquipDrone( clickedCard.droneData.uuid, 3, true ); // 3번 자리에 드론셋팅
				else if( teamEditDroneCard.indexOfCard_Srart1 == 4 )
				    FileDataManager.AttackTeamEdit_EquipDrone( clickedCard.droneData.uuid, 4, true ); // 4번 자리에 드론셋팅
				else if( teamEditDroneCard.indexOfCard_Srart1 == 5 )
				    FileDataManager.AttackTeamEdit_EquipDrone( clickedCard.droneData.uuid, 5, true ); // 5번 자리에 드론셋팅
			} // if () ..
			else
			{
				FileDataManager.DefenseTeamEdit_EquipDrone( clickedCard.droneData.uuid, true );
			}
				
			// 이벤트 전달
			if( WhenDroneSelect != null )
			{
				// Raised after the save, so listeners that reload from FileDataManager see the new
				// drone.
				WhenDroneSelect( teamEditDroneCard, clickedCard.droneData.uuid );
			}
		} // if()..
		
		Hide ();
		
	} // PushedSelect () ..
	
	
	public void PushedCloseButton()
	{
        cp_soundManager.effectButtonClick();

		// 이벤트를 전달
		if( WhenPushedCloseButton != null )
		{
			// WhenPushedCloseButton fires before Hide, while the popup is still active.
			WhenPushedCloseButton();
		}
		
		
		// 팝업창을 비활성화 시킨다
		Hide();
		
	} // PushedCloseButton () ..

} // class WindowDroneTeamSelect () ..
