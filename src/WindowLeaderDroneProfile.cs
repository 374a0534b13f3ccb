/*
 * Shows the details of one leader unit in a popup and reports the player's first leader choice to
 * the server. InitLeaderDroneProfileWindow stores the chosen kind and fills the widgets from
 * schema data. Show only activates and animates the popup, so Init must run first.
 * PushedSelectButton reads the stored kind again, looks up the same schema record and sends it. A
 * blocking loading overlay stays up until the server callback, which updates local save data only
 * on success and always closes the overlay.
 */
using UnityEngine;

public class WindowLeaderDroneProfile : MonoBehaviour
{
	//인스펙터에서 연결
	public GameObject prefab_FirstUserRewardPanel;
	/// <summary>
	/// The inner panel that the open animation scales; the component's own gameObject is what Show
	/// and Hide switch on and off.
	/// </summary>
	public GameObject panelLeaderDroneProfileWindowOBJ;
	public UISprite cp_leaderDroneFullshot;
	public UISprite cp_raceTypeMarkIcon; 
	public UILabel cp_labelOfAp; 
	public UILabel cp_labelOfAtk; 
	public UILabel cp_labelOfDef;
	public UILabel cp_labelOfName;
	public UISprite cp_weaponIcon;
	
	//기타 참조(기타 매니저)
	public GlobalConfig.DroneKindOf kindOfSelectedDrone; 
	/// <summary>
	/// Filled in by tag lookup in Awake, so any inspector value is replaced at startup.
	/// </summary>
	public LobbySceneManager cp_lobbySceneManager;
	/// <summary>
	/// Resolved in Awake; if no object carries the tag, GetComponent is called on null and Awake
	/// throws.
	/// </summary>
	SoundManager cp_soundManager;
	/// <summary>
	/// Taken from the shared singleton rather than from a scene object.
	/// </summary>
	BBActionManager cp_ActionManager;	
	/// <summary>
	/// Overwritten in Awake, like cp_lobbySceneManager and cp_httpsManager.
	/// </summary>
	public AtlasBoxManager cp_atlasBoxManager;  
	public HttpsManager cp_httpsManager;
	
