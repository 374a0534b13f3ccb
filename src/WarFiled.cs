/*
 * Switches a battle screen between a war layout and a puzzle layout, and updates its stage and
 * gold readouts. Awake caches the shared action manager, plus the gold label and gold effect found
 * under the DownFrame child. The two mode methods clip the bottom-left of the background sprite
 * and move the bottom frame 120 units in opposite directions, either tweened over 0.4 seconds or
 * at once. The mode field guards each switch, so repeating a call does not move the frame twice.
 */
using UnityEngine;
using Holoville.HOTween;

public class WarFiled : MonoBehaviour {
	public tk2dClippedSprite cp_warFiledBackground;
	public GameObject downFrameOBJ;


	public enum ModeOfDisplay{None,War,Puzzle}
	public ModeOfDisplay mode=ModeOfDisplay.War;
	
	public UILabel cp_labelOfStage;
	
	
	private BBActionManager cp_ActionManager;
	
	public GlobalConfig.MissionZoneKindOf MS_missionZoneKindOf;
	
	// Use this for initialization
	void Awake () {
		cp_ActionManager = BBActionManager.shared();
		// Starting as War makes a first ChangeToWarMode call return at once; only Puzzle then War
		// moves the frame up and back down.
		mode = ModeOfDisplay.War;
		spMoneyLabel = transform.FindChild("DownFrame").FindChild("spMoneyLabel").GetComponent<UILabel>();
		getMoneyEffect = transform.FindChild("DownFrame").FindChild("EffectGetGold").GetComponent<tk2dSpriteAnimator>();
	
	}

	private UILabel spMoneyLabel;
	  
	private tk2dSpriteAnimator getMoneyEffect;
	
	void Start () {
	
	}
    void Update()
    {
    }
	
	public void InitWarField(GlobalConfig.MissionZoneKindOf _missionzoneKindOf){
		MS_missionZoneKindOf=_missionzoneKindOf;
		switch(MS_missionZoneKindOf){
			case GlobalConfig.MissionZoneKindOf.Photon:
			break;
			case GlobalConfig.MissionZoneKindOf.Graviton:
			break;
			case GlobalConfig.MissionZoneKindOf.Gluon:
			break;
			case GlobalConfig.MissionZoneKindOf.Boson:
			break;
			case GlobalConfig.MissionZoneKindOf.DarkSpace:
			break;
		}
	}
	public void SetStageNumber(int currentStage , int totalStage){
		cp_labelOfStage.text="stage "+currentStage+"/"+totalStage;
		// In PvP mode the stage text just built is overwritten.
		if (MyShared.shared().gameMode == GlobalConfig.GameMode.PvpMode)
        {
            cp_labelOfStage.text = "PVP";
        }
	}
	
	public void ChangeToWarMode (bool _withAnimation){
		if (mode==ModeOfDisplay.War)
			return;
		mode=ModeOfDisplay.War;
		
		if (_withAnimation){
			BBActionForTime ClipFrame = cp_ActionManager.BBAction_ValueTween(cp_warFiledBackground, 0.4f, 0, "clipBottomLeft", new Vector2(0,0) , null, EaseType.EaseInOutQuad);
			ClipFrame.RunAction();
			BBActionForTime MyMoveACDown=cp_ActionManager.BBAction_MoveBy(downFrameOBJ,0.4f,0,new Vector3(0,-120f,0),EaseType.EaseInOutQuad);
			MyMoveACDown.RunAction();
		}else{
			cp_warFiledBackground.clipBottomLeft = new Vector2(0,0);
			// Translate with no space argument moves in the object's local space, so rotation or
			// scale of the frame changes the result.
			downFrameOBJ.transform.Translate(new Vector3(0,-120f,0));
		}
		
	}
	
	public void ChangeToPuzzleMode (bool _withAnimation){
		if (mode==ModeOfDisplay.Puzzle)
			return;
		mode=ModeOfDisplay.Puzzle;
		
		float pixelFix;
		// pixelFix is the y value given to clipBottomLeft: 0.21 when is_iPhone5 is set, 0.3
		// otherwise.
		if (MyShared.shared().is_iPhone5) {
			pixelFix= 0.21f;
		}else{
			pixelFix= 0.3f;
		}
		
		if (_withAnimation){
			BBActionForTime ClipFrame = cp_ActionManager.BBAction_ValueTween(cp_warFiledBackground, 0.4f, 0, "clipBottomLeft", new Vector2(0,pixelFix) , null, EaseType.EaseInOutQuad);
			ClipFrame.RunAction();
			BBActionForTime MyMoveACDown=cp_ActionManager.BBAction_MoveBy(downFrameOBJ,0.4f,0,new Vector3(0,120f,0),EaseType.EaseInOutQuad);
			MyMoveACDown.RunAction();
		}else{
			
				cp_warFiledBackground.clipBottomLeft = new Vector2(0,pixelFix);
				downFrameOBJ.transform.Translate(new Vector3(0,120f,0));
				

		}
		
	}
	
	public void SetGoldValue(string _gold){
		spMoneyLabel.text=_gold;
		
		getMoneyEffect.gameObject.SetActive(true);
		
		getMoneyEffect.Play();
		// Clearing first leaves one hide handler per call; otherwise each gold update would stack
		// another.
		getMoneyEffect.AnimationCompleted = null;
		getMoneyEffect.AnimationCompleted +=(tk2dSpriteAnimator _anim, tk2dSpriteAnimationClip _clip)=>{
			getMoneyEffect.gameObject.SetActive(false);
		};
	}
	
	
}
