/*
 * Runs the boost purchase popup. The AP, ATK and DEF buttons each raise a pending count, and the
 * popup refuses any press that would push the total past the battery count from the top interface.
 * PushedOK turns the pending counts into saved boosts and spends that many batteries. The pending
 * counts live in the three public fields, and the labels are refreshed from them after each
 * accepted change. Show pops the panel in with a scale bounce, and Hide fires WhenCloseWindow and
 * deactivates the object.
 */
using UnityEngine;

public class WindowBuyBoost : MonoBehaviour {

	//=========================================================
	// Definition
	//=========================================================
	
	//=========================================================
	// Member Variable
	//=========================================================
	//------------------
	public GameObject panelBuyBoostOBJ;
	//------------------
	public UILabel cp_labelOfAP;
	public UILabel cp_labelOfATK;
	public UILabel cp_labelOfDEF;
	//------------------
	public MissionLayer cp_missionLayer;
	//------------------
	public int countOfWillBuyAP;
	public int countOfWillBuyATK;
	public int countOfWillBuyDEF;
	//------------------------------------
	public event System.Action WhenCloseWindow;
	//------------------
	private BBActionManager cp_ActionManager;
	//------------------
	private Vector3 originalPos;
	//=========================================================
	// Member Function
	//=========================================================
	//------------------------------------
	private void Awake () 
	{
		cp_ActionManager = BBActionManager.shared ();
		// The panel's starting position is kept so a shake can always restart from it.
		originalPos = panelBuyBoostOBJ.transform.localPosition;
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
	public void Show ()
	{
		// 활성화
		this.gameObject.SetActive (true);
		
		cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen ();
		
		// 등장 연출
		panelBuyBoostOBJ.transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
		// Bounces from the half size set above to full size over 0.4 s.
		BBActionForTime _BBAction_Scale = cp_ActionManager.BBAction_ScaleTo (panelBuyBoostOBJ, 0.4f, 0f, new Vector3(1f, 1f, 1f), Holoville.HOTween.EaseType.EaseOutBounce);
		_BBAction_Scale.RunAction ();
	}
	//------------------------------------
	public void Hide ()
	{
		//============================
		if (WhenCloseWindow != null)
		{
			// Listeners run once and are then cleared, so handlers added for one opening do not
			// fire again on a later close.
			WhenCloseWindow ();
			WhenCloseWindow = null;
		}
		//============================
		
		// 비활성화
		this.gameObject.SetActive (false);
	}
	//------------------------------------
	public void ResetBoostWillBuyCountLabel() { cp_labelOfAP.text = countOfWillBuyAP.ToString(); cp_labelOfATK.text = countOfWillBuyATK.ToString(); cp_labelOfDEF.text = countOfWillBuyDEF.ToString(); }
	//------------------------------------
	public void PushedBuyBoostAP ()
	{
		// The count is raised first and then checked, so the test covers the new total. With 5
		// batteries and pending counts of 2 AP, 2 ATK and 1 DEF, another AP makes 6 and is undone.
		countOfWillBuyAP++;
		
		cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick ();

		// 배터리부족시 팝업을 흔들어 준다
		if (cp_missionLayer.cp_lobbySceneManager.cp_topInterfaceLayer.GetBatteryCount () < countOfWillBuyAP + countOfWillBuyATK + countOfWillBuyDEF)
		{
			// 카운팅 무효
			countOfWillBuyAP --;
			
			BBDebug.Log ("배터리갯수가 부족하여 팝업창을 흔들어준다");
			
			// Finishing any running action on the panel and putting it back at originalPos matters
			// because MoveBy moves relative to the panel's current position. Without it, a press
			// during a shake would push the panel further off each time.
			cp_ActionManager.CompleteAction (panelBuyBoostOBJ);
			
			// 원래 자리로
			panelBuyBoostOBJ.transform.localPosition = originalPos;
			
			// 흔들림 연출
			BBActionForTime _BBAction_MoveRight = cp_ActionManager.BBAction_MoveBy (panelBuyBoostOBJ, 0.01f, 0f, new Vector3(15f, 0f, 0f));
			BBActionForTime _BBAction_MoveLeft = cp_ActionManager.BBAction_MoveBy (panelBuyBoostOBJ, 0.01f, 0f, new Vector3(-15f, 0f, 0f));
			
			BBActionSequence _BBAction_Shaking = cp_ActionManager.BBAction_Sequence (new BBActionForTime[]{_BBAction_MoveRight, _BBAction_MoveLeft});
			
			// Four right-left pairs of 15 units, at 0.01 s per step, end where they started.
			_BBAction_Shaking.SetLoopCount (4);
			
			_BBAction_Shaking.RunAction ();
			
			return;
		}
		
		ResetBoostWillBuyCountLabel();
	}
	//------------------------------------
	public void PushedBuyBoostATK ()
	{
		cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick ();
		
		// Same check, revert and shake as PushedBuyBoostAP, applied to the ATK count.
		countOfWillBuyATK++;
		
		// 배터리부족시 팝업을 흔들어 준다
		if (cp_missionLayer.cp_lobbySceneManager.cp_topInterfaceLayer.GetBatteryCount () < countOfWillBuyAP + countOfWillBuyATK + countOfWillBuyDEF)
		{
			// 카운팅 무효
			countOfWillBuyATK --;
			
			BBDebug.Log ("배터리갯수가 부족하여 팝업창을 흔들어준다");
			
			cp_ActionManager.CompleteAction (panelBuyBoostOBJ);
			
			// 원래 자리로
			panelBuyBoostOBJ.transform.localPosition = originalPos;
			
			// 흔들림 연출
			BBActionForTime _BBAction_MoveRight = cp_ActionManager.BBAction_MoveBy (panelBuyBoostOBJ, 0.01f, 0f, new Vector3(15f, 0f, 0f));
			BBActionForTime _BBAction_MoveLeft = cp_ActionManager.BBAction_MoveBy (panelBuyBoostOBJ, 0.01f, 0f, new Vector3(-15f, 0f, 0f));
			
			BBActionSequence _BBAction_Shaking = cp_ActionManager.BBAction_Sequence (new BBActionForTime[]{_BBAction_MoveRight, _BBAction_MoveLeft});
			
			_BBAction_Shaking.SetLoopCount (4);
			
			_BBAction_Shaking.RunAction ();
			
			return;
		}
		
		ResetBoostWillBuyCountLabel();
	}
	//------------------------------------
	public void PushedBuyBoostDEF ()
	{
		cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick ();
		
		// Same check, revert and shake as PushedBuyBoostAP, applied to the DEF count.
		countOfWillBuyDEF++;
		
		// 배터리부족시 팝업을 흔들어 준다
		if (cp_missionLayer.cp_lobbySceneManager.cp_topInterfaceLayer.GetBatteryCount () < countOfWillBuyAP + countOfWillBuyATK + countOfWillBuyDEF)
		{
			// 카운팅 무효
			countOfWillBuyDEF --;
			
			BBDebug.Log ("배터리갯수가 부족하여 팝업창을 흔들어준다");
			
			cp_ActionManager.CompleteAction (panelBuyBoostOBJ);
			
			// 원래 자리로
			panelBuyBoostOBJ.transform.localPosition = originalPos;
			
			// 흔들림 연출
			BBActionForTime _BBAction_MoveRight = cp_ActionManager.BBAction_MoveBy (panelBuyBoostOBJ, 0.01f, 0f, new Vector3(15f, 0f, 0f));
			BBActionForTime _BBAction_MoveLeft = cp_ActionManager.BBAction_MoveBy (panelBuyBoostOBJ, 0.01f, 0f, new Vector3(-15f, 0f, 0f));
			
			BBActionSequence _BBAction_Shaking = cp_ActionManager.BBAction_Sequence (new BBActionForTime[]{_BBAction_MoveRight, _BBAction_MoveLeft});
			
			_BBAction_Shaking.SetLoopCount (4);
			
			_BBAction_Shaking.RunAction ();
			
			return;
		}
		
		ResetBoostWillBuyCountLabel();
	}
	//------------------------------------
	public void PushedReset ()
	{
		cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick ();
		
		// Clears only the pending counts; nothing is saved or spent until PushedOK.
		countOfWillBuyAP = 0;
		countOfWillBuyATK = 0;
		countOfWillBuyDEF = 0;
		
		ResetBoostWillBuyCountLabel();
	}
	//------------------------------------
	public void PushedOK ()
	{
		cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick ();
		
		// With nothing pending, OK just closes the popup.
		if (countOfWillBuyAP + countOfWillBuyATK + countOfWillBuyDEF != 0)
		{
			
			//******************************
			// 구매한 Boost 갯수를 유저 정보에 갱신해준다
			PlayerInfoData playerInfo = FileDataManager.GetPlayerUserInfoData ();
			// Boosts are added to the saved player data before the batteries are spent, one
			// battery per boost of any kind.
			playerInfo.boostCountAp += countOfWillBuyAP;
			playerInfo.boostCountAtk += countOfWillBuyATK;
			playerInfo.boostCountDef += countOfWillBuyDEF;
			FileDataManager.SetPlayerUserInfoData (playerInfo);
			
			//******************************
			// 배터리를 구매한 부스터 갯수만큼 소비한다
			int boostCountOfAllKind = countOfWillBuyAP + countOfWillBuyATK + countOfWillBuyDEF;
			BBDebug.Log ("부스터를 구매한다 AP:" + countOfWillBuyAP + "  ATK:" + countOfWillBuyATK + "  DEF:" + countOfWillBuyDEF) ;
			cp_missionLayer.cp_lobbySceneManager.cp_topInterfaceLayer.SpendBattery (boostCountOfAllKind, true);
			
			//MissionLayer 에 있는 WindowMessionInfo 에 표시되는 Boost 갯수를 갱신해준다
			cp_missionLayer.cp_windowMissionInfo.ResetHaveBoostCountInfo ();
			
			
			// 카운트한 것들 초기화
			countOfWillBuyAP = 0;
			countOfWillBuyATK = 0;
			countOfWillBuyDEF = 0;
			ResetBoostWillBuyCountLabel();
			
		}
		
		Hide ();
	}
	//------------------------------------
	public void PushedCloseButton ()
	{
		// Closing this way keeps the pending counts and their labels, and Show does not reset
		// them.
		cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick ();
		
		Hide ();
	}
}
