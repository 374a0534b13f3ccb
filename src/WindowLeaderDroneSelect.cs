/*
 * Fills a pop-up window's five leader cards from the player's saved leader drones and handles its
 * buttons. Show activates the window, rebuilds the cards and plays a scale-in animation on the
 * panel. Each card is marked Selected when its drone's UUID matches the one stored for the team in
 * kindOfTeam. When a card's select button reports back, the drone's UUID is saved through that
 * team's equip call and listeners are told. Closing tells listeners first and then deactivates the
 * window.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindowLeaderDroneSelect : MonoBehaviour {

	public enum KindOfTeam
	{
		Attack,
		Defense
	}
	
	/// <summary>
	/// Chooses which stored UUID marks the selected card and which team's equip call a pick is
	/// saved through.
	/// </summary>
	public KindOfTeam kindOfTeam;

	public event System.Action WhenPushedCloseButton;
	public event System.Action WhenSelectLeaderCardSelectButtonPushed;

	public GameObject panelPopWindowOBJ;

	public SelectLeaderCard cp_selectLeaderCard1;
	public SelectLeaderCard cp_selectLeaderCard2;
	public SelectLeaderCard cp_selectLeaderCard3;
	public SelectLeaderCard cp_selectLeaderCard4;
	public SelectLeaderCard cp_selectLeaderCard5;

	private BBActionManager cp_ActionManager;
	private SoundManager cp_soundManager;


	void Awake()
	{
		cp_ActionManager = BBActionManager.shared();
		GameObject soundManagerOBJ = GameObject.FindWithTag("SoundManager");
		cp_soundManager = soundManagerOBJ.GetComponent<SoundManager>();
	}

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void SettingLeaderDroneSelectCards()
	{
		// Every card is reset to MustBuy first, so slots past the number of owned drones keep that
		// state; with three owned drones, cards 4 and 5 stay MustBuy.
		cp_selectLeaderCard1.ChangeState(SelectLeaderCard.StateOfSelectLeaderCard.MustBuy);
		cp_selectLeaderCard2.ChangeState(SelectLeaderCard.StateOfSelectLeaderCard.MustBuy);
		cp_selectLeaderCard3.ChangeState(SelectLeaderCard.StateOfSelectLeaderCard.MustBuy);
		cp_selectLeaderCard4.ChangeState(SelectLeaderCard.StateOfSelectLeaderCard.MustBuy);
		cp_selectLeaderCard5.ChangeState(SelectLeaderCard.StateOfSelectLeaderCard.MustBuy);

		PlayerInfoData playerInfoData = FileDataManager.GetPlayerUserInfoData();

		List<DroneInfoData> list_DroneInfoAll = FileDataManager.GetHaveLeaderDroneInfoAll_FormLeaderDroneData();

		// List position i picks the card, so only the first five entries are shown and any entry
		// at index 5 or above gets no card.
		for(int i=0; i<list_DroneInfoAll.Count; i++)
		{
			DroneInfoData droneInfoData = list_DroneInfoAll[i];
			string selectedUUID = string.Empty;

			if(kindOfTeam == KindOfTeam.Attack)
			{
				selectedUUID = playerInfoData.uuidOfSelectedAttakLeaderDrone;
			}
			else
			{
				selectedUUID = playerInfoData.uuidOfSelectedDefenseLeaderDrone;
			}

			// Every card whose drone UUID equals the stored one is set to Selected; all others are
			// set to AvilableButNotSelected.
			if(selectedUUID == droneInfoData.uuid)
			{
				if(i == 0)
				{
					cp_selectLeaderCard1.InitSelectLeaderCard(droneInfoData, SelectLeaderCard.StateOfSelectLeaderCard.Selected);
				}
				else if(i == 1)
				{
					cp_selectLeaderCard2.InitSelectLeaderCard(droneInfoData, SelectLeaderCard.StateOfSelectLeaderCard.Selected);
				}
				else if(i == 2)
				{
					cp_selectLeaderCard3.InitSelectLeaderCard(droneInfoData, SelectLeaderCard.StateOfSelectLeaderCard.Selected);
				}
				else if(i == 3)
				{
					cp_selectLeaderCard4.InitSelectLeaderCard(droneInfoData, SelectLeaderCard.StateOfSelectLeaderCard.Selected);
				}
				else if(i == 4)
				{
					cp_selectLeaderCard5.InitSelectLeaderCard(droneInfoData, SelectLeaderCard.StateOfSelectLeaderCard.Selected);
				}
			}
			else
			{
				if(i == 0)
				{
					cp_selectLeaderCard1.InitSelectLeaderCard(droneInfoData, SelectLeaderCard.StateOfSelectLeaderCard.AvilableButNotSelected);
				}
				else if(i == 1)
				{
					cp_selectLeaderCard2.InitSelectLeaderCard(droneInfoData, SelectLeaderCard.StateOfSelectLeaderCard.AvilableButNotSelected);
				}
				else if(i == 2)
				{
					cp_selectLeaderCard3.InitSelectLeaderCard(droneInfoData, SelectLeaderCard.StateOfSelectLeaderCard.AvilableButNotSelected);
				}
				else if(i == 3)
				{
					cp_selectLeaderCard4.InitSelectLeaderCard(droneInfoData, SelectLeaderCard.StateOfSelectLeaderCard.AvilableButNotSelected);
				}
				else if(i == 4)
				{
					cp_selectLeaderCard5.InitSelectLeaderCard(droneInfoData, SelectLeaderCard.StateOfSelectLeaderCard.AvilableButNotSelected);
				}
			}
		}
	}

	public void Show()
	{
		this.gameObject.SetActive(true);

		SettingLeaderDroneSelectCards();

		// The panel is set to half scale first so the tween below always starts from 0.5 and grows
		// to full size over 0.4 seconds, overshooting with EaseOutBack.
		panelPopWindowOBJ.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		
		BBActionForTime myAction = cp_ActionManager.BBAction_ScaleTo(panelPopWindowOBJ, 0.4f, 0f, new Vector3(1f, 1f, 1f), Holoville.HOTween.EaseType.EaseOutBack );
		
		myAction.RunAction();
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	public void PushedCloseButton()
	{
		cp_soundManager.effectButtonClick();

		// Listeners run while the window is still active; Hide only comes after they return.
		if(this.WhenPushedCloseButton != null)
			this.WhenPushedCloseButton();

		Hide();
	}

	/// <summary>
	/// Takes the card whose select button was pushed and saves its drone's UUID for the current
	/// team. The cards are not rebuilt here, and only the next Show reloads them from saved data.
	/// </summary>
	public void Callback_WhenSelectLEaderCardSelectButton(SelectLeaderCard _selectLeaderCard)
	{
		// 여기에서 선택 처리를 마무리한다.

		if(kindOfTeam == KindOfTeam.Attack)
		{
			FileDataManager.AttackTeamEdit_EquipLeaderDrone(_selectLeaderCard.leaderDroneData.uuid, true);
		}
		else if(kindOfTeam == KindOfTeam.Defense)
		{
			FileDataManager.DefenseTeamEdit_EquipLeaderDrone(_selectLeaderCard.leaderDroneData.uuid, true);
		}




		// Raised after the save call returns, and it fires even if kindOfTeam matched neither
		// branch.
		if(this.WhenSelectLeaderCardSelectButtonPushed != null)
			this.WhenSelectLeaderCardSelectButtonPushed();

	}


}
