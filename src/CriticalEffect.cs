/*
 * Runs a one-shot sweep via BBAction_MoveBy, shifting the object 2600 units left after the given
 * delay, then removes it.
 */
using UnityEngine;

public class CriticalEffect : MonoBehaviour {

	BBActionManager cp_ActionManager;

	void Awake()
	{
		cp_ActionManager = BBActionManager.shared();
	}

	// Use this for initialization
	void Start () {

		if (MyShared.shared().is_iPhone5) gameObject.transform.localScale = new Vector3(1f, 2.2f, 1f);

	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void StartEffect(float _delay)
	{
		BBActionForTime action = cp_ActionManager.BBAction_MoveBy( gameObject, 1.6f, _delay, new Vector3(-2600f, 0f, 0f) );
		// On completion the object is hidden at once and destroyed one to five seconds later.
		action.completeCallback += () => {
			gameObject.SetActive(false);
			Destroy (gameObject, UnityEngine.Random.Range(1f, 5f));
		};
		action.RunAction();
	}


}