	/// <summary>
	/// Every lookup here needs its tagged object to be present when the popup wakes, or later calls
	/// on these fields fail.
	/// </summary>
	void Awake()
	{	
		//사운드매니져 
		cp_soundManager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
		
		//액션매니져 참조 
		cp_ActionManager = BBActionManager.shared();
		
		//아틀라스박스매니져 참조 
		cp_atlasBoxManager = GameObject.FindGameObjectWithTag("AtlasBoxManager").GetComponent<AtlasBoxManager>();	
		
		//HttpsManager 참조
		cp_httpsManager = GameObject.FindGameObjectWithTag("HttpsManager").GetComponent<HttpsManager>();
		
		//lobbySceneManager 참조 
		cp_lobbySceneManager = GameObject.FindGameObjectWithTag("LobbySceneManager").GetComponent<LobbySceneManager>();
	}
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//드론정보 셋팅하기와 Show 는 별개이다. 
	public void InitLeaderDroneProfileWindow( GlobalConfig.DroneKindOf _kindOfDrone )
	{	
		//-정보저장 
		this.kindOfSelectedDrone = _kindOfDrone;
		
		//-풀샷
		cp_atlasBoxManager.SetLeaderDroneFullshotImage(_kindOfDrone, 
		                                               1, 
		                                               GlobalConfig.SkinKindOf.Skin1, 
		                                               cp_leaderDroneFullshot);
		// Resizes the sprite to the size of its atlas image; the multiply by 1f that follows keeps
		// that size unchanged.
		cp_leaderDroneFullshot.MakePixelPerfect();
		cp_leaderDroneFullshot.transform.localScale
			= cp_leaderDroneFullshot.transform.localScale*1f; 
		
		//-능력치 표시 
		DroneInfoData schemaLeaderDroneInfo = 
			SchemaFileManager.GetDroneInfoData(this.kindOfSelectedDrone,
			                                   1,
			                                   0);
		// The AP label shows the schema's life value; the lookup arguments match those in
		// PushedSelectButton, so the stats shown belong to the record that is sent.
		cp_labelOfAp.text = schemaLeaderDroneInfo.life.ToString();
		cp_labelOfAtk.text = schemaLeaderDroneInfo.dmg.ToString();
		cp_labelOfDef.text = schemaLeaderDroneInfo.def.ToString();
		cp_labelOfName.text = schemaLeaderDroneInfo.displayName;
		
		//-종족마크 부여 
		if(schemaLeaderDroneInfo.kindOfRace == GlobalConfig.DroneRaceKindOf.Photon) 
		{
			// This chain has no else branch, so a race not listed here keeps whatever mark sprite
			// an earlier Init set.
			cp_raceTypeMarkIcon.spriteName = "photon_leader_mark_icon"; 
		}
		else if(schemaLeaderDroneInfo.kindOfRace == GlobalConfig.DroneRaceKindOf.Graviton) 
		{
			cp_raceTypeMarkIcon.spriteName = "graviton_leader_mark_icon"; 
		}
		else if(schemaLeaderDroneInfo.kindOfRace == GlobalConfig.DroneRaceKindOf.Gluon) 
		{
			cp_raceTypeMarkIcon.spriteName = "gluon_leader_mark_icon"; 
		}		
		else if(schemaLeaderDroneInfo.kindOfRace == GlobalConfig.DroneRaceKindOf.Boson) 
		{
			cp_raceTypeMarkIcon.spriteName = "boson_leader_mark_icon"; 
		}				
		else if(schemaLeaderDroneInfo.kindOfRace == GlobalConfig.DroneRaceKindOf.DarkSpace) 
		{
			cp_raceTypeMarkIcon.spriteName = "dark_space_leader_mark_icon"; 
		}
		
		//-무기아이콘 출력 
		if(schemaLeaderDroneInfo.wp_id == GlobalConfig.WeaponKindOf.BeamGun)
		{
			// Unmatched weapon kinds keep the previous icon, as with the race mark.
			cp_weaponIcon.spriteName = "beam_gun"; 
		}
		else if(schemaLeaderDroneInfo.wp_id == GlobalConfig.WeaponKindOf.RedEnergy)
		{
			cp_weaponIcon.spriteName = "red_energy"; 
		}		
		else if(schemaLeaderDroneInfo.wp_id == GlobalConfig.WeaponKindOf.BlackEnergy)
		{
			cp_weaponIcon.spriteName = "black_energy"; 
		}
		else if(schemaLeaderDroneInfo.wp_id == GlobalConfig.WeaponKindOf.FollowMissile)
		{
			// FollowMissile uses the "glued_missile" sprite, so the sprite name does not follow
			// the enum name here.
			cp_weaponIcon.spriteName = "glued_missile"; 
		}	
		else if(schemaLeaderDroneInfo.wp_id == GlobalConfig.WeaponKindOf.Hammer)
		{
			cp_weaponIcon.spriteName = "hammer"; 
		}
		else if(schemaLeaderDroneInfo.wp_id == GlobalConfig.WeaponKindOf.IonCanon)
		{
			cp_weaponIcon.spriteName = "ion_cannon"; 
		}
		else if(schemaLeaderDroneInfo.wp_id == GlobalConfig.WeaponKindOf.LightningStrike)
		{
			cp_weaponIcon.spriteName = "lightning_strike"; 
		}
		else if(schemaLeaderDroneInfo.wp_id == GlobalConfig.WeaponKindOf.Missile)
		{
			cp_weaponIcon.spriteName = "missile"; 
		}
		else if(schemaLeaderDroneInfo.wp_id == GlobalConfig.WeaponKindOf.RailGun)
		{
			cp_weaponIcon.spriteName = "railgun"; 
		}		
		else if(schemaLeaderDroneInfo.wp_id == GlobalConfig.WeaponKindOf.Sword)
		{
			cp_weaponIcon.spriteName = "sword"; 
		}
	}
	
	/// <summary>
	/// Filling in the data and showing the popup are separate steps, so callers must run
	/// InitLeaderDroneProfileWindow before Show.
	/// </summary>
	public void Show()
	{
		this.gameObject.SetActive(true);
		
		//팝업 오픈 효과 
		cp_soundManager.effectPopupOpen();
		
		//팝업 등장 액션 
		panelLeaderDroneProfileWindowOBJ.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		// The panel starts at half size and bounces up to full size over 0.4 seconds; the scale is
		// reset on every Show, so a popup hidden mid-animation still opens from half size.
		BBActionForTime popupShowActionForPanel = 
			cp_ActionManager.BBAction_ScaleTo(panelLeaderDroneProfileWindowOBJ,
			                                  0.4f, 
			                                  0,
			                                  new Vector3(1.0f, 1.0f, 1),
			                                  Holoville.HOTween.EaseType.EaseOutBounce);
		// The action is only built by BBAction_ScaleTo and does not play until RunAction is
		// called.
		popupShowActionForPanel.RunAction();
	}
	
