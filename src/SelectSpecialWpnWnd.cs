/*
 * Shows a popup that rises from below, and hides it again. Opening plays the popup sound, tints
 * the popup to opaque white almost instantly and moves it to the origin over 0.2 seconds. Hide
 * slides it back down, deactivates it, then restarts the game manager's countdown.
 */
using System.Xml.Serialization;
using System.Security.Cryptography;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
using UnityEngine;


public class SelectSpecialWpnWnd : MonoBehaviour
{
	private BBActionManager	cp_actionManager;

	public	WindowsManagerForGameScene	cp_windowsManagerForGameScene;

	private SoundManager	cp_soundManager;
	/// <summary>
	/// Found by the GameManager tag in Awake; Hide needs it to restart the countdown.
	/// </summary>
	private GameManager		gameManager;


	void	Awake()
	{
		this.cp_actionManager = BBActionManager.shared();

		cp_soundManager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();

		this.gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}




	public void	Show()
	{
		this.gameObject.transform.localPosition = new Vector3(0.0f, -500.0f, 5.0f);
		this.gameObject.SetActive(true);

		cp_soundManager.effectPopupOpen();

		Color color1 = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		// A 0.01-second tint to opaque white resets any earlier fade, so the popup appears fully
		// visible.
		BBActionForTime action1 = this.cp_actionManager.BBAction_TintTo(this.gameObject, 0.01f, 0.0f, color1, BBActionManager.BBActionGraphicType.TOOLKIT_2D);
		action1.RunAction();

		// Rises from y -500 to the origin over 0.20 seconds.
		BBActionForTime action2 = this.cp_actionManager.BBAction_MoveTo(this.gameObject, 0.20f, 0.0f, new Vector3(0.0f, 0.0f, 0.0f));
		action2.RunAction();
	}

	public void	Hide()
	{
		BBActionForTime action1 = this.cp_actionManager.BBAction_MoveTo(this.gameObject, 0.10f, 0.0f, new Vector3(0.0f, -500.0f, 0.0f));
		// The countdown restarts inside the completion callback, so it starts only after the
		// 0.10-second slide down has finished.
		action1.completeCallback += delegate() {

			this.gameObject.SetActive(false);

			// 선택한 무기 적용 드론으로 적용 날라가면 다시시작
			this.gameManager.StartCountDown();
		};
		action1.RunAction();
	}
}
