using UnityEngine;

public class SteamEffect : MonoBehaviour 
{	
	//Public Var.
	// define _tk2dSpriteAnimatior
    public tk2dSpriteAnimator cp_rightAnim;
	public tk2dSpriteAnimator cp_leftAnim;
	
	//Private Var
	
	// Use this for initialization
	void Start () 
	{
		// finally animation complete -> effect destroy.
		cp_rightAnim.Play();
		cp_leftAnim.Play();
		
		cp_leftAnim.AnimationCompleted += delegate( tk2dSpriteAnimator _anim, tk2dSpriteAnimationClip _clip){
			this.gameObject.SetActive(false);
			Destroy(this.gameObject, Random.Range(1.0f, 5.0f));
		};
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
