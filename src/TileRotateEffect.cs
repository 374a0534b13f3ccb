using UnityEngine;

public class TileRotateEffect : MonoBehaviour 
{
	// define public value.
	public tk2dSpriteAnimator cp_effectAnimator;			// animator
	// define private value.
	
	// Use this for initialization
	void Awake () 
	{
		cp_effectAnimator.AnimationCompleted += delegate(tk2dSpriteAnimator _animator, tk2dSpriteAnimationClip _clip) {
			Destroy(this.gameObject);
		};
	}
	
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
