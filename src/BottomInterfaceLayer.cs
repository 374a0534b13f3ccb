/*
 * Routes the lobby's bottom menu buttons to the lobby scene manager. Each button plays its own
 * sound, then switches layers, switches the team edit mode or opens a window. ChangeMenuBar
 * records the outgoing menu kind. Only when moving to the store does it slide any showing bar
 * away, marking the bar Hide once the slide ends. For every other layer it only updates the
 * recorded kinds.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Plugins;



public class BottomInterfaceLayer : MonoBehaviour {
	/// <summary>
	/// Hide is 0, so it is the default value of stateOfMenuBar.
	/// </summary>
	public enum StateOfMenuBar {
		Hide = 0,
		Changing,
		Showing,
	}
			
	public LobbySceneManager 	cp_lobbySceneManager;

	BBActionManager 			cp_actionManager;

	public GameObject 			menuBarBaseLayerOBJ;

	/// <summary>
	/// Goes to Changing while the store slide runs, then back to Hide from the slide's completion
	/// callback.
	/// </summary>
	public StateOfMenuBar 		stateOfMenuBar;


	public LobbySceneManager.StateOfLayer 	kindOfCurrentMenuBar;
	public LobbySceneManager.StateOfLayer	kindOfPreviousMenuBar;
	GameObject currentShowingMenuBarOBJ;




	void Awake() {
		cp_actionManager = BBActionManager.shared();
	}

	void Start () {
	}
	
	void Update () {
	}
	
	// 하단 메뉴바를 바꾸어준다, 바로 이동하지 않고, 슬라이딩으로 이동한다
	public void ChangeMenuBar(LobbySceneManager.StateOfLayer _stateOfLayer) {
		// Saved before the update at the end, so it holds the kind current before this call, even
		// when the same layer is requested twice.
		kindOfPreviousMenuBar = kindOfCurrentMenuBar;
		
		float moveAniTime		= 0.03f;
		float appearAniTime 	= 0.03f;
		
		Vector3 nonActivePosition 	= new Vector3(1040.0f, 0.0f, 0.0f);
		Vector3 activePosition 		= new Vector3(640.0f, 0.0f, 0.0f);

		//메인메뉴에 들어왔을시-아무 동작 안함
		if(_stateOfLayer==LobbySceneManager.StateOfLayer.MissionLayer) {
		//베이스에 들어왔을시-아무동작안한다
		} else if(_stateOfLayer==LobbySceneManager.StateOfLayer.BaseLayer) {
		} else if(_stateOfLayer==LobbySceneManager.StateOfLayer.PVPLayer) {
		} else if(_stateOfLayer==LobbySceneManager.StateOfLayer.DeskLayer) {
		} else if(_stateOfLayer==LobbySceneManager.StateOfLayer.TeamEditLayer) {
		} else if(_stateOfLayer==LobbySceneManager.StateOfLayer.StoreLayer) {
			if(currentShowingMenuBarOBJ!=null) {
				stateOfMenuBar = StateOfMenuBar.Changing;
				// Slides the bar to x 1040 from the active x of 640; the reference is cleared only
				// when the slide ends.
				BBActionForTime cp_action = cp_actionManager.BBAction_MoveTo(currentShowingMenuBarOBJ, moveAniTime, 0.0f, nonActivePosition);
				cp_action.completeCallback += () => {
					currentShowingMenuBarOBJ 	= null;
					stateOfMenuBar = StateOfMenuBar.Hide;
				};
				cp_action.RunAction();

			}
		}
		// Set at once, so it names the new layer even while the old bar is still sliding out.
		kindOfCurrentMenuBar = _stateOfLayer;
	}
	
	
	//버튼 리스너 부분----------------------------------------------------
	public void PushMain() {
		// A second press while already on the mission layer goes to the mission layer's back
		// action instead of switching, and plays no click sound here.
		if(cp_lobbySceneManager.currentLayerState==LobbySceneManager.StateOfLayer.MissionLayer) {
			//메인에서 더블클릭을 했다면, 메인의 이전 스테이지 보스스팟으로 이동해준다
			cp_lobbySceneManager.cp_missionLayer.PushedBackButton();
			
		} else {
			cp_lobbySceneManager.cp_soundManager.effectButtonClick();
			cp_lobbySceneManager.currentLayerState = LobbySceneManager.StateOfLayer.None;
			cp_lobbySceneManager.ChangeLayer(LobbySceneManager.StateOfLayer.MissionLayer);		
		}

	}
	
	public void PushedMission() {
		cp_lobbySceneManager.cp_soundManager.effectMissionMenuButton();
		// Unlike PushMain, this always asks for the mission layer, even when it is already
		// current.
		cp_lobbySceneManager.ChangeLayer(LobbySceneManager.StateOfLayer.MissionLayer);
	}
	public void PushedDesk() {
		cp_lobbySceneManager.cp_soundManager.effectOptionsMenuButton();
		cp_lobbySceneManager.ChangeLayer(LobbySceneManager.StateOfLayer.DeskLayer);
	}
	
	//상점버튼-
	public void PushedStore() {
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		cp_lobbySceneManager.ChangeLayer(LobbySceneManager.StateOfLayer.StoreLayer);
	}	
	//베이스 버튼
	public void PushedBase() {
		cp_lobbySceneManager.cp_soundManager.effectBaseMenuButton();
		cp_lobbySceneManager.ChangeLayer(LobbySceneManager.StateOfLayer.BaseLayer);
	}
	//PVP버튼
	public void PushedPVP() {
		cp_lobbySceneManager.cp_soundManager.effectBaseMenuButton();
		cp_lobbySceneManager.ChangeLayer(LobbySceneManager.StateOfLayer.PVPLayer);
	}
	//성과버튼
	public void PushedAchivement() {
		cp_lobbySceneManager.cp_soundManager.effectBaseMenuButton();
		// The achievement window lives in the desk layer, so the desk is opened first.
		cp_lobbySceneManager.ChangeToDeskLayer();
		cp_lobbySceneManager.cp_deskLayer.cp_windowAchivement.Show();
	}
	//팀에디트 버튼
	public void PushedTeamEditLayer() {
		cp_lobbySceneManager.cp_soundManager.effectTeamsMenuButton();
		cp_lobbySceneManager.ChangeToTeamEdit(TeamEditLayer.StateOfTeamEditMode.AttackTeamEdit);
	}
	//아이템착용에서 공격팀으로 이동
	public void PushedAttakTeamMode() {
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		// The team edit and PVP layers may be null, so these buttons do nothing rather than throw
		// when that layer is absent.
		if(cp_lobbySceneManager.cp_teamEditLayer!=null) {
			cp_lobbySceneManager.cp_teamEditLayer.ChangeTeamEditMode(TeamEditLayer.StateOfTeamEditMode.AttackTeamEdit);
		}
	}

	//아이템착용에서 방어팀으로 이동
	public void PushedDefenseTeamMode() {
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		if(cp_lobbySceneManager.cp_teamEditLayer!=null) {
			cp_lobbySceneManager.cp_teamEditLayer.ChangeTeamEditMode(TeamEditLayer.StateOfTeamEditMode.DefenseTeamEdit);
		}
	}

	
	//랭킹보기
	public void PushedRanking() {
		cp_lobbySceneManager.cp_soundManager.effectBaseMenuButton();
		if(cp_lobbySceneManager.cp_pvpLayer!=null) {
			cp_lobbySceneManager.cp_pvpLayer.cp_windowRankingboard.Show();
		}
	}
}
