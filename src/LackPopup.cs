/*
 * Shortage popup. Show stores an action from the caller; OK hides the popup and then runs that
 * action, while the close button only hides it.
 */
using System;
using UnityEngine;

// 골드,배터리,오일이 부족할때 띄우는 팝업. 확인을 누르면 채우는 창을 열어준다
public class LackPopup : MonoBehaviour
{
	public GameObject popupWindowOBJ;
	public PopupLayer cp_popupLayer;

	BBActionManager cp_ActionManager;
	Action whenPushedOK;

	void Awake()
	{
		cp_ActionManager = BBActionManager.shared();
	}

	public void Show(Action _whenPushedOK)
	{
		// Each Show replaces the stored action; before the first Show it is null.
		whenPushedOK = _whenPushedOK;
		gameObject.SetActive(true);
		cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen();
		popupWindowOBJ.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		BBActionForTime action = cp_ActionManager.BBAction_ScaleTo(popupWindowOBJ, 0.4f, 0.0f, new Vector3(1.0f, 1.0f, 1.0f), Holoville.HOTween.EaseType.EaseOutBack);
		action.RunAction();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void PushedOK()
	{
		cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		Hide();
		// The popup is hidden before the action runs, so any window the action opens is not left
		// underneath it.
		whenPushedOK();
	}

	public void PushedCloseButton()
	{
		cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		Hide();
	}
}
