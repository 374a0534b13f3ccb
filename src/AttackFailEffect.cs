/*
 * Plays two mirrored animators on start and removes the object afterwards.
 */
using UnityEngine;

public class AttackFailEffect : MonoBehaviour {

	public tk2dSpriteAnimator cp_rightAnim;
	public tk2dSpriteAnimator cp_leftAnim;

	// Use this for initialization
	void Start () {

		cp_rightAnim.Play();
		cp_leftAnim.Play();

		// Only the right animator's completion ends the effect.
		cp_rightAnim.AnimationCompleted += (_anim, _clip) => {
			gameObject.SetActive(false);
			Destroy (gameObject, UnityEngine.Random.Range(1f, 5f));
		};
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
