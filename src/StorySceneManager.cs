/*
 * Plays an opening story as a timed slideshow of 2D sprite cuts, cross-fading each cut into the
 * next, then hands off to the title scene. Awake fetches the action and sound managers and may
 * shift the cuts before Start runs as a coroutine. Start starts the opening music, records that
 * the opening was seen and steps through the list. A touch sets the shared isSkip flag and
 * requests the title scene at once. The coroutine checks the same flag so that it stops early and
 * does not request the transition a second time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StorySceneManager : MonoBehaviour
{

	public List<tk2dSprite> arrayOfStoryCutSprite = new List<tk2dSprite>();

	private BBActionManager		cp_actionManager;			
	private SoundManager		cp_soundManager;			
	private bool				isSkip = false;
	public	bool				isPlayingOpening = true;
	public	float				timeOfNextCut = 2.5f;
	public	float				timeOfFade = 0.5f;

	void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart_NextScene;
	}

	void OnDestroy()
	{
		EasyTouch.On_TouchStart -= On_TouchStart_NextScene;
	}
	
	void Awake () 
	{
		cp_actionManager = BBActionManager.shared ();

		if( MyShared.shared ().is_iPhone5 == true )
		{

			foreach( tk2dSprite cp_cutSprite in arrayOfStoryCutSprite )
			{
				// Awake runs before Start, so the cuts are already at their shifted position when
				// the first one is shown.
				cp_cutSprite.gameObject.transform.localPosition = new Vector3( 0.0f , 88.0f , 0.0f );
			}

		}
		
		// Throws if no object tagged SoundManager exists, because the result of FindWithTag is
		// used without a check.
		cp_soundManager = GameObject.FindWithTag( "SoundManager" ).GetComponent< SoundManager > ();
	}
	
	IEnumerator Start () 
	{
		cp_soundManager.backMusicOpeningPlay ();
		FileDataManager.SetOpeningSceneSee();
		
		yield return new WaitForSeconds( 0.5f);
		
		// Each pass pairs cut i with cut i+1, so four cuts give three cross-fades. An empty list
		// or a single cut runs no pass. With the defaults, four cuts take 0.5 + 3 × 2.5 + 2.5 =
		// 10.5 seconds before the title.
		for( int i = 0 ; i < arrayOfStoryCutSprite.Count-1 ; ++i )
		{
			yield return new WaitForSeconds( timeOfNextCut );
			
			tk2dSprite cutSprite1 = arrayOfStoryCutSprite[i];
			tk2dSprite cutSprite2 = arrayOfStoryCutSprite[i+1];
			BBActionForTime fadeOut = cp_actionManager.BBAction_FadeTo( cutSprite1.gameObject , timeOfFade , 0.0f , 0.0f , BBActionManager.BBActionGraphicType.TOOLKIT_2D );
			fadeOut.RunAction();
			
			// The next cut must be active before its fade-in, or it would stay hidden.
			cutSprite2.gameObject.SetActive( true );
			BBActionForTime fadeIn = cp_actionManager.BBAction_FadeFromTo( cutSprite2.gameObject , timeOfFade , 0.0f , 0.0f , 1.0f , BBActionManager.BBActionGraphicType.TOOLKIT_2D );
			fadeIn.RunAction();
			
			// The flag is read only after the fades have started, so a touch during the wait still
			// lets that cross-fade run once.
			if( isSkip == true )
			{
				break;
			}
		}
		
		if( isSkip == false )
		{
			yield return new WaitForSeconds( timeOfNextCut );
		}
		if( isSkip == false )	// unless a touch has already asked for the title
			TransitionSceneShared.shared().NextSceneGo (GlobalConfig.SceneKindOf.StoryScene, GlobalConfig.SceneKindOf.TitleScene, TransitionSceneShared.SceneTraceKindOf.FromStoryToTitle);
	}

	void Update () {
	
	}


	public void On_TouchStart_NextScene( Gesture gesture )
	{
		
		// Repeated touches after the first are ignored, so the transition is requested only once.
		if( isSkip == true )
			return;
		isSkip = true;
		TransitionSceneShared.shared().NextSceneGo (GlobalConfig.SceneKindOf.StoryScene, GlobalConfig.SceneKindOf.TitleScene, TransitionSceneShared.SceneTraceKindOf.FromStoryToTitle);
		
	}
}