	/// <summary>
	/// Only deactivates the popup; kindOfSelectedDrone and the widgets keep their values until the
	/// next Init.
	/// </summary>
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
	
	//윈도우를 닫는 버튼을 눌렀다!! 
	public void PushedCloseButton()
	{
		// Closing sends nothing to the server and leaves saved data unchanged.
		cp_soundManager.effectButtonClick();
		
		Hide();
	}
	
	//리더드론 선택이 완료되었다!! 
	//서버에 이는 내용을 보내자!!! 
	//확신해도 됨!!! ->  하지만 서버성공 실패 유무 꼭 판단해야함 
	public void PushedSelectButton()
	{	
		// Uses the kind stored by the last InitLeaderDroneProfileWindow call; without that call
		// the field keeps its inspector value.
		cp_soundManager.effectButtonClick();
		
		BBDebug.Log("유저가 사용하게될 리더드론 선택함 : " + kindOfSelectedDrone);
		
		//선택한 리더드론의 정보
		DroneInfoData schemaLeaderDroneInfo 
			= SchemaFileManager.GetDroneInfoData( this.kindOfSelectedDrone,
		                                        1,
		                                        0);

		//---------------------------------
		//서버의 반응을 기다림.					
		//---------------------------------
		BBUtilManager.StartLoadingBlocking(TextLocalManager.GetText("WaitingServerResponse"));		
		
		//통신 시작 
		cp_httpsManager.FirstLeaderDroneSelect(schemaLeaderDroneInfo.uuid, 
		                                       schemaLeaderDroneInfo.kindOfDrone, 
		                                       schemaLeaderDroneInfo.kindOfRace,
		                                       delegate(bool isSuccess) {
			                                      	// Runs when the server answers; both branches fall
			                                      	// through to EndLoadingBlocking, so the loading
			                                      	// overlay started above always closes.
			                                      	if(isSuccess == true)
			                                         {
				                                       //로컬에 세이브 
				                                        FileDataManager.AddNewHaveLeaderDrone(schemaLeaderDroneInfo);	
				                                        
				                                        //공격,방어덱에 창착  
				                                        FileDataManager.AttackTeamEdit_EquipLeaderDrone(schemaLeaderDroneInfo.uuid,
				                                                                                        true);
				                                        // The same uuid goes into both teams, so the chosen
				                                        // leader is the leader for attack and for defense.
				                                        FileDataManager.DefenseTeamEdit_EquipLeaderDrone(schemaLeaderDroneInfo.uuid,
				                                        																true);

				                                        // On success, the local save happens before the
				                                        // layer change, so the mission screen opens with the
				                                        // new leader already stored.
				                                        BBDebug.Log("처음으로 리더드론선택했음을 Server로 알리는 과정 성공");
				                                        
				                                        //보고있는 팝업 닫고,-> 임무팝업으로 화면전환 
				                                        cp_lobbySceneManager.ChangeLayer(LobbySceneManager.StateOfLayer.MissionLayer);
				                                        
				                                        //지정드론 소유시킴 
				                                        DroneInfoData starterDrone 
				                                        = SchemaFileManager.GetDroneInfoData(GlobalConfig.DroneKindOf.Photon4_Phantom, 
				                                                                             1,
				                                                                             0);
				                                        // The Photon4_Phantom starter is granted after the
				                                        // layer change, using the same schema lookup
				                                        // arguments as the leader.
				                                        FileDataManager.AddNewHaveDrone(starterDrone);
				                                        
				                                        //공격팀을 꾸림
																						FileDataManager.AttackTeamEdit_AutoEquipDrone_IfEmptyPlace(starterDrone.uuid);

				                                        // The popup is hidden only at the end of the success
				                                        // path.
				                                        Hide();						                                        

				                                      }
			                                      	else
			                                      	{
				                                        // On failure nothing is saved and the popup stays
				                                        // open, so the player can press select again.
				                                        BBDebug.Log("처음으로 리더드론선택했음을 Server로 알리는 과정에서 에러발생");
				                                        
				                                        //Toast메시지 출력 
				                                        BBUtilManager.ShowToastMessage(TextLocalManager.GetText("ServerFailFirstLeaderDrnChoice"));
				                                      }
				                                      	
					                                      //로딩 닫기 
					                                      BBUtilManager.EndLoadingBlocking();		
		                                      });
	}
	
}
