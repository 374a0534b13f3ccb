/*
 * Plays the animation on start and, once it completes, hides the object and destroys it one to
 * five seconds later.
 */
using UnityEngine;

public class HeallingAPEffect : MonoBehaviour {


	public tk2dSpriteAnimator cp_anim;
	// Use this for initialization
	void Start () {
		
		cp_anim.Play();
		
		cp_anim.AnimationCompleted += (_anim, _clip) => {
			gameObject.SetActive(false);
			Destroy (gameObject, UnityEngine.Random.Range(1f, 5f));
		};
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
