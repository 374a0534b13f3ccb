/*
 * Exposes static helpers that all work through one instance, stored in Awake: a loading overlay
 * that blocks input, debug messages that float and then destroy themselves, toast messages with a
 * sound effect, and a small math helper. The overlay and toast objects are inspector fields. Shown
 * text goes to LoadingBlockingOBJ.SetMessage, or to the toast object through SendMessage.
 */
using UnityEngine;

// 유틸 매니저 클래스 
public class BBUtilManager : MonoBehaviour 
{
	// define public var
	public GameObject				prefab_testDebugMessage;		// Test debug Message List
	/// <summary>
	/// Set by StartLoadingBlocking and cleared by EndLoadingBlocking; while it is true, further
	/// StartLoadingBlocking calls return at once and their message is dropped.
	/// </summary>
	public bool						isRunningLoadingBlocking;		// blocking...			
	
	public GameObject 				toastMessageOBJ;
	public GameObject				LoadingBlockingOBJ;
	
	// define private var
	private GameObject 				currentShowingLoadingBlocking;
	private BBActionManager 	cp_actionManager = null;		// ActionManager instance
	
	private SoundManager			cp_soundManager = null;

	// Use this for initialization
	private static BBUtilManager	single = null;
	
	
	void Awake ()
	{	
		// Every static method reads single, so none works until an instance's Awake has run, and a
		// later Awake replaces the earlier instance.
		single = this;
		single.cp_actionManager = BBActionManager.shared();
		
		cp_soundManager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
	}
	
	
	// function StartLoadingBlocking
	public static void StartLoadingBlocking(string message)
	{
		if(single.isRunningLoadingBlocking)
		{
			return;
		}
		
		single.isRunningLoadingBlocking = true;
		
		// show LoadingBlocking
		single.LoadingBlockingOBJ.SetActive(true);
		var _LoadingBlockingOBJ = single.LoadingBlockingOBJ.GetComponent<LoadingBlockingOBJ>();
		_LoadingBlockingOBJ.SetMessage(message);
	}
	
	
	public static void EndLoadingBlocking()
	{
		single.isRunningLoadingBlocking = false;
		single.LoadingBlockingOBJ.SetActive(false);
	}
	
	void _EndLoadingBlocking()
	{
		single.LoadingBlockingOBJ.SetActive(false);
	}
	
	
	public static void ShowDebugMessage(string message)
	{
		if(DF.IsDebugMode == true)
		{
		
			GameObject debugMessage = Instantiate(single.prefab_testDebugMessage) as GameObject;
			
			// set message
			var _testDebugMessage = debugMessage.GetComponent<TestDebugMessage>();
			_testDebugMessage.cp_labelMessage.text = message;
			BBDebug.Log(message);
			
			var debugAction = single.cp_actionManager.BBAction_MoveBy( debugMessage, 1.0f, 1.0f, new Vector3(0,100,0) );
			// The spawned message is destroyed when its move action completes, so each call's
			// message object lives only for that action.
			debugAction.completeCallback += delegate 
			{
				Destroy(debugMessage);
			};
			debugAction.RunAction();
		}
	}
	
	public static void ShowToastMessage(string _messasge)
	{
		if(single.cp_soundManager != null)
		{
			single.cp_soundManager.effectToast();
		}
			
		// DontRequireReceiver avoids an error if nothing on the toast object handles Show;
		// SendMessage also reaches ToastMessagePopup's private Show.
		single.toastMessageOBJ.SendMessage("Show", _messasge, SendMessageOptions.DontRequireReceiver );
	}
	
	//Math Utils
	public static int Math_GetSmallNumber(int a, int b)
	{
		// Returns b when the two are equal, which is the same value either way.
		if(a<b)
			return a;
		else
			return b;
	}
}
