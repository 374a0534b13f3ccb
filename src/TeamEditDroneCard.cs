/*
 * Manages one slot on the team edit screen that holds at most one drone. The slot shows either its
 * add button or the drone's profile image. EquipDrone and UnEquipDrone switch between the two
 * views and raise events. The add and profile presses play a click sound and raise their own
 * events, so the owning screen decides what happens next. SetButtonEnableState greys the add
 * button and switches the card's UIButtonMessage components on or off together.
 */
using UnityEngine;

public class TeamEditDroneCard : MonoBehaviour
{
	public enum TeamKindOf
	{
		AttackTeam,
		DefenseTeam
	}

	public event System.Action<TeamEditDroneCard> WhenEquipedDrone;
	public event System.Action<TeamEditDroneCard> WhenUnEquipedDrone;
	public event System.Action<TeamEditDroneCard> WhenPushAddDroneButton;
	public event System.Action<TeamEditDroneCard> WhenPushProfileButton;


	public GameObject 		buttonOfAddOBJ;
	public UISprite 		cp_droneProfileImage;	
	public bool				isEquiped = false;
	public DroneInfoData	droneData;
	public int 				indexOfCard_Srart1;
	public TeamKindOf		kindOfTeam;
	
	
	private AtlasBoxManager cp_AtlasBoxManager;
	private BBActionManager cp_actionManager;
	private SoundManager	cp_soundManager;
	
	
	void Awake () 
	{
		GameObject atlasBoxManagerOBJ = GameObject.FindGameObjectWithTag("AtlasBoxManager");
		// The lookup tolerates a missing tagged object and leaves the field null. EquipDrone uses
		// it without a check.
		if( atlasBoxManagerOBJ != null )
		{
			cp_AtlasBoxManager = atlasBoxManagerOBJ.GetComponent< AtlasBoxManager >();
		}
		
		cp_actionManager = BBActionManager.shared ();
		
		cp_soundManager = GameObject.FindWithTag("SoundManager").GetComponent< SoundManager >();
	}
	
	void Start()
	{
		// Every card runs this on Start, so a screen with several cards reports the TeamEdit view
		// once per card.
		GoogleAnalyticsManager googleAnalyticsManager = GameObject.FindWithTag( "googleanalytics" ).GetComponent<GoogleAnalyticsManager>();
	
		googleAnalyticsManager.RunGoogleAnalytics(" TeamEdit ");
	}
	
	void Update () 
	{
		
	}



	
	/// <summary>
	/// There is no isEquiped check here. Equipping an occupied slot replaces its data and raises
	/// WhenEquipedDrone again.
	/// </summary>
	public void EquipDrone( DroneInfoData _droneData)
	{
		isEquiped = true;
		droneData = _droneData;
		buttonOfAddOBJ.SetActive(false );
		cp_droneProfileImage.gameObject.SetActive(true);	
		
		cp_AtlasBoxManager.SetDroneProfileImage(droneData.kindOfDrone , droneData.droneLevel, cp_droneProfileImage);
		
		// An event with no subscribers is null, so it is checked before it is invoked.
		if( WhenEquipedDrone != null )
		{
			WhenEquipedDrone(this);
		}
	}
	
	
	public void UnEquipDrone()
	{
		// Unequipping an empty slot does nothing and raises no event.
		if( isEquiped == false )
		{
			return;
		}
		
		isEquiped= false;
		droneData = null;
		buttonOfAddOBJ.SetActive(true );
		cp_droneProfileImage.gameObject.SetActive(false);	
		
		if( WhenUnEquipedDrone != null )
		{
			WhenUnEquipedDrone(this);
		}
	}
	
	
	
	public void SetButtonEnableState( bool _isEnable )
	{
		if( _isEnable == true )
		{
			
			// The tint lasts only 0.001 seconds, so it acts at once. White restores the add
			// button's full colour, and 0.5 grey marks it disabled.
			BBActionForTime fadeOut = cp_actionManager.BBAction_TintTo( buttonOfAddOBJ , 0.001f , 0.0f , new Color( 1.0f , 1.0f , 1.0f , 1.0f ) , BBActionManager.BBActionGraphicType.NGUI );
			fadeOut.RunAction();
			
			// Without includeInactive, GetComponentsInChildren skips inactive children. A button
			// under an object that is hidden at that moment keeps its earlier enabled state.
			UIButtonMessage[] buttonList = this.gameObject.GetComponentsInChildren<UIButtonMessage>();
			foreach( UIButtonMessage button in buttonList )
			{
				button.enabled = true;
			}
		}
		else
		{
			BBActionForTime fadeOut = cp_actionManager.BBAction_TintTo( buttonOfAddOBJ , 0.001f , 0.0f , new Color( 0.5f , 0.5f , 0.5f , 1.0f ) , BBActionManager.BBActionGraphicType.NGUI );
			fadeOut.RunAction();
			
			UIButtonMessage[] buttonList = this.gameObject.GetComponentsInChildren<UIButtonMessage>();
			foreach( UIButtonMessage button in buttonList )
			{
				button.enabled = false;
			}
		}
	}
	
	
	public void PushedAddButton()
	{
		// The click sound plays before the event, so a handler that changes the scene still lets
		// the sound start.
		cp_soundManager.effectButtonClick();
		
		BBDebug.Log( "AddButton Push" );
		
		if( WhenPushAddDroneButton != null )
		{
			WhenPushAddDroneButton(this);
		}
	}
	
	public void PushedProfile()
	{
		cp_soundManager.effectButtonClick();
		
		BBDebug.Log( "Profile Push" );
		
		if( WhenPushProfileButton != null )
		{
			WhenPushProfileButton(this);
		}
	}
}
