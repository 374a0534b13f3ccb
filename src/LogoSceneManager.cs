/*
 * Plays the logo fade sequence and then moves to the story scene on a first run or to the title
 * scene otherwise. On device builds with no stored token, it also starts push alarm registration.
 * Awake finds the managers by tag, OnEnable subscribes to their push events, and a failed
 * registration stops the logo action and starts it again. A successful registration stores the
 * token so later launches skip registration.
 */
using UnityEngine;

public class LogoSceneManager : MonoBehaviour {

	BBActionManager cp_actionManager;
	public tk2dSprite logoSprite;
	public GameObject logoSpriteOBJ;

	private MyShared share;
	
	PushAlarmManager cp_pushAlarmManager;
	HttpsManager cp_httpsManager;

	SoundManager cp_soundManager;

	private void OnEnable()
	{
		// Unity runs Awake before OnEnable, so the manager found by tag there is ready to
		// subscribe to here.
		cp_pushAlarmManager.WhenFailPushAlarmRegist += WhenFailPushAlarmRegist;
		cp_pushAlarmManager.WhenReceivedPushAlarm += WhenReceivedPushAlarm;
		cp_pushAlarmManager.WhenSuccessPushAlarmRegist += WhenSuccessPushAlarmRegist;
	}
	
	private void OnDisable()
	{
		cp_pushAlarmManager.WhenFailPushAlarmRegist -= WhenFailPushAlarmRegist;
		cp_pushAlarmManager.WhenReceivedPushAlarm -= WhenReceivedPushAlarm;
		cp_pushAlarmManager.WhenSuccessPushAlarmRegist -= WhenSuccessPushAlarmRegist;
	}

	// Use this for initialization
	void Awake () 
	{
		cp_pushAlarmManager = GameObject.FindWithTag("PushAlarmManager").GetComponent<PushAlarmManager>();
		cp_httpsManager = GameObject.FindWithTag("HttpsManager").GetComponent<HttpsManager>();

		cp_soundManager = GameObject.FindWithTag( "SoundManager" ).GetComponent<SoundManager>();
		// Stops any background music still playing when this scene loads.
		cp_soundManager.backMusicStop();

		Application.targetFrameRate = 60;

		share = MyShared.shared();
		cp_actionManager = BBActionManager.shared();
		if( MyShared.shared().is_iPhone5 == true ) //ipone5 일시 
		{
			// On iPhone5 the logo moves to fixed coordinates; other devices keep its position from
			// the scene.
			logoSprite.gameObject.transform.localPosition = new Vector3( 320, 565 ,-1 );
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		//googleanalytics
		GoogleAnalyticsManager googleAnalyticsManager = GameObject.FindWithTag("googleanalytics").GetComponent<GoogleAnalyticsManager>();
		googleAnalyticsManager.RunGoogleAnalytics( "Start Plumber Planet" );
		
		StartLogoMarkAction();
		
		//2013-11-12 : 푸시등록값이 없다면 푸시알람을 등록하도록한다.
		string pushToken = FileDataManager.GetPushAlarmToken();
		// Registration runs only outside the macOS and Windows editors; in the editor the token is
		// not examined.
		if( Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor )
		{
			// A null or an empty token both count as not registered.
			if( pushToken == string.Empty || pushToken == null )
			{
				BBDebug.Log("푸시알람토큰값이 없어서 푸시알람 등록과정을 거친다");
				
				cp_pushAlarmManager.RegistPushAlarm();
			}
			else
			{
				BBDebug.Log("푸시알람토큰값을 이미 가지고있다");
				BBDebug.Log("push token : " + pushToken );
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void StartLogoMarkAction ()
	{
		BBActionForTime fadeIn = cp_actionManager.BBAction_FadeFromTo( logoSprite.gameObject, 
																	   0.6f, 0.3f, 0, 1 ,
																	   BBActionManager.BBActionGraphicType.TOOLKIT_2D );
		BBActionForTime delay = cp_actionManager.BBAction_FadeTo( logoSprite.gameObject, 
																  0.3f, 0.2f, 0,
																  BBActionManager.BBActionGraphicType.TOOLKIT_2D );
		// The two actions run one after the other, and the scene is chosen only in the completion
		// callback once both finish.
		BBActionSequence seqAct = cp_actionManager.BBAction_Sequence( new BBActionForTime[]{ fadeIn, delay } );
		
		seqAct.completeCallback += delegate {
			// True sends the player to the title scene and false to the story scene; both calls
			// pass the same trace value.
			if( FileDataManager.GetOpeningSceneSee() )  //최초 실행하는 것이 아니라면..넘어간다.
			{
				TransitionSceneShared shared = TransitionSceneShared.shared();
				shared.NextSceneGo( GlobalConfig.SceneKindOf.LogoScene,
								    GlobalConfig.SceneKindOf.TitleScene,
								    TransitionSceneShared.SceneTraceKindOf.FromLogoToTitle_Normal );
			}
			else //최초실행이라면 
			{
				TransitionSceneShared shared = TransitionSceneShared.shared();
				shared.NextSceneGo( GlobalConfig.SceneKindOf.LogoScene,
								    GlobalConfig.SceneKindOf.StoryScene,
								    TransitionSceneShared.SceneTraceKindOf.FromLogoToTitle_Normal );
			}
		};
		
		seqAct.RunAction();
	}
	//2013-11-12 : 푸시알람 서버에 값 등록 실패
	public void WhenFailPushAlarmRegist()
	{
		BBDebug.Log("푸시알람등록실패!");
		// Stops actions on the logo before restarting so two sequences never animate the sprite at
		// once.
		cp_actionManager.StopAction(logoSprite.gameObject);
		StartLogoMarkAction();
	}
	
	public void WhenReceivedPushAlarm( PushAlarmManager.PushAlarmData _pushData )
	{
		BBDebug.Log("어플이 켜지면서 푸시알람을 받았다");
	}
	
	//2013-11-12 : 푸시알람 서버에 값이 등록되었을 때 
	public void WhenSuccessPushAlarmRegist( string _token )
	{
		// Once the token is saved, Start finds it on later launches and skips registration.
		FileDataManager.SetPushAlarmToken( _token );
		BBDebug.Log("푸시알람등록성공!");
	}
}
