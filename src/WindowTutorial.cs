/*
 * Paged tutorial window usable with or without a desk layer. Show and Hide toggle the optional
 * desk panel and this window, and Show refills the localized labels each time. PushedLeft and
 * PushedRight slide a pivot holding the pages by 640 per page within pages 1 to 4. PushedClose
 * also readies the game when a game-scene window manager is assigned.
 */
using UnityEngine;

public class WindowTutorial : MonoBehaviour {

	public GameObject tutorialPagesPivotOBJ;
	public DeskLayer cp_deskLayer;
	public WindowsManagerForGameScene cp_windowManagetGameScene;

	// 다국어 처리-------------------------
	public UILabel labelPage1_1;
	public UILabel labelPage2_1;
	public UILabel labelPage6_1;
	// ------------------------------------

	private BBActionManager cp_ActionManager;
	private SoundManager    cp_soundManager;

	[HideInInspector]
	public int              currentPage = 1;

	void Awake() {
		cp_ActionManager = BBActionManager.shared ();
		cp_soundManager = GameObject.FindWithTag ("SoundManager").GetComponent<SoundManager> ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show() {
		// The desk layer is optional and is skipped when unassigned.
		if (cp_deskLayer != null) {
			cp_deskLayer.panelOfOptionDeskOBJ.SetActive (false);
		}

		gameObject.SetActive (true);
		cp_soundManager.effectPopupOpen ();
		// 다국어 처리-------------------------
		labelPage1_1.text = TextLocalManager.GetText("TutorialPage1_1");
		labelPage2_1.text = TextLocalManager.GetText("TutorialPage2_1");
		labelPage6_1.text = TextLocalManager.GetText("TutorialPage6_1");
		// ------------------------------------
	}
	
	public void Hide() {
		if (cp_deskLayer != null) {
			cp_deskLayer.panelOfOptionDeskOBJ.SetActive (true);
		}

		gameObject.SetActive (false);
	}

	public void PushedLeft() {
		// Page 1 is the left bound; pressing left there plays no sound and moves nothing.
		if (currentPage == 1) {
			return;
		}

		cp_soundManager.effectButtonClick ();

		currentPage--;

		// Every child button is disabled during the 0.2 second slide and re-enabled on completion,
		// so a second press cannot start an overlapping move.
		foreach (UIButtonMessage selButtonMsg in gameObject.GetComponentsInChildren<UIButtonMessage>()) {
			selButtonMsg.enabled = false;
		}
		
		BBActionForTime action = cp_ActionManager.BBAction_MoveBy( tutorialPagesPivotOBJ, 0.2f, 0, new Vector3( 640, 0, 0 ), Holoville.HOTween.EaseType.EaseInOutQuad );
		action.completeCallback += 
			() => {
				foreach (UIButtonMessage selButtonMsg in gameObject.GetComponentsInChildren<UIButtonMessage>()) {
					selButtonMsg.enabled = true;
				}
		};
		action.RunAction ();
	}

	public void PushedRight() {
		// Page 4 is the right bound; each step right moves the pivot by -640, so page 4 sits 1920
		// units left of page 1.
		if (currentPage == 4) {
			return;
		}

		cp_soundManager.effectButtonClick ();

		currentPage++;

		foreach (UIButtonMessage selButtonMsg in gameObject.GetComponentsInChildren<UIButtonMessage>()) {
			selButtonMsg.enabled = false;
		}

		BBActionForTime action = cp_ActionManager.BBAction_MoveBy( tutorialPagesPivotOBJ, 0.2f, 0, new Vector3( -640, 0, 0 ), Holoville.HOTween.EaseType.EaseInOutQuad );
		action.completeCallback += 
			() => {
				foreach (UIButtonMessage selButtonMsg in gameObject.GetComponentsInChildren<UIButtonMessage>()) {
					selButtonMsg.enabled = true;
				}
		};
		action.RunAction ();
	}

	public void PushedClose() {
		cp_soundManager.effectButtonClick ();

		if (cp_windowManagetGameScene != null) {
			// This runs only with a game-scene window manager: it records the first battle as
			// played and readies the game before the window hides.
			FileDataManager.SetPlayFirstBattle();
			cp_windowManagetGameScene.cp_gameManager.GameReady();
		}

		Hide ();
	}
}
