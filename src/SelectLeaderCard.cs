/*
 * Drives one card in the leader-drone selection window, switching its backgrounds, buttons,
 * portrait and stat labels among three states. Awake finds the shared atlas and sound managers by
 * tag, and InitSelectLeaderCard stores the drone data and applies a state. The two button handlers
 * either report the choice back to the owning window or send the lobby to its store layer.
 */
using UnityEngine;

public class SelectLeaderCard : MonoBehaviour {
	/// <summary>
	/// AvilableButNotSelected is 0, so a newly added card holds it until ChangeState runs.
	/// </summary>
	public enum StateOfSelectLeaderCard {
		AvilableButNotSelected = 0,
		MustBuy,
		Selected,
	};
	
	public GameObject 	buttonOfBuyOBJ;
	public GameObject	buttonOfSelectOBJ;
	public UISprite		cp_fullshotProfileSprite;
	public GameObject	leaderAvailableBackImageOBJ;
	public GameObject 	leaderBuyBackImageOBJ;
	public UILabel		cp_labelOfAP;
	public UILabel		cp_labelOfAttack;
	public UILabel		cp_labelOfDefense;
	
	public WindowLeaderDroneSelect 				cp_windowLeaderDroneSelect;
	
	public StateOfSelectLeaderCard				stateOfCurrent;
	public DroneInfoData						leaderDroneData;
	
	private AtlasBoxManager 					cp_atlasBoxManager;
	private SoundManager						cp_soundManager;
	
	/////// INIT RESET /////////////////////////////////
	// Use this for initialization
	void Awake () {
		// Both lookups need a tagged object in the scene. If FindGameObjectWithTag finds none it
		// returns null, and the following GetComponent call throws.
		GameObject atlasManagerOBJ = GameObject.FindGameObjectWithTag("AtlasBoxManager");
		cp_atlasBoxManager = atlasManagerOBJ.GetComponent<AtlasBoxManager>();
		
		cp_soundManager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();	
	}
	
	public void InitSelectLeaderCard ( DroneInfoData _leaderDroneData,
			StateOfSelectLeaderCard _state )
	{
		// The data must be stored before ChangeState, because both visible states read it
		// immediately.
		leaderDroneData = _leaderDroneData;
				
		ChangeState(_state);
	}
	
	/// <summary>
	/// Each branch sets the active flag of all eight controlled objects, so visibility depends only
	/// on the last state passed in.
	/// </summary>
	public void ChangeState (StateOfSelectLeaderCard _state) {
		stateOfCurrent = _state;
		
		if ( stateOfCurrent == StateOfSelectLeaderCard.AvilableButNotSelected )
		{
			// 사용 가능하지만 선택되지 않은상태
			leaderAvailableBackImageOBJ.SetActive(true);
			cp_fullshotProfileSprite.gameObject.SetActive(true);
			buttonOfSelectOBJ.SetActive(true);
			buttonOfBuyOBJ.SetActive(false);
			leaderBuyBackImageOBJ.SetActive(false);
			
			cp_labelOfAP.gameObject.SetActive(true);
			cp_labelOfAttack.gameObject.SetActive(true);
			cp_labelOfDefense.gameObject.SetActive(true);
									
			// 진영의 풀샷 프로필 불러준다
			cp_atlasBoxManager.SetLeaderDroneFullshotImage (
				leaderDroneData.kindOfDrone,
				leaderDroneData.droneLevel,
				leaderDroneData.selectedSkinKindOf,
				cp_fullshotProfileSprite
				);
			// MakePixelPerfect sizes the sprite to the image just assigned, and the 0.7 factor is
			// applied after it. A 200 by 300 pixel image therefore shows at 140 by 210, and
			// calling this again does not shrink it further.
			cp_fullshotProfileSprite.MakePixelPerfect();
			cp_fullshotProfileSprite.transform.localScale = cp_fullshotProfileSprite.transform.localScale * 0.7f;

			cp_labelOfAP.text = leaderDroneData.life.ToString();
			cp_labelOfAttack.text = leaderDroneData.dmg.ToString();
			cp_labelOfDefense.text = leaderDroneData.def.ToString();
		}
		else if ( stateOfCurrent == StateOfSelectLeaderCard.MustBuy )
		{
			// 사용 가능하지 않은상태 사야한다
			buttonOfBuyOBJ.SetActive(true);
			leaderBuyBackImageOBJ.SetActive(true);
			leaderAvailableBackImageOBJ.SetActive(false);
			// The buy state hides the portrait and stats without touching their sprite or text, so
			// leaderDroneData is not read here.
			cp_fullshotProfileSprite.gameObject.SetActive(false);
			buttonOfSelectOBJ.SetActive(false);
			
			cp_labelOfAP.gameObject.SetActive(false);
			cp_labelOfAttack.gameObject.SetActive(false);
			cp_labelOfDefense.gameObject.SetActive(false);	
		}
		else if ( stateOfCurrent == StateOfSelectLeaderCard.Selected )
		{
			// 현재 선택되어진 리더드론
			leaderAvailableBackImageOBJ.SetActive(true);
			cp_fullshotProfileSprite.gameObject.SetActive(true);
			
			cp_labelOfAP.gameObject.SetActive(true);
			cp_labelOfAttack.gameObject.SetActive(true);
			cp_labelOfDefense.gameObject.SetActive(true);
			
			// The only difference from the available state is that the select button is also
			// hidden.
			buttonOfSelectOBJ.SetActive(false);
			buttonOfBuyOBJ.SetActive(false);
			leaderBuyBackImageOBJ.SetActive(false);

			// 진영의 풀샷 프로필 불러준다
			cp_atlasBoxManager.SetLeaderDroneFullshotImage (
				leaderDroneData.kindOfDrone,
				leaderDroneData.droneLevel,
				leaderDroneData.selectedSkinKindOf,
				cp_fullshotProfileSprite
				);
			cp_fullshotProfileSprite.MakePixelPerfect();
			cp_fullshotProfileSprite.transform.localScale = cp_fullshotProfileSprite.transform.localScale * 0.7f;
		
		
			cp_labelOfAP.text = leaderDroneData.life.ToString();
			cp_labelOfAttack.text = leaderDroneData.dmg.ToString();
			cp_labelOfDefense.text = leaderDroneData.def.ToString();
		}
	}
	
	//////////////// OPERATION ///////////////////////////////////////////////////////
	public void PushedSelect ()
	{
		cp_soundManager.effectButtonClick();
		
		// The window is told which card was pressed first, and only then rebuilds the cards.
		cp_windowLeaderDroneSelect.Callback_WhenSelectLEaderCardSelectButton(this);
		cp_windowLeaderDroneSelect.SettingLeaderDroneSelectCards();
	}
	
	public void PushedBuy ()
	{
		cp_soundManager.effectButtonClick();
		// 상점으로 ㄱㄱ
		GameObject lobbySceneOBJ = GameObject.FindGameObjectWithTag("LobbySceneManager");
		// Without a tagged lobby manager, a press only plays the click sound.
		if ( lobbySceneOBJ != null )
		{
			LobbySceneManager lobbySceneManager = lobbySceneOBJ.GetComponent<LobbySceneManager>();
			lobbySceneManager.ChangeLayer (
				LobbySceneManager.StateOfLayer.StoreLayer
				);
		}
	}
}
