/*
 * Shows a stage number label that grows in from zero scale with a bounce, then scales up to 25
 * times its size while it fades out. The fade runs alongside the scale sequence, not inside it,
 * and when it completes it destroys the GameObject, so each instance can show only once. Awake
 * must run before Show, because Show reads the stored action manager.
 */
using UnityEngine;
using Holoville.HOTween;

public class StageNumberShow : MonoBehaviour 
{
	// define public var.
	public UILabel cp_labelStageNumber;
	
	
	// define private var.
	private BBActionManager 	cp_ActionManager = null;

	// Use this for initialization
	void Awake ()
	{
		// get ActionManager instance method
		cp_ActionManager = BBActionManager.shared();
	}
	
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void Show(string _currentStageNumber)
	{
		cp_labelStageNumber.text = _currentStageNumber;
		this.gameObject.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
		
		BBActionForTime actionA = cp_ActionManager.BBAction_ScaleTo( this.gameObject, 0.5f, 0.0f, new Vector3(1.0f, 1.0f, 1.0f), EaseType.EaseOutBounce );
		
		BBActionForTime actionB = cp_ActionManager.BBAction_ScaleTo( this.gameObject, 0.5f, 1.0f, new Vector3(25f, 25f, 1.0f) );
		
		BBActionSequence actionSeqScale = cp_ActionManager.BBAction_Sequence( new BBActionForTime[2]{ actionA, actionB});
		actionSeqScale.RunAction();
		
		
		BBActionForTime actionFadeOut = cp_ActionManager.BBAction_FadeTo( this.gameObject, 0.5f, 1.5f, 0.0f, BBActionManager.BBActionGraphicType.NGUI);
		actionFadeOut.completeCallback += delegate () 
		{
			Destroy(this.gameObject);
		};
		actionFadeOut.RunAction();	
	}
}
