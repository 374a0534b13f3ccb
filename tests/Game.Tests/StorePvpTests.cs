/*
 * Drives the lobby store, the PvP layer and the ranking board by sending UI messages, then checks
 * local counts, visible popups, the server's records and HttpsManager log lines. Lobby makes an
 * account through StartLoadingScene and runs the start chain with that save; Opponent posts a
 * rival account straight to the server with Post, so a PvP test calls StartServer and Opponent
 * before Lobby. Shown and All only see active objects, so card counts and popup checks reflect
 * what is on screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Issue 6: the store, the PvP layer and the ranking board, driven in the lobby as the Player drives them.
public class StorePvpTests : GameTest
{

	public StorePvpTests()
	{
		// The assertions that search output for "HttpsManager> ..." lines depend on this flag
		// being set before each test.
		DF.IsDebugMode = true; // HttpsManager logs its answers
	}


	// An account made by StartLoadingScene on the server, then Logo → Story → Title → Lobby with that save.
	void Lobby(int gold, int battery)
	{
		// A server already started by the test is reused, so an opponent posted to it stays
		// visible to the lobby.
		if (server == null) StartServer();
		Start("StartLoadingScene");
		Wait(2);
		Start();
		Wait(30);
		Assert.Equal("LobbyScene", Scene);
		// Gold and battery are set after the lobby has loaded, replacing whatever the start gave.
		FileDataManager.SetGoldCount(gold);
		FileDataManager.SetBatteryCount(battery);
	}

	// A second account whose defense leader (Basher: AP 460, ATK 92, DEF 46) makes it a PvP opponent; made first, it is pvp_id 1.
	string Opponent()
	{
		JsonNode account = Post("CreateAccount");
		// The leader list travels as JSON text inside one form field, and def_leader names that
		// leader's uuid as the defense leader.
		Post("SaveMyInfos", "usr_key", (string)account["usr_key"], "usr_token", (string)account["usr_token"], "nickname", "rival",
			"mission_group", "1", "mission_number", "0", "gold", "5000", "battery", "0", "artifact", "0",
			"leaders", "[{\"uuid\":\"L1\",\"drn_id\":21,\"level\":1,\"ap\":460,\"atk\":92,\"def\":46,\"wp_id\":9}]", "drones", "[]", "def_leader", "L1", "def_drone", "");
		return "1";
	}

	JsonNode Post(string command, params string[] fields)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		// fields is read as key, value pairs; with an odd count the last key has no value and
		// indexing throws, and a repeated key keeps its last value.
		for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
		// The request blocks on .Result and the reply body must be JSON, since it is parsed
		// directly.
		using (HttpClient http = new HttpClient())
			return JsonNode.Parse(http.PostAsync("http://127.0.0.1:" + server.Port + "/" + command, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result);
	}


	static bool Shown(string name) { return Player.Find(name) != null; }

	static T[] All<T>() where T : Component
	{
		// Returns one component per active object that has it; inactive objects are skipped even
		// when they carry the component.
		return EngineHost.AllObjects.Where(o => o.activeInHierarchy && o.GetComponent<T>() != null).Select(o => o.GetComponent<T>()).ToArray();
	}

	void OpenStore()
	{
		// The first store visit in a test must show the tutorial, so later visits send PushedStore
		// directly instead of calling OpenStore.
		Do("send BottomInterfaceLayer PushedStore", "wait 1");
		Assert.True(Shown("cp_tutorialStore"));
		Do("send cp_tutorialStore PushedCloseButton");
	}

	/// <summary>
	/// Opens the card's profile window, then buys from that window.
	/// </summary>
	void BuyDrone(string kind) { Do("send " + kind + " PushedProfileButton", "send cp_windowBuyDrone PushedBuy", "wait 1"); }

	void BuyLeader(string kind) { Do("send " + kind + " PushedProfileButton", "send cp_windowBuyLeaderDrone PushedBuy", "wait 1"); }

	[Fact]
	public void Store_ListsPrices_BuysAGoldDroneABatteryDroneAndALeader()
	{
		// With 2500 gold and 9 battery: the gold drone costs 2000 and leaves 500, the battery
		// drone costs 4 and leaves 5, and the leader costs 5 and leaves 0.
		Lobby(2500, 9);
		OpenStore();
		Assert.Equal(45, All<DroneCard>().Length);
		Assert.Equal(6, All<LeaderDroneCard>().Length);
		Assert.Equal("2000", Get<DroneCard>("Photon1_Lumicact").cp_labelOfPrice.text);
		DroneCard batteryCard = Get<DroneCard>("Graviton1_MaskedInmates");
		Assert.Equal("4", batteryCard.cp_labelOfPrice.text);
		Assert.True(batteryCard.transform.FindChild("BatteryIcon").gameObject.activeSelf);
		Assert.Equal("5", Get<LeaderDroneCard>("Graviton10_Leader_Basher").cp_labelOfPrice.text);

		BuyDrone("Photon1_Lumicact");
		Assert.Equal(500, FileDataManager.GetGoldCount());
		DroneInfoData bought = FileDataManager.GetHaveDroneInfoAll_FormDroneData().Last();
		Assert.Equal(GlobalConfig.DroneKindOf.Photon1_Lumicact, bought.kindOfDrone);
		Assert.Equal(bought.uuid, FileDataManager.GetPlayerUserInfoData().uuidOfAtckTeamDrone2);
		Assert.Contains(output, l => l.Contains("HttpsManager> PurchaseDrone : {"));
		PlayerInfoData me = FileDataManager.GetPlayerUserInfoData();
		// Linking a Facebook id lets GetRestoreDatas return the server's copy, where the bought
		// drone must be the last entry.
		Post("FacebookConnect", "usr_key", me.usr_key, "usr_token", me.usr_token, "fb_id", "b1", "name", "buyer", "battery", "0");
		Assert.Equal(bought.uuid, (string)Post("GetRestoreDatas", "usr_key", me.usr_key, "usr_token", me.usr_token, "fb_id", "b1")["drones"].AsArray().Last()["uuid"]);

		BuyDrone("Graviton1_MaskedInmates");
		Assert.Equal(5, FileDataManager.GetBatteryCount());
		Assert.Equal(GlobalConfig.DroneKindOf.Graviton1_MaskedInmates, FileDataManager.GetHaveDroneInfoAll_FormDroneData().Last().kindOfDrone);

		BuyLeader("Graviton10_Leader_Basher");
		Assert.Equal(0, FileDataManager.GetBatteryCount());
		// Two leaders: the one from the start plus the one bought.
		Assert.Equal(2, FileDataManager.GetHaveLeaderDroneCount());

		// leaving the store uploads the changed infos
		Do("send StoreLayer PushedBackButton", "wait 1");
		Assert.Contains(output, l => l.Contains("HttpsManager> SaveMyInfos : {"));
		Clean();
	}

	[Fact]
	public void Store_TutorialShowsOnce_ShortOfGoldOrBatteryOpensLackPopups_ASixthLeaderIsRefused()
	{
		// 300 gold and 3 battery are below each price, so all three buys must fail without
		// changing any count.
		Lobby(300, 3);
		OpenStore();
		Assert.True(FileDataManager.GetHaveBeenSeeUITutorialStore());
		Do("send StoreLayer PushedBackButton", "send BottomInterfaceLayer PushedStore", "wait 1");
		Assert.False(Shown("cp_tutorialStore"));
		int drones = FileDataManager.GetHaveDroneInfoAll_FormDroneData().Count;
		BuyDrone("Photon1_Lumicact");
		Assert.True(Shown("LackOfGoldPopup"));
		BuyDrone("Graviton1_MaskedInmates");
		Assert.True(Shown("LackOfBatteryPopup"));
		BuyLeader("Graviton10_Leader_Basher");
		// A leader bought without enough battery opens InAppPopup, not LackOfBatteryPopup.
		Assert.True(Shown("InAppPopup"));
		Assert.Equal(300, FileDataManager.GetGoldCount());
		Assert.Equal(3, FileDataManager.GetBatteryCount());
		Assert.Equal(drones, FileDataManager.GetHaveDroneInfoAll_FormDroneData().Count);
		Assert.Equal(1, FileDataManager.GetHaveLeaderDroneCount());

		FileDataManager.SetBatteryCount(30);
		// Four leaders at 5 battery each take 30 down to 10 and bring the count to five, each with
		// its own uuid.
		for (int i = 0; i < 4; i++) BuyLeader("Graviton10_Leader_Basher");
		Assert.Equal(5, FileDataManager.GetHaveLeaderDroneCount());
		Assert.Equal(5, FileDataManager.GetHaveLeaderDroneInfoAll_FormLeaderDroneData().Select(d => d.uuid).Distinct().Count());
		// A sixth leader is refused: the count stays five, no battery is spent, and the buy window
		// stays open.
		BuyLeader("DarkSpace10_Leader_Crux");
		Assert.Equal(5, FileDataManager.GetHaveLeaderDroneCount());
		Assert.Equal(10, FileDataManager.GetBatteryCount());
		Assert.True(Shown("cp_windowBuyLeaderDrone"));
	}

	[Fact]
	public void Pvp_ListsOpponentsAndPatrols_ResetSpendsABattery_ChoosingStartsAPvpBattle()
	{
		StartServer();
		string rival = Opponent();
		Lobby(0, 1);
		Do("send BottomInterfaceLayer PushedPVP", "wait 1");
		PVPUserCell cell = Assert.Single(All<PVPUserCell>());
		Assert.Equal(rival, cell.pvpUserInfo.pvp_id);
		// ATK 92 comes from Opponent's leader; the cell shows 500 gold for the 5000 it saved.
		Assert.Equal("92", cell.cp_labelOfATK.text);
		Assert.Equal("500", cell.cp_labelOfGold.text);
		Assert.Equal("0", Get<PVPLayer>("PVPLayer").cp_labelOfRemainPatrolCount.text);

		// With no patrols left, the reset spends the one battery and gives five patrols.
		Do("send PVPLayer PushedPatrolButton", "send cp_windowUsePatrolPop pushedOKButton", "wait 1");
		Assert.Equal(0, FileDataManager.GetBatteryCount());
		Assert.Equal(5, FileDataManager.GetPatrolRemainCount());
		Assert.Equal("5", Get<PVPLayer>("PVPLayer").cp_labelOfRemainPatrolCount.text);
		Clean();

		// Choosing the rival starts GameScene in PvP mode with that rival's info in the shared
		// state.
		Do("send PVPUserCell PushedBattleButton", "wait 10");
		Assert.Equal("GameScene", Scene);
		Assert.Equal(GlobalConfig.GameMode.PvpMode, MyShared.shared().gameMode);
		Assert.Equal(rival, MyShared.shared().pvpUserInfo.pvp_id);
	}

	[Fact]
	public void Pvp_PatrolCountsDownAndReloads_WithNoBatteryTheResetOpensTheLackPopup()
	{
		StartServer();
		Opponent();
		Lobby(0, 0);
		FileDataManager.SetPatrolRemainCount(1);
		// With one patrol left, a patrol uses it up and reloads the list, which still holds the
		// single rival.
		Do("send BottomInterfaceLayer PushedPVP", "wait 1", "send PVPLayer PushedPatrolButton", "wait 1");
		Assert.Equal(0, FileDataManager.GetPatrolRemainCount());
		Assert.Single(All<PVPUserCell>());
		// With no patrols and no battery, the reset opens the lack popup on top of the patrol
		// window and leaves the count at zero.
		Do("send PVPLayer PushedPatrolButton", "send cp_windowUsePatrolPop pushedOKButton", "wait 1");
		Assert.True(Shown("LackOfBatteryPopup"));
		Assert.True(Shown("cp_windowUsePatrolPop"));
		Assert.Equal(0, FileDataManager.GetPatrolRemainCount());
	}

	[Fact]
	public void RankingBoard_OpensFromBottomMenu_FillsMyRanksAndCells_CloseRestoresThePvpPanel()
	{
		StartServer();
		string rival = Opponent();
		Lobby(0, 0);
		bool won = false;
		// The win is sent before the board opens; the first "wait 1" in the sequence gives its
		// callback time to set won.
		Http().ProcessPvpResult(rival, true, (r, ok) => won = ok);
		Do("wait 1", "send BottomInterfaceLayer PushedPVP", "wait 1", "send BottomInterfaceLayer PushedRanking", "wait 1");
		Assert.True(won);
		PVPLayer pvp = Get<PVPLayer>("PVPLayer");
		WindowRankingBoard board = Get<WindowRankingBoard>("WindowRankingBoard");
		Assert.False(pvp.panelOfPVP.activeSelf);
		Assert.Equal("1", board.cp_labelOfMyAtkRanking.text);
		Assert.Equal("10", board.cp_labelOfMyAtkPoints.text);
		Assert.Equal("2", board.cp_labelOfMyDefRanking.text);
		Assert.Equal("0", board.cp_labelOfMyDefPoints.text);
		RankingCell[] cells = All<RankingCell>();
		Assert.Equal(4, cells.Length);
		// Cells are compared in scene order as rank:points.
		Assert.Equal(new[] { "1:10", "2:0", "1:1", "2:0" }, cells.Select(c => c.cp_labelOfRank.text + ":" + c.cp_labelOfRankPoints.text));

		// Closing the board hides it and brings back the PvP panel that opening it had hidden.
		Do("send WindowRankingBoard PushedCloseButton");
		Assert.True(pvp.panelOfPVP.activeSelf);
		Assert.False(board.gameObject.activeSelf);
		Clean();
	}
}
