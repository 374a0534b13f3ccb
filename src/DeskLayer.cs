/*
 * Drives the lobby options screen. Show records which layer opened it, activates it, and sets the
 * sound, music and push-alert switches from the shared settings and the stored push token. Each
 * switch handler plays a click and applies the new state. The music handler also starts or stops
 * background music, and the push handler registers or unregisters through a PushAlarmManager found
 * by tag. The tutorial and social buttons open a window or a URL, and the back button returns to
 * the recorded previous layer through LobbySceneManager.
 */
using UnityEngine;

public class DeskLayer : MonoBehaviour
{
	public GameObject panelOfOptionDeskOBJ;
	public LobbySceneManager cp_lobbySceneManager;
	public WindowAchivement cp_windowAchivement; 
	public WindowTutorial cp_windowTutorial; 
	
	//-----------------------
	// 설정 스위치
	//-----------------------
	public ToggleSwitch cp_soundSwitch;
	public ToggleSwitch cp_musicSwitch;
	public ToggleSwitch cp_pushAlarmSwitch;
	
	
	/// <summary>
	/// Persists across Show calls, because a Show with None leaves it unchanged; PushedBackButton
	/// navigates to it.
	/// </summary>
	public LobbySceneManager.StateOfLayer previousLayer;

	void Awake()
	{
		// Overwrites any Inspector-assigned value with the object tagged LobbySceneManager.
		cp_lobbySceneManager	= GameObject.FindGameObjectWithTag("LobbySceneManager").GetComponent<LobbySceneManager>();	
	}
	
	void Start()
	{
	}
	
	void Update ()
	{
	}
	
	
	public void Show(LobbySceneManager.StateOfLayer _previousLayer)
	{
		// When is_iPhone5 is false, the option panel's world position is set to y = -140 on every
		// Show.
		if(!MyShared.shared().is_iPhone5)
		{
			this.transform.FindChild("PanelOfOptionDesk").position = new Vector3(0,-140,0);
		}
		//--------------------------
		// 다른 layer 로부터 온경우 
		//--------------------------
		if (_previousLayer != LobbySceneManager.StateOfLayer.None)
		{
			// None means no new origin, so the layer recorded by an earlier Show is kept.
			previousLayer = _previousLayer;
		}
		
		
		
		this.gameObject.SetActive(true);
		
		
		// The switches are refreshed from stored state on each Show, so they reflect changes made
		// while the screen was hidden.
		if( MyShared.shared().isSoundEffectAvailable == true )
		{
			cp_soundSwitch.SetSwitch(true);
		}
		else
		{
			cp_soundSwitch.SetSwitch(false);
		}

		if( MyShared.shared().isSoundBackMusicAvailable == true )
		{
			cp_musicSwitch.SetSwitch(true);
		}
		else
		{
			cp_musicSwitch.SetSwitch(false);
		}

		string pushAlarmToken = FileDataManager.GetPushAlarmToken();
		// The switch shows off only for an empty token string; any other value, including null,
		// shows it on.
		if( pushAlarmToken == string.Empty )
		{
			cp_pushAlarmSwitch.SetSwitch(false);
		}
		else
		{
			cp_pushAlarmSwitch.SetSwitch(true);
		}
	}
	
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
	
	
	
	
	
	
	
	
	
	//-------------------------------------------
	// PushedSoundEffectSwitch
	//-------------------------------------------
	public void PushedSoundEffectSwitch(bool _isOn)
	{
		BBDebug.Log("Sound 스위치 세팅 :"+_isOn);
		
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		
		// Only the shared flag changes here; no sound that is already playing is stopped.
		if( _isOn == true )
		{
			MyShared.shared().isSoundEffectAvailable = true;
		}
		else
		{
			MyShared.shared().isSoundEffectAvailable = false;
		}
	}

	
	//-------------------------------------------
	// PushedMusicSwitch
	//-------------------------------------------
	public void PushedMusicSwitch(bool _isOn)
	{
		BBDebug.Log("Music 스위치 세팅 :"+_isOn);
		
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		
		if( _isOn == true )
		{
			// Returns early when music is already on, so backMusicMainPlay is not started a second
			// time.
			if(MyShared.shared().isSoundBackMusicAvailable == true)
				return;
			
			MyShared.shared().isSoundBackMusicAvailable = true;
			cp_lobbySceneManager.cp_soundManager.backMusicMainPlay();
		}
		else
		{
			// Turning music off always stops it, with no check of the current flag.
			MyShared.shared().isSoundBackMusicAvailable = false;
			cp_lobbySceneManager.cp_soundManager.backMusicStop();
		}
	}

	
	//-------------------------------------------
	// PushedPushAlarmSwitch
	//-------------------------------------------
	public void PushedPushAlarmSwitch(bool _isOn)
	{
		BBDebug.Log("PushAlarm 스위치 세팅 :"+_isOn);
		
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
				
		// This class does not store the push switch state. The next Show reads it back from the
		// stored push token, which the manager's register or unregister calls determine.
		PushAlarmManager pushAlarmManager = GameObject.FindWithTag("PushAlarmManager").GetComponent<PushAlarmManager>();
		
		if( _isOn == true )
		{
			pushAlarmManager.RegistPushAlarm();
		}
		else
		{
			pushAlarmManager.UnRegistPushAlarm();
		}
		
	}

	
	//-------------------------------------------
	// 튜토리얼
	//-------------------------------------------
	public void PushedTutorial()
	{
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		
		// Opens the tutorial window while leaving this options screen active underneath.
		cp_windowTutorial.Show();
	}

	//-------------------------------------------
	// 사회망 페이스북
	//-------------------------------------------
	public void PushedFacebook()
	{
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		
		// The URL comes from DF and is handed to the platform's default handler; the other social
		// buttons follow the same pattern.
		Application.OpenURL(DF.URL_FACEBOOK);
	}

	
	//-------------------------------------------
	// 사회망 트위터
	//-------------------------------------------
	public void PushedTwitter()
	{
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		
		Application.OpenURL(DF.URL_TWITTER);
	}

	//-------------------------------------------
	// 사회망 tumblr
	//-------------------------------------------
	public void PushedTumblr()
	{
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		
		Application.OpenURL(DF.URL_TUMBLR);
	}

	
	//-------------------------------------------------
	// 뒤로 돌아가기 
	//-------------------------------------------------
	public void PushedBackButton()
	{
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		
		//-------------------------------------
		// 새로운 레이어로 갈 경우 이전 레이어를 None으로 초기화한다.
		//-------------------------------------
		cp_lobbySceneManager.currentLayerState = LobbySceneManager.StateOfLayer.None;
		
		// previousLayer itself is not cleared here, so a later Show called with None still returns
		// to the same layer.
		cp_lobbySceneManager.ChangeLayer( previousLayer );
	}
}
