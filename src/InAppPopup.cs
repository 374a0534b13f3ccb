/*
 * Lobby popup that sells six battery products. Each button handler passes its own product id and
 * battery count to Purchase, which locks the screen and calls BillingService. On success the
 * batteries are added through the lobby's top interface layer. The sound manager and the lobby are
 * reached through cp_popupLayer, so that field has to be set before any of these methods run.
 */
using UnityEngine;

// 배터리 인앱결제 창. 상품 6종을 결제서비스로 구매한다
public class InAppPopup : MonoBehaviour
{
	public GameObject popupWindowOBJ;
	public PopupLayer cp_popupLayer;

	BBActionManager cp_ActionManager;

	void Awake()
	{
		cp_ActionManager = BBActionManager.shared();
	}

	public void Show()
	{
		gameObject.SetActive(true);
		cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen();
		// Only the window object is scaled in, from half size to full over 0.4 seconds, while the
		// popup's own object is just switched on.
		popupWindowOBJ.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		BBActionForTime action = cp_ActionManager.BBAction_ScaleTo(popupWindowOBJ, 0.4f, 0.0f, new Vector3(1.0f, 1.0f, 1.0f), Holoville.HOTween.EaseType.EaseOutBack);
		action.RunAction();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void PushedProduct1() { Purchase(DF.IAP_PRODUCT1_SKU_ID, DF.IAP_PRODUCT1_GET_BAT_CNT); }
	public void PushedProduct2() { Purchase(DF.IAP_PRODUCT2_SKU_ID, DF.IAP_PRODUCT2_GET_BAT_CNT); }
	public void PushedProduct3() { Purchase(DF.IAP_PRODUCT3_SKU_ID, DF.IAP_PRODUCT3_GET_BAT_CNT); }
	public void PushedProduct4() { Purchase(DF.IAP_PRODUCT4_SKU_ID, DF.IAP_PRODUCT4_GET_BAT_CNT); }
	public void PushedProduct5() { Purchase(DF.IAP_PRODUCT5_SKU_ID, DF.IAP_PRODUCT5_GET_BAT_CNT); }
	public void PushedProduct6() { Purchase(DF.IAP_PRODUCT6_SKU_ID, DF.IAP_PRODUCT6_GET_BAT_CNT); }

	void Purchase(string _skuID, int _batteryCount)
	{
		cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		BBUtilManager.StartLoadingBlocking(TextLocalManager.GetText("InAppPurchasing"));
		// The lambda captures _batteryCount, so a success adds the amount for the button that was
		// pressed. A failure only unlocks the screen and shows a toast, and the battery count
		// stays the same.
		BillingService.Purchase(_skuID, (string _receipt) => {
			BBDebug.Log("인앱결제 성공 : " + _skuID);
			BBUtilManager.EndLoadingBlocking();
			// Here the batteries are added through the top interface layer, whereas the game-scene
			// popup adds them to FileDataManager directly.
			cp_popupLayer.cp_lobbySceneManager.cp_topInterfaceLayer.AddBattery(_batteryCount);
			BBUtilManager.ShowToastMessage(TextLocalManager.GetText("IAPSuccess"));
		}, (string _error) => {
			BBDebug.Log("인앱결제 실패 : " + _error);
			BBUtilManager.EndLoadingBlocking();
			BBUtilManager.ShowToastMessage(TextLocalManager.GetText("IAPFail"));
		});
	}

	public void PushedCloseButton()
	{
		cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		Hide();
	}
}
