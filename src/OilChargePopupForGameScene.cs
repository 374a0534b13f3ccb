/*
 * Trades one saved battery for five fuel. A player with no batteries is sent on to the battery
 * charge popup instead. The popup manager found in Awake does the showing and hiding and reaches
 * the game manager.
 */
using UnityEngine;

public class OilChargePopupForGameScene : MonoBehaviour 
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
	
	void Start () 
	{
	
	}
	
	void Update ()
	{
	
	}

	public void Show()
	{
		gameObject.SetActive(true);
		cp_soundManager.effectPopupOpen();
		// The whole popup object is reset to half scale, so each opening replays the grow
		// animation.
		gameObject.transform.localScale = new Vector3(0.5f,0.5f, 1f);
		BBActionForTime action = cp_ActionManager.BBAction_ScaleTo(gameObject, 0.4f, 0f, new Vector3(1f,1f, 1f), Holoville.HOTween.EaseType.EaseOutBack);
		action.RunAction();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void PushedCharge()
	{
		cp_soundManager.effectButtonClick();

		int batteryCount = FileDataManager.GetBatteryCount();

		// Zero or fewer batteries take the else branch. With 3 batteries, the count becomes 2 and
		// five fuel is added.
		if( batteryCount > 0 )
		{		
			FileDataManager.SetBatteryCount( batteryCount - 1);
			
			cp_popupManager.cp_gameManager.AddOilReturnFullCheck(5, false);

			BBUtilManager.ShowToastMessage( TextLocalManager.GetText("ExchangeBatteryToOil5") );

			cp_popupManager.HideOilChargePopup();
		}
		else
		{
			cp_popupManager.ShowBatteryChargePopup();
			// Hidden through the manager rather than Hide, after the battery popup is opened.
			cp_popupManager.HideOilChargePopup();
		}
	}

	public void PushedClose()
	{
		cp_soundManager.effectButtonClick();
		Hide();
	}
}
