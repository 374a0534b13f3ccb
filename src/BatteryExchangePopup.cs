/*
 * Lets the player tally batteries to trade for gold, then commit the trade. Each opening clears
 * the tally and picks the gold per battery from the player's mission group. Each exchange press
 * either adds one battery and that rate to the tally, or shakes the window if the tally would pass
 * the batteries shown in the top interface. OK spends the batteries, credits gold, shows a toast
 * and closes.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class BatteryExchangePopup : MonoBehaviour {

	/// <summary>
	/// Raised by Hide with this popup's kind, while the object is still active.
	/// </summary>
	public event System.Action<PopupLayer.KindOfPopupWindow> WhenPopupWindowClose;
	
	public int amountOfExchangeGold;
	public int amountOfExchangeBattery;
	public int exchangeRatePerOneBattery;
	
	public PopupLayer		cp_popupLayer;
	
	public GameObject		popupWindowOBJ;
	public UILabel			cp_labelOfGold;
	public GameObject prefab_toastMessage;

	public UILabel			cp_labelOfBatteryCount;

	public GameObject arrowCountOBJ;

	BBActionManager cp_ActionManager;
	/// <summary>
	/// Rest position taken in Awake, before any shake can move the window.
	/// </summary>
	Vector3			originalPos;
	
	void Awake(){
		cp_ActionManager = BBActionManager.shared();
		originalPos = popupWindowOBJ.transform.localPosition;
	}
	
	void Update () {
	}
	
	void OnEnable() {
		// Runs each time Show reactivates the object, so a reopened popup starts from an empty
		// tally.
		ResetExchangePopupWindow();
	}
	void Start() {
		ResetExchangePopupWindow();
	}
	
	public void Show() {
		gameObject.SetActive(true);
		cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen();
		popupWindowOBJ.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		BBActionForTime cp_action = cp_ActionManager.BBAction_ScaleTo(popupWindowOBJ, 0.4f, 0.0f, new Vector3(1.0f, 1.0f, 1.0f),  EaseType.EaseOutBack);
		cp_action.RunAction();
 	}
	public void Hide() {
		if(WhenPopupWindowClose!=null) {
			WhenPopupWindowClose(PopupLayer.KindOfPopupWindow.BatteryExchangePopup);
		}
		gameObject.SetActive(false);
	}
	
	
	public void ResetExchangePopupWindow() {
		BBDebug.Log("베터리 골드교환 팝업창을 리셋시켜준다");
		amountOfExchangeGold	 	= 0;
		amountOfExchangeBattery 	= 0;
		cp_labelOfGold.text 		= "0";
		cp_labelOfBatteryCount.text	= "0";
		//배터리 1개당의 골드 교환율은 유저의 클리어된 미션의 최대에 따라 교환율이 다르다
		PlayerInfoData	playerInfoData		= FileDataManager.GetPlayerUserInfoData();
		// A group outside 1 to 5 keeps the prior rate, which is 0 on a fresh component, so presses
		// would then add no gold.
		if(playerInfoData.progressMissionGroupNumber == 1) {
			exchangeRatePerOneBattery = DF.EXCHANGE_RATE_TO_GOLD_GROUP1;
		} else if(playerInfoData.progressMissionGroupNumber == 2) {
			exchangeRatePerOneBattery = DF.EXCHANGE_RATE_TO_GOLD_GROUP2;
		} else if(playerInfoData.progressMissionGroupNumber == 3) {
			exchangeRatePerOneBattery = DF.EXCHANGE_RATE_TO_GOLD_GROUP3;
		} else if(playerInfoData.progressMissionGroupNumber == 4) {
			exchangeRatePerOneBattery = DF.EXCHANGE_RATE_TO_GOLD_GROUP4;
		} else if(playerInfoData.progressMissionGroupNumber == 5) {
			exchangeRatePerOneBattery = DF.EXCHANGE_RATE_TO_GOLD_GROUP5;
		}
	}

	//각각의 버튼들에 대한 부분들----------------------------------------------------------------
	public void PushedExchange() {
		cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();

		int batteryCnt = cp_popupLayer.cp_lobbySceneManager.cp_topInterfaceLayer.GetBatteryCount();
		// The tally can never pass the owned count: with 3 batteries and a tally of 3, 3+1 > 3, so
		// the window shakes instead.
		if(amountOfExchangeBattery+1 > batteryCnt) {
			BBDebug.Log("환전할 배터리갯수가 부족하여 팝업창을 흔들어준다");
			//이미 팝업창이 흔들거리고 있으면 흔들림을 취소시켜준다
			cp_ActionManager.CompleteAction(popupWindowOBJ);
			// Snapping back first makes each shake start from rest.
			popupWindowOBJ.transform.localPosition = originalPos;
			// A pass moves right 15 then left 15, so a finished shake ends back at originalPos.
			BBActionForTime action1 = cp_ActionManager.BBAction_MoveBy(popupWindowOBJ, 0.01f, 0.0f, new Vector3(+15, 0, 0));
			BBActionForTime action2 = cp_ActionManager.BBAction_MoveBy(popupWindowOBJ, 0.01f, 0.0f, new Vector3(-15, 0, 0));
			BBActionSequence action3 = cp_ActionManager.BBAction_Sequence(new BBActionForTime[ ] { action1, action2 });
			action3.SetLoopCount(5);
			action3.RunAction();
		} else {
			//팝업창에서 +라벨의 값,배터리의 값에 1을 추가시켜주고 라벨에 셋팅해준다
			amountOfExchangeBattery++;
			// At 1400 per battery, three presses show 4200.
			amountOfExchangeGold	+= exchangeRatePerOneBattery;
			cp_labelOfGold.text 		= amountOfExchangeGold.ToString();
			cp_labelOfBatteryCount.text	= amountOfExchangeBattery.ToString();

			//화살표가 빨리깜박거려준다
			cp_ActionManager.CompleteAction(arrowCountOBJ);
			BBActionForTime arrowMoveAction = cp_ActionManager.BBAction_MoveBy(arrowCountOBJ, 0.05f, 0.0f, new Vector3(-20, 0, 0));
			// Yoyo over two loops sends the arrow 20 units left and back to where it began.
			arrowMoveAction.loopCount = 2;
			arrowMoveAction.SetLoopType(LoopType.Yoyo);
			arrowMoveAction.RunAction();
		}
	}
	//확인 버튼
	public void PushedOK() {
		cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		
		// Nothing tallied means nothing is spent.
		if(amountOfExchangeBattery==0) {
			//라벨의 배터리가 0이면 그냥 닫기만 한다
			Hide();
			return;
		}
		
		//배터리 소모
		//골드를 올려준다
		//팝업창을 닫는다
		cp_popupLayer.cp_lobbySceneManager.cp_topInterfaceLayer.SpendBattery(amountOfExchangeBattery, false);
		cp_popupLayer.cp_lobbySceneManager.cp_topInterfaceLayer.AddGolds(amountOfExchangeGold);
		
		BBUtilManager.ShowToastMessage(TextLocalManager.GetText("ExchangeSuccess"));
		
		Hide();
	}
	//데이터 리셋 버튼
	public void PushedReset() {
		cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		ResetExchangePopupWindow();
	}
	//팝업창 닫기 버튼
	public void PushedCloseButton() {
		cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		Hide();
	}
}
