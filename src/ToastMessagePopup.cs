/*
 * Shows a toast text that fades in, holds, fades out, then is moved far off-screen rather than
 * destroyed so the object can be reused. Show is private and is reached by name through
 * SendMessage from BBUtilManager.ShowToastMessage. Each call snaps the object back to originalPos,
 * stops its running actions and restores full opacity, so a new toast restarts cleanly over an
 * unfinished one.
 */
using UnityEngine;

public class ToastMessagePopup : MonoBehaviour 
{	
	//Public Var.
	public UILabel  cp_labelOfMessage;
	
	//Private Var
	private BBActionManager cp_actionManager;
	private Vector3 originalPos = new Vector3(320.0f,480.0f,-990.0f);
	// Use this for initialization
 
	void Awake()
	{	
		cp_actionManager = BBActionManager.shared();
	}
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	private void Show(string _message )
	{
		this.gameObject.transform.localPosition = originalPos;
		
		// Reset Action	
		cp_actionManager.StopAction(this.gameObject);
		
		// set alpha
		foreach( UIWidget widget in this.gameObject.transform.GetComponentsInChildren<UIWidget>())
		{
			// Replaces every child widget's color with opaque white, removing any tint and any
			// alpha left by an interrupted fade.
			widget.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		
		cp_labelOfMessage.text = _message;
		
		BBActionForTime fadeIn = cp_actionManager.BBAction_FadeFromTo(this.gameObject, 
			0.3f, 0, 0.0f, 1.0f, 
			BBActionManager.BBActionGraphicType.NGUI);
		
		BBActionForTime fadeOut = cp_actionManager.BBAction_FadeTo(this.gameObject, 
			0.3f, 1.5f, 0.0f, 
			BBActionManager.BBActionGraphicType.NGUI);
		
		BBActionSequence seq = cp_actionManager.BBAction_Sequence(new BBActionForTime[2]{fadeIn,fadeOut});
		
		seq.completeCallback += delegate() 
		{
			// Parks the object off-screen instead of destroying it, so the next Show can reuse it.
			this.gameObject.transform.localPosition =  new Vector3(999999.0f, 999999.0f, 1.0f);
		};
		seq.RunAction();
	}
}
