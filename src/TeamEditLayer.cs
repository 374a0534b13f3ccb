/*
 * Switches the lobby's team editing screen between the attack and defense windows and remembers
 * which lobby layer to return to. Show activates the layer, plays the team edit tutorial once,
 * picks a window through ChangeTeamEditMode, and refreshes any leader selection popup that is
 * still open. PushedBackButton returns through the stored previousLayer.
 */
using UnityEngine;

public class TeamEditLayer : MonoBehaviour 
{
	// ***** 프리팹 컴퍼넌트 *****
	
	// 로비신 매니저
	public LobbySceneManager cp_lobbySceneManager;

	// 윈도우 공격팀 편성
	public WindowAttackTeamEdit cp_windowAttackTeamEdit;
	
	// 윈도우 방어팀 편성
	public WindowDefenseTeamEdit cp_windowDefenseTeamEdit;
	
	// **************************


	// ***** 일반 변수들 *****
	
	// 이전 레이어
	public LobbySceneManager.StateOfLayer previousLayer;
	
	// 팀편성 레이어에 제어되어질 2차 레이어의 상태
	public StateOfTeamEditMode stateOf;
	
	// *********************
	
	
	void Awake()
	{
		// 로비씬 매니저를 캐쉬해 놓는다.
		cp_lobbySceneManager = GameObject.FindGameObjectWithTag ("LobbySceneManager").GetComponent<LobbySceneManager>();
		
	} // Awake () ..


	// Use this for initialization
	void Start () 
	{
		// 아이폰5 와 해상도가 같을 때는 4.2 레이아웃 위치를 동일하게 유지 시킨다
		if( MyShared.shared().is_iPhone5 )
		    gameObject.transform.Translate(new Vector3(0, 62, 0));

	} // Start ()..

	
	// Update is called once per frame
	void Update ()
	{
		
	} // Update ()..
	
	
	/// <summary>
	/// Passing StateOfLayer.None keeps the stored previousLayer and the window already shown,
	/// because ChangeTeamEditMode(None) matches neither branch. Any other layer is stored, and the
	/// requested mode is applied.
	/// </summary>
	public void Show( LobbySceneManager.StateOfLayer _previousLayer, StateOfTeamEditMode _stateOf )
	{
		if( _previousLayer != LobbySceneManager.StateOfLayer.None )
		    previousLayer = _previousLayer;
		
		// 레이어의 활성화
		gameObject.SetActive( true );

		// 팀편성의 튜토리얼을 가지고 있는지 확인한다
		if( FileDataManager.GetHaveBeenSeeUITutorialTeamEdit() == false )
		{
			// 팀편성 튜토리얼을 보여준다
		    cp_lobbySceneManager.cp_popupLayer.cp_tutoTeamEdit.Show();
		    // The tutorial is recorded as seen right after it is shown, so later calls to Show do
		    // not open it again.
		    FileDataManager.SetUITutorialTeamEdit();
		}   
		
		if( _previousLayer == LobbySceneManager.StateOfLayer.None )
		{
			ChangeTeamEditMode( StateOfTeamEditMode.None );
		}
		else
		{
			ChangeTeamEditMode( _stateOf );
		}
		
		// 공격팀의 대장 선택창이 활성화 되어있다면 데이타를 다시 셋팅 한다
		if( cp_windowAttackTeamEdit.cp_windowLEaderDroneSelect.gameObject.activeSelf == true )
		    cp_windowAttackTeamEdit.cp_windowLEaderDroneSelect.SettingLeaderDroneSelectCards();
		
		// 방어팀의 대장 선택창이 활성화 되어있다면 데이타를 다시 셋팅 한다
		if( cp_windowDefenseTeamEdit.cp_windowLEaderDroneSelect.gameObject.activeSelf == true )
		    cp_windowDefenseTeamEdit.cp_windowLEaderDroneSelect.SettingLeaderDroneSelectCards();
		
	} // Show ()..

	
	public void Hide()
	{
		// 레이어의 비활성화
		gameObject.SetActive( false );

	} // Hide ()..


	public void ChangeTeamEditMode( StateOfTeamEditMode _stateOf )
	{
		if( _stateOf == StateOfTeamEditMode.AttackTeamEdit )
		{
			stateOf = _stateOf;
			cp_windowAttackTeamEdit.Show();
			cp_windowDefenseTeamEdit.Hide();
		}
		else if( _stateOf == StateOfTeamEditMode.DefenseTeamEdit )
		{
			// Defense editing is refused while the group is at most 1 and the mission is at most
			// 10. Group 1, mission 10 gets a toast, and stateOf and both windows stay as they
			// were. Group 1, mission 11 or group 2, mission 3 passes.
			PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
			// 미션을 10렙 이상 클리어 하지 않았다면  방어팀 편성을 못하게 막는다
			if( playerUserInfoData.progressMissionGroupNumber <= 1 && playerUserInfoData.progressMissionNumber <= 10 )
			{
				BBDebug.Log( "미션을 10레벨이상 클리어하지않았을경우에는 방어팀편성을 못한다" );
				BBUtilManager.ShowToastMessage(TextLocalManager.GetText("ConditionDefenseTeam"));
				return;
			}
				
			stateOf = _stateOf;
			cp_windowAttackTeamEdit.Hide();
			cp_windowDefenseTeamEdit.Show();
		}
		
	} // ChangeTeamEditMode ()..
	
	
	public void PushedBackButton()
	{
		// 버튼 소리를 플레이 한다
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		// currentLayerState is cleared before ChangeLayer runs. The return target is
		// previousLayer, which Show only overwrites with a layer other than None.
		cp_lobbySceneManager.currentLayerState = LobbySceneManager.StateOfLayer.None;
		cp_lobbySceneManager.ChangeLayer( previousLayer );
		
	} // PushedBackButton ()..
	
	
	/// <summary>
	/// None makes ChangeTeamEditMode do nothing.
	/// </summary>
	public enum StateOfTeamEditMode
	{
		None,
		AttackTeamEdit,
		DefenseTeamEdit

	} // StateOfTeamEditMode ..
	
} // class TeamEditLayer () ..
