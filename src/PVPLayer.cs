/*
 * PVP layer of the lobby. It shows the remaining patrol count and gets the opponent list from
 * HttpsManager, building one cell per opponent under a container. A cell's battle button leads
 * back here to start a PVP game. The patrol button spends one saved patrol and fetches a new list,
 * or opens the purchase window when no patrols remain. Awake replaces cp_lobbySceneManager with
 * the object found by tag.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVPLayer : MonoBehaviour
{
	public GameObject prefab_pvpUserCell;

	public LobbySceneManager cp_lobbySceneManager;

	public GameObject panelOfPVP;
	public GameObject centerOfChildForPVPUserCells;
	public UILabel cp_labelOfRemainPatrolCount;

	// Popup들..
	public WindowRankingBoard cp_windowRankingboard;
	public WindowUsePatrolPop cp_windowUsePatrolPop;

	private HttpsManager cp_httpsManager;
	/// <summary>
	/// The layer keeps its live cells so that each refresh can destroy them before building new
	/// ones.
	/// </summary>
	private List<PVPUserCell> arrayOfPVPUserCells = new List<PVPUserCell>();

	void Awake()
	{
		cp_lobbySceneManager = GameObject.FindGameObjectWithTag("LobbySceneManager").GetComponent<LobbySceneManager>();
		cp_httpsManager = GameObject.FindGameObjectWithTag("HttpsManager").GetComponent<HttpsManager>();
	}

	public void Show(LobbySceneManager.StateOfLayer _previousLayer)
	{
		this.gameObject.SetActive(true);
		panelOfPVP.SetActive(true);

		ResetCurrentRemainPatrolCount();
		ShowAllPVPUserInfoList();
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	// 남은 정찰횟수를 보여준다
	public void ResetCurrentRemainPatrolCount()
	{
		cp_labelOfRemainPatrolCount.text = FileDataManager.GetPatrolRemainCount().ToString();
	}

	// 서버로부터 PVP 상대목록을 받아서 셀들을 다시 만든다
	public void ShowAllPVPUserInfoList()
	{
		// The old cells are destroyed before the request, so the list is empty while waiting and
		// stays empty if the request fails.
		foreach (PVPUserCell cell in arrayOfPVPUserCells)
		{
			Destroy(cell.gameObject);
		}
		arrayOfPVPUserCells.Clear();

		// The screen stays locked until the callback runs; both branches end the loading block.
		BBUtilManager.StartLoadingBlocking(TextLocalManager.GetText("WaitingServerResponse"));
		cp_httpsManager.LoadPVPUserInfos((List<HttpsReturnValue_LoadPVPUserInfos> _arrayOfPVPUserInfos, bool isSuccess) =>
		{
			if (isSuccess == true)
			{
				for (int i = 0; i < _arrayOfPVPUserInfos.Count; i++)
				{
					GameObject cellOBJ = Instantiate(prefab_pvpUserCell) as GameObject;
					cellOBJ.transform.parent = centerOfChildForPVPUserCells.transform;
					// Rows are placed 120 units apart going down, so i=2 sits at y -240. z -1 puts
					// them in front of the container.
					cellOBJ.transform.localPosition = new Vector3(0, -(120 * i), -1);

					PVPUserCell cell = cellOBJ.GetComponent<PVPUserCell>();
					cell.InitPVPUserCell(_arrayOfPVPUserInfos[i]);
					// The handler is attached to each new cell, and those cells are destroyed on
					// the next refresh.
					cell.WhenPushedBattleButton += Event_WhenPushedBattleButton;
					arrayOfPVPUserCells.Add(cell);
				}
			}
			else
			{
				BBUtilManager.ShowToastMessage(TextLocalManager.GetText("ServerWorkFail"));
			}
			BBUtilManager.EndLoadingBlocking();
		});
	}

	// 정찰 : 정찰횟수 하나를 써서 새 상대목록을 받는다. 다 썼으면 배터리로 정찰횟수를 사는 창을 띄운다
	public void PushedPatrolButton()
	{
		cp_lobbySceneManager.cp_soundManager.effectReconButtonClick();

		int remainPatrolCount = FileDataManager.GetPatrolRemainCount();
		// Checked before the decrement, so the saved count never drops below zero on this path.
		if (remainPatrolCount <= 0)
		{
			cp_windowUsePatrolPop.Show();
			return;
		}

		// The patrol is spent and saved before the request, whether or not the server answers.
		FileDataManager.SetPatrolRemainCount(remainPatrolCount - 1);
		ResetCurrentRemainPatrolCount();
		ShowAllPVPUserInfoList();
	}

	// 상대를 골라 PVP 전투를 시작한다
	void Event_WhenPushedBattleButton(PVPUserCell _cell)
	{
		cp_lobbySceneManager.cp_soundManager.effectBattleButtonClick();
		BBDebug.Log("PVP 상대 선택 : " + _cell.pvpUserInfo.pvp_id);

		// PVP uses the Photon zone and mission 1 as fixed values, with no boss and no helpers; the
		// chosen opponent reaches the game scene through MyShared.
		MyShared.shared().SettingBeforeGameStart(GlobalConfig.MissionZoneKindOf.Photon, 1, GlobalConfig.GameMode.PvpMode, false, null, _cell.pvpUserInfo);

		TransitionSceneShared.shared().NextSceneGo(GlobalConfig.SceneKindOf.LobbyScene, GlobalConfig.SceneKindOf.GameScene, TransitionSceneShared.SceneTraceKindOf.FromLobbyToGameScene_PVP);
	}
}
