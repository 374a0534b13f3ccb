/*
 * Converts one battery into oil per press. With any batteries, it spends one, adds 5 oil through
 * the top interface's full-gauge check, shows a toast and closes. With none, it shakes the window
 * three times and changes nothing else. Show and Hide follow the same pop-in and close-event
 * pattern as the gold exchange popup.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;


	public class BatteryExchangeToOilPop : MonoBehaviour {
		
		public event System.Action<PopupLayer.KindOfPopupWindow> WhenPopupWindowClose;
		
		
		public GameObject 		prefab_toastMessage;
		
		public PopupLayer		cp_popupLayer;
		
		public GameObject		popupWindowOBJ;
		
		BBActionManager cp_ActionManager;
		/// <summary>
		/// Captured in Awake before any shake, as the rest position that both shake resets return
		/// to.
		/// </summary>
		Vector3			originalPos;
		
		void Awake() {
			cp_ActionManager = BBActionManager.shared();
			originalPos = popupWindowOBJ.transform.localPosition;
		}
		
		void Start () {
	
		}
	
		void Update () {
	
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
		
		
		
		public void PushedBattery() {
			cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
			
			int batteryCnt = cp_popupLayer.cp_lobbySceneManager.cp_topInterfaceLayer.GetBatteryCount();
			if(batteryCnt<=0) {
				BBDebug.Log("배터리갯수가 부족하여 팝업창을 흔들어준다");
				//이미 팝업창이 흔들거리고 있으면 흔들림을 취소시켜준다
				cp_ActionManager.StopAction(popupWindowOBJ);
				// An earlier shake stopped partway can leave the window offset, so it is put back
				// at rest before the new shake starts.
				popupWindowOBJ.transform.localPosition = originalPos;
				BBActionForTime action1 = cp_ActionManager.BBAction_MoveBy(popupWindowOBJ, 0.01f, 0.0f, new Vector3(+15, 0, 0));
				BBActionForTime action2 = cp_ActionManager.BBAction_MoveBy(popupWindowOBJ, 0.01f, 0.0f, new Vector3(-15, 0, 0));
				BBActionSequence action3 = cp_ActionManager.BBAction_Sequence(new BBActionForTime[ ] { action1, action2 });
				action3.SetLoopCount(3);
				// Restores the rest position once the three passes end, whatever offset the last
				// step left.
				action3.completeCallback += () => {
					popupWindowOBJ.transform.localPosition = originalPos;
				};
				action3.RunAction();
			} else {
				//배터리 소모
				cp_popupLayer.cp_lobbySceneManager.cp_topInterfaceLayer.SpendBattery(1, false);
				//지금 기름게이지가 최대치를 넘으면 알림메세지를 보낸다~
				cp_popupLayer.cp_lobbySceneManager.cp_topInterfaceLayer.AddOilReturnFullCheck(5, false);
				BBUtilManager.ShowToastMessage(TextLocalManager.GetText("ExchangeBatteryToOil5"));
				
				//팝업창을 닫아준다
				Hide();
			}
		}
	
		//팝업창 닫기 버튼
		public void PushedCloseButton() {
			cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
			Hide();
		}
	
	
	
	}
