/*
 * Shown when fuel runs out. Its plus button hands over to the fuel charge popup through the popup
 * manager, and close only hides it.
 */
using UnityEngine;

public class OilEmptyPopupForGameScene : MonoBehaviour 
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
		gameObject.transform.localScale = new Vector3(0.5f,0.5f, 1f);
		BBActionForTime action = cp_ActionManager.BBAction_ScaleTo(gameObject, 0.4f, 0f, new Vector3(1f,1f, 1f), Holoville.HOTween.EaseType.EaseOutBack);
		action.RunAction();
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void PushedPlusButton()
	{
		cp_soundManager.effectButtonClick();

		// The charge popup is opened first and this one is hidden after, both through the manager
		// rather than Hide.
		cp_popupManager.ShowOilChargePopup();
		cp_popupManager.HideOilEmptyPopup();
	}

	public void PushedClose()
	{
		cp_soundManager.effectButtonClick();
		Hide();
	}

}
