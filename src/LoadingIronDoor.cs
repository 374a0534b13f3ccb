/*
 * Two-panel door used for scene transitions, kept across scene loads. CloseDoor slides both panels
 * to x 0; OpenDoor slides them apart to -openedDoorX and +openedDoorX. Each raises its event when
 * the right panel's tween finishes, and because both tweens use moveTime, that moment is also the
 * end of the whole move.
 */
using System;
using UnityEngine;

// 씬 전환 로딩용 철문: 문이 다 닫히면 WhenClosedDoor, 다 열리면 WhenOpenedDoor
public class LoadingIronDoor : MonoBehaviour
{
	public GameObject leftDoorOBJ;
	public GameObject rightDoorOBJ;
	public UILabel cp_labelOfPercent;
	
	public float moveTime = 0.5f;
	public float openedDoorX = 320f;
	
	public event Action WhenClosedDoor;
	public event Action WhenOpenedDoor;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public void CloseDoor()
	{
		MoveDoors(0f, delegate() {
			if(WhenClosedDoor != null) WhenClosedDoor();
		});
	}
	
	public void OpenDoor()
	{
		MoveDoors(openedDoorX, delegate() {
			if(WhenOpenedDoor != null) WhenOpenedDoor();
		});
	}
	
	public void SetProgressPercent(int _percent)
	{
		// For example, 45 is shown as "45%".
		cp_labelOfPercent.text = _percent + "%";
	}
	
	void MoveDoors(float _x, Holoville.HOTween.Core.TweenDelegate.TweenCallback _whenMoved)
	{
		BBActionManager cp_actionManager = BBActionManager.shared();
		// The left panel goes to the mirrored x, and only the right panel's tween carries the
		// completion callback.
		cp_actionManager.BBAction_MoveTo(leftDoorOBJ, moveTime, 0f, new Vector3(-_x, 0f, 0f)).RunAction();
		cp_actionManager.BBAction_MoveTo(rightDoorOBJ, moveTime, 0f, new Vector3(_x, 0f, 0f), _whenMoved).RunAction();
	}
}
