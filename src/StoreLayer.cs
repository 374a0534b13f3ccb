/*
 * Runs the lobby's store screen. The first Show builds one card per drone kind in the schema:
 * leader drones go in a single row and the rest in a four-column grid, and each card's profile
 * button opens the matching buy window. Show also remembers which layer to return to, shows the
 * store tutorial once and clears isChangeInfo. Hide saves the player's infos through HttpsManager
 * only if isChangeInfo was set in the meantime, and the back button returns to the remembered
 * layer.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreLayer : MonoBehaviour
{
	public GameObject prefab_droneCard;
	public GameObject prefab_leaderDroneCard;

	public LobbySceneManager cp_lobbySceneManager;

	// 카드들이 붙을 위치
	public GameObject centerOfChildForDroneCards;
	public GameObject centerOfChildForLeaderDroneCards;

	// Popup들..
	public WindowBuyDrone cp_windowBuyDrone;
	public WindowBuyLeaderDrone cp_windowBuyLeaderDrone;
	public TutorialStore cp_tutorialStore;

	// 상태를 저장..
	public LobbySceneManager.StateOfLayer previousLayer = LobbySceneManager.StateOfLayer.MissionLayer;
	/// <summary>
	/// Show clears this flag; if it is true at Hide, the infos are saved once and the flag is
	/// cleared again.
	/// </summary>
	public bool isChangeInfo;

	private HttpsManager cp_httpsManager;
	private List<DroneCard> arrayOfDroneCards = new List<DroneCard>();
	private List<LeaderDroneCard> arrayOfLeaderDroneCards = new List<LeaderDroneCard>();

	void Awake()
	{
		cp_lobbySceneManager = GameObject.FindGameObjectWithTag("LobbySceneManager").GetComponent<LobbySceneManager>();
		cp_httpsManager = GameObject.FindGameObjectWithTag("HttpsManager").GetComponent<HttpsManager>();
	}

	// 스키마에 있는 드론종류마다 카드를 한장씩 만든다. 리더드론은 리더카드로..
	void CreateStoreCards()
	{
		// Steps through every enum value from Photon1_Lumicact to DarkSpace10_Leader_Crux as
		// integers; values for which the schema gives null are skipped.
		for (int i = (int)GlobalConfig.DroneKindOf.Photon1_Lumicact; i <= (int)GlobalConfig.DroneKindOf.DarkSpace10_Leader_Crux; i++)
		{
			DroneInfoData droneData = SchemaFileManager.GetDroneInfoData((GlobalConfig.DroneKindOf)i, 1, 0);
			if (droneData == null)
			{
				continue;
			}

			if (droneData.rank == GlobalConfig.DroneRankKindOf.Leader)
			{
				GameObject obj = Instantiate(prefab_leaderDroneCard) as GameObject;
				obj.name = droneData.kindOfDrone.ToString();
				obj.transform.parent = centerOfChildForLeaderDroneCards.transform;
				// Leader cards line up 120 units apart, so the third card sits at x 240.
				obj.transform.localPosition = new Vector3(arrayOfLeaderDroneCards.Count * 120, 0, -1);
				LeaderDroneCard leaderCard = obj.GetComponent<LeaderDroneCard>();
				leaderCard.WhenPushedLeaderDroneProfileButton += Event_WhenPushedLeaderDroneProfileButton;
				leaderCard.InitLeaderDroneCard(droneData);
				arrayOfLeaderDroneCards.Add(leaderCard);
			}
			else
			{
				GameObject obj = Instantiate(prefab_droneCard) as GameObject;
				obj.name = droneData.kindOfDrone.ToString();
				obj.transform.parent = centerOfChildForDroneCards.transform;
				// Regular cards go four to a row, 150 apart across and 180 apart down; the sixth
				// card (index 5) lands in column 1, row 1, at (150, -180).
				obj.transform.localPosition = new Vector3((arrayOfDroneCards.Count % 4) * 150, -(arrayOfDroneCards.Count / 4) * 180, -1);
				DroneCard card = obj.GetComponent<DroneCard>();
				card.WhenPushedDroneProfileButton += Event_WhenPushedDroneProfileButton;
				card.InitDroneCard(droneData);
				arrayOfDroneCards.Add(card);
			}
		}
	}

	// 구매한 리더드론과 겹치지 않도록 새 드론정보로 카드를 다시 세팅한다
	public void SettingLeaderDroneCards()
	{
		foreach (LeaderDroneCard leaderCard in arrayOfLeaderDroneCards)
		{
			// Reads the schema again with the same arguments used at creation, and re-inits each
			// existing card in place without rebuilding it.
			leaderCard.InitLeaderDroneCard(SchemaFileManager.GetDroneInfoData(leaderCard.kindOfDrone, 1, 0));
		}
	}

	//--------------------------------------------
	// 화면 이동..
	public void Show(LobbySceneManager.StateOfLayer _previousLayer)
	{
		// Passing None keeps the return layer stored earlier, which is MissionLayer at first.
		if (_previousLayer != LobbySceneManager.StateOfLayer.None)
		{
			previousLayer = _previousLayer;
		}

		isChangeInfo = false;

		this.gameObject.SetActive(true);

		// 튜토리얼..
		if (!FileDataManager.GetHaveBeenSeeUITutorialStore())
		{
			cp_tutorialStore.Show();
			FileDataManager.SetUITutorialStore();
		}

		// Cards are built on a Show that finds no regular cards in the list.
		if (arrayOfDroneCards.Count == 0)
		{
			CreateStoreCards();
		}
	}

	public void Hide()
	{
		if (isChangeInfo)
		{
			cp_httpsManager.SaveMyInfos(null);
			isChangeInfo = false;
		}

		this.gameObject.SetActive(false);
	}

	public void PushedBackButton()
	{
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();

		cp_lobbySceneManager.currentLayerState = LobbySceneManager.StateOfLayer.None;
		cp_lobbySceneManager.ChangeLayer(previousLayer);
	}

	void Event_WhenPushedDroneProfileButton(DroneCard _droneCard)
	{
		BBDebug.Log("STORE DRONE CARD PROFILE 버튼을 눌렀을때... : " + _droneCard.kindOfDrone);

		// Show runs before InitBuyDroneWindow, so the window is already active when it is filled.
		cp_windowBuyDrone.Show();
		cp_windowBuyDrone.InitBuyDroneWindow(_droneCard);
	}

	void Event_WhenPushedLeaderDroneProfileButton(LeaderDroneCard _leaderDroneCard)
	{
		BBDebug.Log("STORE LEADER DRONE CARD PROFILE 버튼을 눌렀을때... : " + _leaderDroneCard.kindOfDrone);

		cp_windowBuyLeaderDrone.Show();
		cp_windowBuyLeaderDrone.InitBuyLeaderDroneWindow(_leaderDroneCard);
	}
}
