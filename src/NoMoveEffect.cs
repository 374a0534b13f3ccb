using UnityEngine;

public class NoMoveEffect : MonoBehaviour 
{	
	//Public Var.
	// define _tk2dSpriteAnimatior
    public tk2dSpriteAnimator cp_anim;
	
	//Private Var
	
	// Use this for initialization
	void Start () 
	{
		// finally animation complete -> effect destroy.
		cp_anim.Play();
		cp_anim.AnimationCompleted += delegate( tk2dSpriteAnimator _anim, tk2dSpriteAnimationClip _clip){
			this.gameObject.SetActive(false);
			Destroy(this.gameObject, Random.Range(1.0f, 5.0f));
		};
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
