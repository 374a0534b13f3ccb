/*
 * Animated on/off switch. PushedSwitch flips the state unless the thumb is still moving. SetSwitch
 * slides thumbOBJ to the on or off spot, and once the slide ends it sends rcvEventMethodName to
 * receiveEvtOBJ with the new state.
 */
using UnityEngine;

public class ToggleSwitch : MonoBehaviour {

	public GameObject thumbOBJ;
	public GameObject receiveEvtOBJ;
	public string     rcvEventMethodName = string.Empty;
	public bool       isOn;

	private BBActionManager cp_actionManager;
	private bool            isMovingSwitch;

	void Awake() {
		cp_actionManager = BBActionManager.shared();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetSwitch(bool _isOn) {

		// Setting the current state again does nothing: there is no animation and no message.
		if( isOn == _isOn ) return;
		isOn = _isOn;

		if( isOn ) {
			
			isMovingSwitch = true;
			// The 0.07 second slide ignores time scale, so it still runs when time scale is zero;
			// the on position is x 28 and the off position is x -31.
			BBActionForTime action = cp_actionManager.BBAction_MoveTo( thumbOBJ, 0.07f, 0, new Vector3( 28, -78, 0 ), Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
			action.completeCallback +=
				() => {
					isMovingSwitch = false;
					// Because of DontRequireReceiver, a target without that method raises no
					// error.
					receiveEvtOBJ.SendMessage( rcvEventMethodName, true, SendMessageOptions.DontRequireReceiver );
			};
			action.RunAction();
		}else{
			
			isMovingSwitch = true;
			BBActionForTime action = cp_actionManager.BBAction_MoveTo( thumbOBJ, 0.07f, 0, new Vector3( -31, -78, 0 ), Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
			action.completeCallback +=
				() => {
					isMovingSwitch = false;
					receiveEvtOBJ.SendMessage( rcvEventMethodName, false, SendMessageOptions.DontRequireReceiver );
			};
			action.RunAction();
		}
	}

	public void PushedSwitch() {
		// Taps during a slide are ignored, but direct SetSwitch calls are not guarded by this
		// flag.
		if( isMovingSwitch ) return;
		SetSwitch( !isOn );
	}
}
