/*
 * Runs the battle HUD: the player and enemy AP bars and labels, the boost percentage counters, and
 * the pause button. Awake finds the GameManager and SoundManager by tag. Start caches the shared
 * action manager, so animated bar updates work only after Start. SetMyAP and SetEnymyAP store the
 * values, update the label at once, and move the slider to current/max, either directly or with a
 * short tween.
 */
using UnityEngine;

public class GameUILayer : MonoBehaviour
{
	public UISlider cp_sliderMyAP;
	public UISlider cp_sliderEnymyAP;

	public GameObject panelOfApDefBars;

	public UILabel cp_labelOfMyAP;
	public UILabel cp_labelOfEnymyAP;

	/// <summary>
	/// Each Add method raises one of these counters by exactly one; nothing in this class resets
	/// them.
	/// </summary>
	public int percentOfApBoost = 0;
	public int percentOfAtkBoost = 0;
	public int percentOfDefBoost = 0;



	private BBActionManager cp_ActionManager;


	private GameManager cp_gameManager;
	private SoundManager cp_soundManager;

	void Awake()
	{
		this.cp_gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		this.cp_soundManager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
	}


	// Use this for initialization
	void Start () 
	{
		this.cp_ActionManager = BBActionManager.shared();


		if( MyShared.shared().is_iPhone5 == true )
		{

		}
	}

	
	// Update is called once per frame
	void Update () 
	{
	
	}


  
	/// <summary>
	/// These hold the last values passed to the Set methods.
	/// </summary>
	public int myMaxAP = 0; 
	public int myCurrentAP = 0; 
	public int myMaxDEF = 0;
	public int myCurrentDEF = 0;
	
	public int enymyMaxAP = 0;
	public int enymyCurrentAP = 0;
	public int enymyMaxDEF = 0;
	public int enymyCurrentDEF = 0;

	public void SetMyAP(int _currentAp, int _maxAP, bool withAnim, float _delayTime )
	{
		this.myMaxAP = _maxAP;
		this.myCurrentAP = _currentAp;
		// For example, 45 current and 60 max give 0.75, the slider's fill fraction.
		float currentValue = ( (float)this.myCurrentAP / (float)this.myMaxAP );

		this.cp_labelOfMyAP.gameObject.SetActive( true );
		this.cp_labelOfMyAP.text = this.myCurrentAP.ToString();


		// The label already shows the new number. The bar waits _delayTime, then tweens its
		// "sliderValue" property to currentValue over 0.2 seconds.
		if( withAnim == true)
		{
			BBActionForTime temp = cp_ActionManager.BBAction_ValueTween(
				this.cp_sliderMyAP,
				0.2f,
				_delayTime,
				"sliderValue",
				currentValue,
				null
				);
			            
			temp.RunAction();

		}
		else
		{
			this.cp_sliderMyAP.sliderValue = currentValue;
		}
	}
	public void SetMyDEF(int _currentDEF, int _maxDEF, bool withAnim, float _delayTime )
	{

	}


	public void SetEnymyAP(int _currentAP, int _maxAP, bool withAnim, float _delayTime )
	{
		this.enymyMaxAP = _maxAP;
		this.enymyCurrentAP = _currentAP;
		// The enemy ratio uses the same formula, for example 30 of 120 gives 0.25.
		float currentValue = ( (float)this.enymyCurrentAP / (float)this.enymyMaxAP );
	
		this.cp_labelOfEnymyAP.gameObject.SetActive( true );
		this.cp_labelOfEnymyAP.text = this.enymyCurrentAP.ToString();

		// This branch mirrors the player bar: the label updates immediately, and the animation is
		// delayed and lasts 0.2 seconds.
		if( withAnim == true)
		{
			BBActionForTime temp = cp_ActionManager.BBAction_ValueTween(
				this.cp_sliderEnymyAP,
				0.2f,
				_delayTime,
				"sliderValue",
				currentValue,
				null
				);
			
			temp.RunAction();

		}
		else
		{
			this.cp_sliderEnymyAP.sliderValue = currentValue;
		}
	}
	public void SetEnymyDEF(int _currentDEF, int _maxDEF, bool withAnim, float _delayTime )
	{

	}



	/// <summary>
	/// The booster sound plays on every call, before the counter goes up.
	/// </summary>
	public void AddApBoostPercent()
	{
		this.cp_soundManager.effectBoosterApply();
		this.percentOfApBoost ++;
	}

	public void AddAtkBoostPercent()
	{
		this.cp_soundManager.effectBoosterApply();
		this.percentOfAtkBoost ++;
	}

	public void AddDefBoostPercent()
	{
		this.cp_soundManager.effectBoosterApply();
		this.percentOfDefBoost ++;
	}








	public void SetTurnCount( int _turnCount )
	{
		


	}










	/// <summary>
	/// Pausing is handled entirely by GameManager; this layer only relays the button press.
	/// </summary>
	public void PushedPause()
	{
		this.cp_gameManager.GamePause();
	}
}
