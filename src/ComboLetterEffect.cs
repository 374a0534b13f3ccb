/*
 * Shows a combo banner for counts 1 to 5. Each count picks its own sprite, tilt and height. The
 * banner then scales from half to full size while a separate two-step fade sequence runs. When the
 * sequence completes, the object is destroyed.
 */
using UnityEngine;

public class ComboLetterEffect : MonoBehaviour {
	
	public tk2dSprite cp_comboSprite;
	
	BBActionManager cp_ActionManager;
	
	void Awake()
	{
		cp_ActionManager = BBActionManager.shared();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	public void Show(int comboCount)
	{
		// Counts outside 1 to 5 keep the current sprite, rotation and position; only the scaling
		// and fades below still apply.
		if(comboCount == 1)
		{
			cp_comboSprite.SetSprite("combo_001");
			// Rotate adds to the current rotation, so calling Show again on the same object stacks
			// the tilts.
			gameObject.transform.Rotate(new Vector3(0, 0, -10));
			gameObject.transform.localPosition = new Vector3(320, 173, -100);
		}
		else if(comboCount == 2)
		{
			cp_comboSprite.SetSprite("combo_002");
			gameObject.transform.Rotate(new Vector3(0, 0, 8));
			gameObject.transform.localPosition = new Vector3(320, 275, -100);
		}
		else if(comboCount == 3)
		{
			cp_comboSprite.SetSprite("combo_003");
			gameObject.transform.Rotate(new Vector3(0, 0, -12));
			gameObject.transform.localPosition = new Vector3(320, 374, -100);
		}
		else if(comboCount == 4)
		{
			cp_comboSprite.SetSprite("combo_004");
			gameObject.transform.Rotate(new Vector3(0, 0, 12));
			gameObject.transform.localPosition = new Vector3(320, 474, -100);
		}
		else if(comboCount == 5)
		{
			cp_comboSprite.SetSprite("combo_005");
			gameObject.transform.Rotate(new Vector3(0, 0, -5));
			gameObject.transform.localPosition = new Vector3(320, 574, -100);
		}

		gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1);

		// The scale action runs alongside the fade sequence, not inside it, so the destroy waits
		// only on the fades.
		BBActionForTime scaleTo = cp_ActionManager.BBAction_ScaleTo(gameObject, 0.1f, 0f, new Vector3(1f, 1f, 1));
		scaleTo.RunAction();

		BBActionForTime fadeTo1 = cp_ActionManager.BBAction_FadeTo(gameObject, 0.1f, 0f, 1f, BBActionManager.BBActionGraphicType.TOOLKIT_2D);
		BBActionForTime fadeTo2 = cp_ActionManager.BBAction_FadeTo(gameObject, 0.2f, 0.3f, 0f, BBActionManager.BBActionGraphicType.TOOLKIT_2D);
		BBActionSequence seq = cp_ActionManager.BBAction_Sequence(new BBActionForTime[]{fadeTo1, fadeTo2});
		seq.completeCallback += () => {
			Destroy(gameObject);
		};
		seq.RunAction();
	}
}
