/*
 * Game-scene popup that sells one battery product through in-app purchase. Show makes the popup
 * pop in with a scale animation. PushedBuy locks the screen with a loading indicator while
 * BillingService runs; on success it adds the batteries to the saved data and closes the popup
 * through the popup manager. Awake has to run before either method, because it looks up the shared
 * action manager and the tagged popup and sound managers.
 */
using UnityEngine;

// 배터리 충전 팝업 : 인앱결제로 배터리를 산다
public class BatteryChargePopupForGameScene : MonoBehaviour 
{	
	BBActionManager cp_ActionManager;
	PopupManageForGameScene cp_popupManager;
	SoundManager cp_soundManager;

	void Awake()
	{
		cp_ActionManager = BBActionManager.shared();
		cp_popupManager = GameObject.FindWithTag("PopupManageForGameScene").GetComponent<PopupManageForGameScene>();
		cp_soundManager = (SoundManager)GameObject.FindWithTag("SoundManager").GetComponent("SoundManager");
	}

	public void Show()
	{
		gameObject.SetActive(true);
		cp_soundManager.effectPopupOpen();
		// The popup starts at half size and scales to full over 0.4 seconds with EaseOutBack,
		// which gives it an overshooting pop.
		gameObject.transform.localScale = new Vector3(0.5f,0.5f, 1f);
		BBActionForTime action = cp_ActionManager.BBAction_ScaleTo(gameObject, 0.4f, 0f, new Vector3(1f,1f, 1f), Holoville.HOTween.EaseType.EaseOutBack);
		action.RunAction();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	// 배터리 상품1 구매
	public void PushedBuy()
	{
		cp_soundManager.effectButtonClick();
		BBUtilManager.StartLoadingBlocking( TextLocalManager.GetText("InAppPurchasing") );

		BillingService.Purchase( DF.IAP_PRODUCT1_SKU_ID, (string _receipt) => {
			// Both result callbacks end the loading block first, so the screen is unlocked whether
			// the purchase succeeds or fails.
			BBUtilManager.EndLoadingBlocking();
			FileDataManager.AddBatteryCount( DF.IAP_PRODUCT1_GET_BAT_CNT );
			BBUtilManager.ShowToastMessage( TextLocalManager.GetText("IAPSuccess") );
			cp_popupManager.HideBatteryChargePopup();
		}, (string _error) => {
			BBUtilManager.EndLoadingBlocking();
			BBDebug.Log("IAP Fail : " + _error);
			BBUtilManager.ShowToastMessage( TextLocalManager.GetText("IAPFail") );
		});
	}

	public void PushedClose()
	{
		cp_soundManager.effectButtonClick();
		Hide();
	}
}
