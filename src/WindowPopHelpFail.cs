/*
 * A notice that a help request failed. Show activates it, plays the open sound and grows the panel
 * from half to full scale over 0.4 seconds. The close button plays a click and deactivates it.
 */
using UnityEngine;

using Holoville.HOTween;

public class WindowPopHelpFail : MonoBehaviour
{
		public GameObject panelPopHelpFailOBJ;
		public PopupLayer cp_popupLayer;
		
		private BBActionManager cp_actionManager;



		void Awake ()
		{
			cp_actionManager = BBActionManager.shared ();
		}

		//------------------------------------------------------------
		void Start ()
		{

		}

		void Update ()
		{
	
		}
	
		public void Show ()
		{
			this.gameObject.SetActive (true);

		cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen();

		// Resetting to half scale first makes every open run the same grow-in animation.
		panelPopHelpFailOBJ.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
		BBActionForTime action = cp_actionManager.BBAction_ScaleTo (panelPopHelpFailOBJ, 0.4f, 0, new Vector3 (1, 1, 1), EaseType.EaseOutBack);
		action.RunAction ();
	}

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }


	public void PushedCloseButton ()
	{
		cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
				Hide ();
		}



}
