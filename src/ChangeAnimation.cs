/*
 * Holding the X key loads a sprite animation library from Resources, assigns it to the animator
 * and plays its attack clip, once for every frame the key is held.
 */
using UnityEngine;

public class ChangeAnimation : MonoBehaviour {

	public tk2dSpriteAnimator	myAnimator;
	
	void Update() {
        if(Input.GetKey("x")) {
			tk2dSpriteAnimation Anim 	= (tk2dSpriteAnimation)Resources.Load("SpriteAnimationCharacters/SA_Photon1", typeof(tk2dSpriteAnimation));
			myAnimator.Library			= Anim;
			tk2dSpriteAnimationClip ac 	= myAnimator.GetClipByName("photon_1_1_attack");
			myAnimator.Play(ac);
			
		}
	}
}
