/*
 * Shows the picked-up gold amount as a label, plays the pickup animation, then lifts and fades the
 * gold pivot before destroying the effect.
 */
using UnityEngine;

public class GetGoldEffect : MonoBehaviour {
	
	public tk2dSpriteAnimator cp_getGoldAnim;
	public GameObject goldPivotOBJ;
	public UILabel cp_labelOfGoldAmount;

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
	
	public void Show(int _getGoldAmount)
	{
		cp_labelOfGoldAmount.text = _getGoldAmount.ToString();

		cp_getGoldAnim.Play();
		
		BBActionForTime moveBy = cp_ActionManager.BBAction_MoveBy( goldPivotOBJ, 0.2f, 0, new Vector3(0, 100, 0) );
		BBActionForTime fadeTo = cp_ActionManager.BBAction_FadeTo( goldPivotOBJ, 0.2f, 1f, 0f, BBActionManager.BBActionGraphicType.NGUIAnd2DToolKit );
		
		// The move finishes before the fade starts. The sequence's completion destroys this whole
		// effect object, not just the pivot.
		BBActionSequence action = cp_ActionManager.BBAction_Sequence( new BBActionForTime[]{ moveBy, fadeTo } );
		action.completeCallback += () => {
			Destroy(gameObject);
		};
		action.RunAction();
	}
	
	
}
