/*
 * Runs the scrollable panel of mission buttons for one zone. SettingMissionList sets up each
 * MissionList, wires its press event and widens the horizontal scroll range, so it must run before
 * any centring or dragging, because both clamp against that range. Show and Hide slide the panel
 * in and out, MoveForLastClearedMissionListPosCenter moves to the first mission still in progress,
 * and the two side methods slide the whole object off screen and back. The isDraggableNow flag
 * gates On_TouchDrag, and the animated moves set it true only in their completion callbacks. A
 * pressed mission opens the mission info window, or sends the player to team editing when no
 * attack team is set.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class MissionListBigIsland : MonoBehaviour {

	//=========================================================
	// Definition
	//=========================================================

	//=========================================================
	// Member Variable
	//=========================================================
	//------------------------------------
	public List<MissionList> arrayOfMissionList = new List<MissionList>();
	//------------------------------
	public GameObject panelOfIslandOBJ;
	//------------------------------
	public tk2dSprite cp_landBackSprite;
	//--------------------
	public GameObject touchFingerOBJ;
	//------------------------------------
	public MissionLayer.StateOfMissionLayer MS_stateOfMissionLayer;
	//------------------------------------
	public GlobalConfig.MissionZoneKindOf MS_kindOfMissionZone;
	//------------------------------------
	public bool isDraggableNow;
	//------------------
	private float limitPosScrollIslandMin;
	/// <summary>
	/// Bounds on the panel's local x, used by dragging and centring. As unset float fields both
	/// start at 0, and SettingMissionList only lowers the minimum and raises the maximum, so the
	/// range always contains 0.
	/// </summary>
	private float limitPosScrollIslandMax;
	//------------------
	private BBActionManager cp_actionManager;
	//------------------
	private MissionLayer cp_missionLayer;
	//------------------
	private PlayerInfoData playerInfo;
	//=========================================================
	// Member Function
	//=========================================================
	//------------------------------------
	private void OnEnable()
	{
		// EasyTouch.On_Drag is a static event, so the handler is added here and removed in
		// OnDisable. Deactivating or destroying the object stops drag scrolling, and the event no
		// longer holds this component.
		EasyTouch.On_Drag += On_TouchDrag;
	}
	//------------------------------------
	private void OnDisable()
	{
		EasyTouch.On_Drag -= On_TouchDrag;
	}
	//------------------------------------
	private void Awake()
	{
		cp_actionManager = BBActionManager.shared ();
		// Needs a scene object tagged MissionLayer that carries a MissionLayer component. Sounds,
		// popups, the info window and layer changes are all reached through it.
		cp_missionLayer = GameObject.FindGameObjectWithTag ("MissionLayer").GetComponent<MissionLayer>();
		// This copy of the player data, read once, is what SettingMissionList hands to every
		// MissionList; the press handler reads a fresh copy instead.
		playerInfo = FileDataManager.GetPlayerUserInfoData ();
	}
	//------------------------------------
	private void Start () 
	{
	}
	//------------------------------------
	private void Update () 
	{
	}
	//------------------------------------
	public void SettingMissionList ()
	{
		for (int i=0; i<arrayOfMissionList.Count; i++)
		{
			MissionList curMissionList = arrayOfMissionList[i];
			bool isLastBossMission = false;
		// Only the last entry in the list is flagged as the boss mission, and the numbers passed
		// on are 1-based. A list of 10 gives numbers 1 to 10, with 10 as the boss.
		if (i == arrayOfMissionList.Count-1)
				isLastBossMission = true;
			else
				isLastBossMission= false;
			curMissionList.InitMissionList (i+1, MS_kindOfMissionZone,isLastBossMission, playerInfo);
			// Removing before adding keeps one subscription per list even if SettingMissionList
			// runs more than once.
			curMissionList.WhenPushedMissionList -=  Event_WhenPushedMissionList;
			curMissionList.WhenPushedMissionList +=  Event_WhenPushedMissionList;

			// The island scrolls between where Show puts it (x 0) and where each mission is centred
			float posMoveX = 320f - curMissionList.transform.localPosition.x;
			// For a mission at local x 900 this gives 320 - 900 = -580 and lowers the minimum to
			// -580. One at x 200 gives 120 and raises the maximum to 120.
			if (posMoveX < limitPosScrollIslandMin)
				limitPosScrollIslandMin = posMoveX;
			if (posMoveX > limitPosScrollIslandMax)
				limitPosScrollIslandMax = posMoveX;
		}
	}
	//------------------------------------
	public void Show (bool _isAnimaionUse)
	{
		if (_isAnimaionUse == true)
		{
			cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectMapIn();

			Vector3 posTarget = new Vector3 (0f,0f, panelOfIslandOBJ.transform.localPosition.z);
			BBActionForTime _bbAction = cp_actionManager.BBAction_MoveTo (panelOfIslandOBJ, 0.5f, 0f, posTarget, EaseType.EaseOutQuad);
			// Dragging is enabled and the one-time zoom tutorial is checked only after the 0.5 s
			// slide ends. Marking the tutorial as seen right after showing it keeps it from
			// appearing again.
			_bbAction.completeCallback += delegate{
				isDraggableNow = true;

				// 튜토리얼 확인
				if (FileDataManager.GetHaveBeenSeeUITutorialMissionListZoom() == false)
				{
					cp_missionLayer.cp_lobbySceneManager.cp_popupLayer.cp_tutoMissionListZoom.Show();
					FileDataManager.SetUITutorialMissionListZoom();
				}
			};
			_bbAction.RunAction();
		}
		else
		{
			panelOfIslandOBJ.transform.localPosition = new Vector3 (0,0f, panelOfIslandOBJ.transform.localPosition.z);
			isDraggableNow = true;
		}
	}
	//------------------------------------
	public void Hide (bool _isAnimationUse)
	{
		if (_isAnimationUse == true)
		{
			// Slides toward (800, 480) and then destroys the whole object, which also runs
			// OnDisable and drops the drag handler. The non-animated branch destroys it at once.
			Vector3 posTarget = new Vector3 (800f,480f, panelOfIslandOBJ.transform.localPosition.z);
			BBActionForTime _bbAction = cp_actionManager.BBAction_MoveTo (panelOfIslandOBJ, 0.5f, 0f, posTarget);
			_bbAction.completeCallback += delegate{
				isDraggableNow = false;
				Destroy (this.gameObject);
			};
			_bbAction.RunAction();
		}
		else
		{
			isDraggableNow = false;
			Destroy (this.gameObject);
		}
	}
	//------------------------------------
	public void MoveForLastClearedMissionListPosCenter (bool _isAnimation)
	{
		// Dragging is turned off first so a touch cannot fight the centring move; every path below
		// turns it back on.
		isDraggableNow = false;

		MissionList targetMissionList = null;
		
		// Progressing 상태인 MissionList 를 찾는다
		for (int i=0; i<arrayOfMissionList.Count; i++)
		{
			// Only the first Progressing entry in list order is used.
			MissionList curMissionList = arrayOfMissionList[i];
			if (curMissionList.stateOf == MissionList.StateOfMissionList.Progressing)
			{
				// Progressing 상태를 찾았으면 타겟미션이 된다
				targetMissionList = curMissionList;
				break;
			}
		}

		// Progressing 상태가 없으면 기본 위치로 잡아준다
		if (targetMissionList == null)
		{
			// 두번째 맵의 첫번째 미션 쯤의 위치를 잡아준다
			panelOfIslandOBJ.transform.localPosition = new Vector3 (320f,480f, panelOfIslandOBJ.transform.localPosition.z);
			// This fallback position is not clamped to the scroll range; On_TouchDrag applies the
			// clamp on the next drag.
			isDraggableNow = true;
			return;
		}

		if (_isAnimation == true)
		{
			float posCenterX = 320f;

			// 버튼 이동 좌표 설정
			float posMoveX = posCenterX - targetMissionList.transform.localPosition.x;

			// Clamping stops the panel from scrolling past either end. For example, a mission at x
			// 100 asks for 220, but with a maximum of 120 the panel stops at 120. The panel keeps
			// its current y.
			if (posMoveX < limitPosScrollIslandMin)
				posMoveX = limitPosScrollIslandMin;
			if (posMoveX > limitPosScrollIslandMax)
				posMoveX = limitPosScrollIslandMax;

			Vector3 posTarget = new Vector3 (posMoveX, panelOfIslandOBJ.transform.localPosition.y, panelOfIslandOBJ.transform.localPosition.z);
			// Uses a 0.4 s ease-out, and dragging returns only in the completion callback.
			BBActionForTime _bbAction = cp_actionManager.BBAction_MoveTo (panelOfIslandOBJ, 0.4f, 0f, posTarget, EaseType.EaseOutCubic);
			_bbAction.completeCallback += delegate{
				isDraggableNow = true;
			};
			_bbAction.RunAction();
		}
		else
		{
			float posCenterX = 320f;
			// Same target and clamping as the animated branch, applied immediately.
			float posMoveX = posCenterX - targetMissionList.transform.localPosition.x;
			
			if (posMoveX < limitPosScrollIslandMin)
				posMoveX = limitPosScrollIslandMin;
			if (posMoveX > limitPosScrollIslandMax)
				posMoveX = limitPosScrollIslandMax;
			
			BBDebug.Log ("POSPOSPOSPOSPOSPOSPOSPO : " +  new Vector3 (posMoveX,panelOfIslandOBJ.transform.localPosition.y,panelOfIslandOBJ.transform.localPosition.z));
			panelOfIslandOBJ.transform.localPosition = new Vector3 (posMoveX,panelOfIslandOBJ.transform.localPosition.y,panelOfIslandOBJ.transform.localPosition.z);
			isDraggableNow = true;
		}
	}
	//------------------------------------
	public void ToLeftSideForInvisible ()
	{
		// Moves this object itself, not the island panel, to x -1300 and deactivates it when done,
		// which also unsubscribes dragging through OnDisable.
		Vector3 targetPos = new Vector3 (-1300f,this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
		BBActionForTime _bbAction = cp_actionManager.BBAction_MoveTo (this.gameObject, 0.4f, 0f, targetPos, EaseType.EaseInCubic);
		_bbAction.completeCallback += delegate{

			isDraggableNow = false;
			this.gameObject.SetActive(false);

		};
		_bbAction.RunAction();
	}
	//------------------------------------
	public void ToOriginalPosotionForVisible ()
	{
		// Activating first runs OnEnable, so the drag handler is subscribed again before the slide
		// back to the origin; dragging resumes once the slide finishes.
		this.gameObject.SetActive(true);

		Vector3 targetPos = new Vector3 (0f,0f, this.gameObject.transform.localPosition.z);
		BBActionForTime _bbAction = cp_actionManager.BBAction_MoveTo (this.gameObject, 0.4f, 0f, targetPos, EaseType.EaseOutCubic);
		_bbAction.completeCallback += delegate{
			isDraggableNow = true;
		};
		_bbAction.RunAction();
	}
	//------------------------------------
	public void Event_WhenPushedMissionList(MissionList _missionList)
	{
		// Any press hides the hint finger, even on a locked mission.
		if (touchFingerOBJ != null)
			touchFingerOBJ.SetActive (false);
		
		BBDebug.Log ("미션리스트버튼이눌림");

		// 잠금 상태이면 버튼 이벤트를 받지 않는다
		if (_missionList.stateOf == MissionList.StateOfMissionList.Lock)
		{
			BBDebug.Log ("잠긴상태의 미션목록버튼이다");
			
			// 사운드 처리
			cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectErrorButtonClick();
			
			return;
		}
		// 미션 레벨 버튼을 선택했을 경우
		else
		{
			// 사운드 처리
			cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
			
			// 출력
			BBDebug.Log ("missionNumber: " + _missionList.missionNumber + "  groupNum:" + _missionList.kindOfMissionZone + " State:" + _missionList.stateOf);
		}
		
		// 가지고 있는 드론이 있는데 편성된 공격팀이 없을경우 팀편성으로 이동하게 하는 부분
		{
			PlayerInfoData playerInfo = FileDataManager.GetPlayerUserInfoData ();
			// The team counts as unassigned only when all five attack slots equal the empty string
			// and at least one drone is owned. In that case the player is sent to team editing and
			// the info window is not opened.
			if (FileDataManager.GetHaveDroneCount() != 0 && 
			    playerInfo.uuidOfAtckTeamDrone1 == string.Empty && 
			    playerInfo.uuidOfAtckTeamDrone2 == string.Empty && 
			    playerInfo.uuidOfAtckTeamDrone3 == string.Empty && 
			    playerInfo.uuidOfAtckTeamDrone4 == string.Empty && 
			    playerInfo.uuidOfAtckTeamDrone5 == string.Empty)
			{
				BBDebug.Log ("가지고있는 드론은있는데 공격팀편성이 모두 빈자리일경우 팀편성으로 이동된다");	
				cp_missionLayer.cp_lobbySceneManager.ChangeLayer (LobbySceneManager.StateOfLayer.TeamEditLayer);
				return;
			}
		}		
		
		
		// 스테이지 스타팅 윈도우 활성화 및 내용갱신
		cp_missionLayer.cp_windowMissionInfo.Show ();
		// Boss and normal missions fill the same window through different initializers, both keyed
		// by state, zone and mission number.
		if (_missionList.isBoss == true)
		{
			cp_missionLayer.cp_windowMissionInfo.InitWindowMissionInfoForBoss (_missionList.stateOf, _missionList.kindOfMissionZone, _missionList.missionNumber);
			cp_missionLayer.cp_windowMissionInfo.WhenCloseWindow +=  delegate{
			};
		}
		else
		{
			cp_missionLayer.cp_windowMissionInfo.InitWindowMissionInfo (_missionList.stateOf, _missionList.kindOfMissionZone, _missionList.missionNumber);
			cp_missionLayer.cp_windowMissionInfo.WhenCloseWindow +=  delegate{
			};
		}
	}
	//------------------------------------
	public void On_TouchDrag(Gesture gesture)
	{
		if (isDraggableNow == true)
		{
			// The horizontal drag delta is scaled by 0.9, added to the current x, then clamped;
			// from x -100, a delta of 50 gives -55. Only x follows the finger, and z is written as
			// 0.
			float posX = (panelOfIslandOBJ.transform.localPosition.x + ( gesture.deltaPosition.x *0.9f ));
			if (posX < limitPosScrollIslandMin)
				posX = limitPosScrollIslandMin;
			if (posX > limitPosScrollIslandMax)
				posX = limitPosScrollIslandMax;

			panelOfIslandOBJ.transform.localPosition = new Vector3 (posX, panelOfIslandOBJ.transform.localPosition.y, 0);
		}
	}
}
