/*
 * Slides the pause panel down from above with a bounce and back up again, and passes the resume
 * button on to the game manager. Awake caches the three managers, so Show, Hide and PushedResume
 * rely on it having run.
 */
using UnityEngine;
using Holoville.HOTween;

// 일시정지 창
public class PauseWindow : MonoBehaviour {
	
	private BBActionManager			cp_actionManager;
	private SoundManager			cp_soundManager;
	private GameManager				cp_gameManager;
	
	
	void Awake () {
		cp_actionManager		= BBActionManager.shared();
		cp_soundManager			= GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
		cp_gameManager			= GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	
	
	public void Show()
	{
		// The panel is placed 1000 units up before it is activated, so the bounce to the origin
		// starts off screen.
		gameObject.transform.localPosition = new Vector3(0, 1000, -10);
		gameObject.SetActive(true);
		
		cp_soundManager.effectPopupOpen();
		BBActionForTime BBAction = cp_actionManager.BBAction_MoveTo(gameObject, 0.4f, 0, new Vector3(0,0,0), EaseType.EaseOutBounce);
		BBAction.RunAction();
	}
	
	
	public void Hide()
	{
		BBActionForTime BBAction = cp_actionManager.BBAction_MoveTo(gameObject, 0.4f, 0, new Vector3(0,1000,0) );
		// The panel is deactivated only when the 0.4 s slide up finishes, so it stays visible
		// while it moves.
		BBAction.completeCallback += () => {
			gameObject.SetActive(false);
		};
		BBAction.RunAction();
	}
	
	
	// 게임 재개
	public void PushedResume()
	{
		cp_soundManager.effectButtonClick();
		cp_gameManager.GameResume();
	}
}
