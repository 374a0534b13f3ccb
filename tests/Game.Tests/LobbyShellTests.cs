/*
 * Drives the lobby scene through button messages and direct calls, then checks the save in
 * FileDataManager against the labels, sprites and popups on screen. Each test begins with
 * EnterLobby, and the assertions build on a fresh save's 300 gold, 5 batteries and full oil.
 * Server tests first call LobbyWithServerAccount, which starts the local server and writes a new
 * account's key and token into the save before the restore popup is pushed. Single tests switch
 * static DF values and BillingService.paid to reach rate, purchase and debug paths.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Issue 4: the lobby shell (top bar, bottom menu, popups, desk, Facebook, backup, island clear, develop layer), driven as the Player drives it.
public class LobbyShellTests : GameTest
{



	/// <summary>
	/// Pop is put in front of a child name so the lookup finds the copy inside the lobby's popup
	/// layer; Toast is the full path of the toast message label.
	/// </summary>
	const string Pop = "LobbySceneManager/PopupLayer/", Toast = "BBUtilManager/ToastMessage/cp_labelOfMessage";
	/// <summary>
	/// Looked up by name on every access rather than stored, so after a second EnterLobby it
	/// resolves against the scene object that exists at that moment.
	/// </summary>
	static LobbySceneManager Lobby { get { return Get<LobbySceneManager>("LobbySceneManager"); } }
	static TopInterfaceLayer Top { get { return Lobby.cp_topInterfaceLayer; } }
	static string Label(string name) { return Get<UILabel>(name).text; }
	/// <summary>
	/// True when Player.Find returns an object for the name; anything it cannot find counts as not
	/// shown.
	/// </summary>
	static bool Shown(string name) { return Player.Find(name) != null; }
	static int Oil() { return FileDataManager.GetOilCount(); }

	[Fact]
	public void FirstLobbyEntryGrantsStarterLeaderAndDroneAndShowsMissionLayerAndTopBar()
	{
		EnterLobby();
		Wait(1);
		Clean();
		// Index 0 of each list is the starter unit from first entry; the attack leader slot and
		// attack slot 1 must hold those same uuids.
		DroneInfoData leader = FileDataManager.GetHaveLeaderDroneInfoAll_FormLeaderDroneData()[0];
		DroneInfoData drone = FileDataManager.GetHaveDroneInfoAll_FormDroneData()[0];
		Assert.Equal(GlobalConfig.DroneKindOf.Photon11_Leader_Blackbun, leader.kindOfDrone);
		Assert.Equal(GlobalConfig.DroneKindOf.Photon4_Phantom, drone.kindOfDrone);
		PlayerInfoData info = FileDataManager.GetPlayerUserInfoData();
		Assert.Equal(leader.uuid, info.uuidOfSelectedAttakLeaderDrone);
		Assert.Equal(drone.uuid, info.uuidOfAtckTeamDrone1);
		Assert.Equal(LobbySceneManager.StateOfLayer.MissionLayer, Lobby.currentLayerState);
		Assert.True(Lobby.cp_missionLayer.gameObject.activeInHierarchy);
		// Full oil shows 0:00 as the remaining charge time; 300 gold and 5 batteries are the
		// amounts the other tests start from.
		Assert.Equal(new[] { "300", "5", "0:00" }, new[] { Label("cp_labelOfGoldAmount"), Label("cp_labelOfBatteryAmount"), Label("cp_labelOfRemainTime") });
		Assert.All(Top.arrayOfOilSpriteObj, o => Assert.True(o.activeSelf));
		Assert.False(Shown("DevelopTestLayer") || Shown("FPSCheck")); // debug build switches off
	}

	[Fact]
	public void BottomMenuOpensEachLayerAndHidesThePreviousOne()
	{
		EnterLobby();
		// buttons and states are parallel arrays: pressing buttons[i] must set states[i] and leave
		// only layers[i] active.
		string[] buttons = { "PushedBase", "PushedStore", "PushedPVP", "PushedTeamEditLayer", "PushedDesk", "PushedMission" };
		LobbySceneManager.StateOfLayer[] states = { LobbySceneManager.StateOfLayer.BaseLayer, LobbySceneManager.StateOfLayer.StoreLayer, LobbySceneManager.StateOfLayer.PVPLayer,
			LobbySceneManager.StateOfLayer.TeamEditLayer, LobbySceneManager.StateOfLayer.DeskLayer, LobbySceneManager.StateOfLayer.MissionLayer };
		for (int i = 0; i < buttons.Length; i++)
		{
			Do("send BottomInterfaceLayer " + buttons[i], "wait 0.5");
			Assert.Equal(states[i], Lobby.currentLayerState);
			// A null layer reference is skipped, so a layer that is not built does not fail the
			// check.
			MonoBehaviour[] layers = { Lobby.cp_baseLayer, Lobby.cp_storeLayer, Lobby.cp_pvpLayer, Lobby.cp_teamEditLayer, Lobby.cp_deskLayer, Lobby.cp_missionLayer };
			for (int j = 0; j < layers.Length; j++)
				if (layers[j] != null) Assert.Equal(j == i, layers[j].gameObject.activeSelf);
		}
		// The achievement button is checked on its own because it opens a window inside the desk
		// layer, not a state of its own, and the mission layer it left must go inactive.
		Do("send BottomInterfaceLayer PushedAchivement", "wait 0.5");
		Assert.True(Lobby.cp_deskLayer.cp_windowAchivement.gameObject.activeSelf);
		Assert.False(Lobby.cp_missionLayer.gameObject.activeSelf);
		Clean();
	}

	[Fact]
	public void SpentOilComesBackOnePerChargeTimeUpToFive()
	{
		EnterLobby();
		Do("send TopInterfaceLayer SpendOil", "send TopInterfaceLayer SpendOil", "wait 1");
		Assert.Equal(3, Oil());
		// Ticks divided by TicksPerSecond gives seconds since the year one; two spends from five
		// leave 3, and the next charge moment must lie about TIME_OIL_CHARGEABLE ahead, with two
		// seconds allowed for the waits.
		long now = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
		Assert.InRange(FileDataManager.GetOilChargeTimeSec() - now, DF.TIME_OIL_CHARGEABLE - 2, DF.TIME_OIL_CHARGEABLE);
		Assert.StartsWith("12 : ", Label("cp_labelOfRemainTime"));
		// After one charge time one oil has returned: 4 filled sprites means index 3 active and
		// index 4 inactive.
		Wait(DF.TIME_OIL_CHARGEABLE);
		Assert.Equal(4, Oil());
		Assert.True(Top.arrayOfOilSpriteObj[3].activeSelf && !Top.arrayOfOilSpriteObj[4].activeSelf);
		// Two more charge times cover the last missing oil plus any lag; the count must stop at 5
		// and the timer label must return to 0:00.
		Wait(DF.TIME_OIL_CHARGEABLE * 2);
		Assert.Equal(5, Oil());
		Assert.Equal("0:00", Label("cp_labelOfRemainTime"));
	}

	[Fact]
	public void OilChargedWhileAwayIsAddedOnLobbyEntry()
	{
		EnterLobby();
		FileDataManager.SetOilCount(1);
		// With T for TIME_OIL_CHARGEABLE, the stored due moment is now - T - 10: one oil came due
		// then and a second at now - 10, so entry adds two and 1 becomes 3.
		FileDataManager.SetOilChargeTime(DateTime.Now.Ticks / TimeSpan.TicksPerSecond - DF.TIME_OIL_CHARGEABLE - 10);
		EnterLobby();
		Assert.Equal(3, Oil());
		Assert.Equal(3, Array.FindAll(Top.arrayOfOilSpriteObj, o => o.activeSelf).Length);
		// The next due moment is then now - T - 10 + 2T = now + T - 10; the range T-12 to T-9
		// allows a few seconds of drift.
		long left = FileDataManager.GetOilChargeTimeSec() - DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
		Assert.InRange(left, DF.TIME_OIL_CHARGEABLE - 12, DF.TIME_OIL_CHARGEABLE - 9);
	}

	[Fact]
	public void BatteriesExchangeForGoldAndOil()
	{
		EnterLobby();
		// Two exchange presses preview 2800 gold, 1400 per battery at this save's rate; OK applies
		// it, so 300 + 2800 = 3100 gold and 5 - 2 = 3 batteries.
		Do("send TopInterfaceLayer PushedGoldButton", "send BatteryExchangePopup PushedExchange", "send BatteryExchangePopup PushedExchange");
		Assert.Equal("2800", Label(Pop + "BatteryExchangePopup/cp_labelOfGold"));
		Do("send BatteryExchangePopup PushedOK", "wait 0.5");
		Assert.Equal(new[] { 3100, 3 }, new[] { FileDataManager.GetGoldCount(), FileDataManager.GetBatteryCount() });
		Assert.False(Shown("BatteryExchangePopup"));
		// One spent oil is refilled by one battery press, taking oil from 4 back to 5 and
		// batteries from 3 to 2; the top bar labels must show the same totals.
		Do("send TopInterfaceLayer SpendOil", "send TopInterfaceLayer PushedOilButton", "send BatteryExchangeToOilPop PushedBattery", "wait 0.5");
		Assert.Equal(new[] { 5, 2 }, new[] { Oil(), FileDataManager.GetBatteryCount() });
		Assert.Equal(new[] { "3100", "2" }, new[] { Label("cp_labelOfGoldAmount"), Label("cp_labelOfBatteryAmount") });
		Clean();
	}

	[Fact]
	public void ExchangeUsesTheGroupRateAndRefusesWithoutBatteries()
	{
		EnterLobby();
		PlayerInfoData info = FileDataManager.GetPlayerUserInfoData();
		// Moving progress to group 3 puts the exchange on EXCHANGE_RATE_TO_GOLD_GROUP3.
		info.progressMissionGroupNumber = 3;
		FileDataManager.SetPlayerUserInfoData(info);
		int rate = DF.EXCHANGE_RATE_TO_GOLD_GROUP3;
		// The static rate is set to a known 2000 and restored in finally, so later tests see the
		// old value even if a step throws; one exchange gives 300 + 2000 = 2300.
		DF.EXCHANGE_RATE_TO_GOLD_GROUP3 = 2000;
		try { Do("send TopInterfaceLayer PushedGoldButton", "send BatteryExchangePopup PushedExchange", "send BatteryExchangePopup PushedOK"); }
		finally { DF.EXCHANGE_RATE_TO_GOLD_GROUP3 = rate; }
		Assert.Equal(2300, FileDataManager.GetGoldCount());

		// With no batteries the exchange press leaves the count label at 0, and the oil popup
		// stays open with oil at 4 and gold still at 2300.
		FileDataManager.SetBatteryCount(0);
		Do("send TopInterfaceLayer PushedGoldButton", "send BatteryExchangePopup PushedExchange", "wait 0.5");
		Assert.Equal("0", Label(Pop + "BatteryExchangePopup/cp_labelOfBatteryCount"));
		Do("send BatteryExchangePopup PushedOK", "send TopInterfaceLayer SpendOil", "send TopInterfaceLayer PushedOilButton", "send BatteryExchangeToOilPop PushedBattery", "wait 0.5");
		Assert.True(Shown("BatteryExchangeToOilPop"));
		Assert.Equal(new[] { 2300, 0, 4 }, new[] { FileDataManager.GetGoldCount(), FileDataManager.GetBatteryCount(), Oil() });
	}

	[Fact]
	public void InAppPurchaseAnswersUnpaidAndAddsNothing()
	{
		EnterLobby();
		Do("send TopInterfaceLayer PushedBatteryButton");
		Assert.True(Shown("InAppPopup"));
		// Without BillingService.paid the purchase answers as failed: the IAPFail toast shows,
		// batteries stay at 5 and the loading blocker is gone again.
		Do("send InAppPopup PushedProduct3", "wait 0.5");
		Assert.Equal(TextLocalManager.GetText("IAPFail"), Label(Toast));
		Assert.Equal(5, FileDataManager.GetBatteryCount());
		Assert.False(Shown("LoadingBlocking"));
	}

	[Fact]
	public void PaidPurchaseAddsTheProductsBatteries()
	{
		EnterLobby();
		// Setting BillingService.paid lets the product's battery count be added to the starting 5,
		// both in the save and on the top bar label.
		BillingService.paid = true;
		Do("send TopInterfaceLayer PushedBatteryButton", "send InAppPopup PushedProduct4", "wait 0.5");
		Assert.Equal(5 + DF.IAP_PRODUCT4_GET_BAT_CNT, FileDataManager.GetBatteryCount());
		Assert.Equal((5 + DF.IAP_PRODUCT4_GET_BAT_CNT).ToString(), Label("cp_labelOfBatteryAmount"));
		Assert.Equal(TextLocalManager.GetText("IAPSuccess"), Label(Toast));
	}

	[Fact]
	public void LackPopupsLeadToTheWindowThatFills()
	{
		EnterLobby();
		PopupLayer popups = Lobby.cp_popupLayer;
		// Each lack popup's button must hand over to the window that refills it: gold leads to the
		// battery exchange popup, battery to the in-app popup, while closing the oil one opens
		// nothing further.
		popups.ShowLackOfGoldPopupWindow();
		Do("send LackOfGoldPopup PushedOK");
		popups.ShowLackOfBatteryPopupWindow();
		Do("send LackOfBatteryPopup PushedOK");
		popups.ShowLackOfOilPopupWindow();
		Do("send LackOfOilPopup PushedCloseButton");
		Assert.True(Shown("BatteryExchangePopup") && Shown("InAppPopup"));
		Assert.False(Shown("LackOfGoldPopup") || Shown("LackOfBatteryPopup") || Shown("LackOfOilPopup") || Shown("BatteryExchangeToOilPop"));
	}

	[Fact]
	public void DeskSwitchesTutorialPagesAndSocialLinks()
	{
		EnterLobby();
		// The music switch turns background music off in the shared flag and on the SoundManager's
		// first music source; a second press restores both.
		Do("send BottomInterfaceLayer PushedDesk", "wait 0.5", "send MusicSwitch PushedSwitch", "wait 0.5");
		Assert.False(MyShared.shared().isSoundBackMusicAvailable);
		AudioSource music = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>().cp_backMusic1;
		Assert.False(music.isPlaying);
		Do("send MusicSwitch PushedSwitch", "send SoundEffectSwitch PushedSwitch", "wait 0.5");
		Assert.True(MyShared.shared().isSoundBackMusicAvailable && music.isPlaying);
		Assert.False(MyShared.shared().isSoundEffectAvailable);
		// The push token starts empty, is filled when push alarms are turned on and emptied again
		// when they are turned off.
		Assert.Equal("", FileDataManager.GetPushAlarmToken());
		Do("send PushAlarmSwitch PushedSwitch", "wait 0.5");
		Assert.NotEqual("", FileDataManager.GetPushAlarmToken());
		Do("send PushAlarmSwitch PushedSwitch", "wait 0.5");
		Assert.Equal("", FileDataManager.GetPushAlarmToken());

		// Two right presses from the first page reach page 3 with the page pivot at x = -1280; one
		// left press then goes back to page 2.
		Do("send DeskLayer PushedTutorial", "send WindowTutorial PushedRight", "wait 0.5", "send WindowTutorial PushedRight", "wait 0.5");
		WindowTutorial tutorial = Get<WindowTutorial>("WindowTutorial");
		Assert.Equal(3, tutorial.currentPage);
		Assert.Equal(-1280f, tutorial.tutorialPagesPivotOBJ.transform.localPosition.x, 1);
		Do("send WindowTutorial PushedLeft", "wait 0.5");
		Assert.Equal(2, tutorial.currentPage);
		Do("send DeskLayer PushedFacebook", "send DeskLayer PushedTwitter", "send DeskLayer PushedTumblr");
		// Each social button logs an OpenURL line; the first nine characters are dropped so only
		// the URLs are compared, in button order.
		Assert.Equal(new[] { DF.URL_FACEBOOK, DF.URL_TWITTER, DF.URL_TUMBLR }, output.FindAll(l => l.StartsWith("OpenURL")).ConvertAll(l => l.Substring(9)));
		Clean();
	}

	[Fact]
	public void AchievementsWindowShowsCompletedCountOutOf21()
	{
		EnterLobby();
		// The saved record has three true flags, two under leader_upgrade and one under
		// collect_drone, so the window must show 3/21 and a slider of about 0.143.
		ES2.Save("{\"leader_upgrade\":[true,true,false],\"collect_drone\":[true,false,false],\"use_boost_missionclear\":[false,false,false],\"wpn_batteryman\":[false,false,false]," +
			"\"atk_batteryman\":[false,false,false],\"goldman_batteryman\":[false,false,false],\"pvp_batteryman\":[false,false,false],\"count_collect_drone\":5," +
			"\"count_useboost_missionclear\":0,\"count_wpn_batteryman\":0,\"count_atk_batteryman\":0,\"count_gold_batteryman\":0,\"count_pvp_win\":0}", "ahivementData.usr");
		Do("send BottomInterfaceLayer PushedAchivement", "wait 0.5");
		Assert.Equal("3/21", Label("cp_labelOfCompleteCount"));
		Assert.Equal(3 / 21f, Get<UISlider>("cp_sliderOfAchiveCompleRate").sliderValue, 3);
		// The achievement window hides the desk's option panel while it is open; closing it brings
		// the panel back.
		Assert.False(Lobby.cp_deskLayer.panelOfOptionDeskOBJ.activeSelf);
		Do("send WindowAchivement PushedCloseButton");
		Assert.True(Lobby.cp_deskLayer.panelOfOptionDeskOBJ.activeSelf);
	}

	[Fact]
	public void FacebookConnectSavesIdAndNameAndGrantsTwoBatteries()
	{
		// The sign-in identity comes from process environment variables, set before the lobby is
		// entered.
		Environment.SetEnvironmentVariable("FB_USER_ID", "4242");
		Environment.SetEnvironmentVariable("FB_USER_NAME", "Mina");
		EnterLobby();
		Do("send TopInterfaceLayer PushedFacebookButton", "send FacebookPopup PushedConnect", "wait 0.5");
		PlayerInfoData info = FileDataManager.GetPlayerUserInfoData();
		Assert.Equal(new[] { "4242", "Mina" }, new[] { info.facebookAccount, info.nickName });
		// Connecting adds two batteries, 5 to 7, and hides the button, which stays hidden after
		// the lobby is entered again.
		Assert.Equal(7, FileDataManager.GetBatteryCount());
		Assert.False(Shown("buttonOfFacebookOBJ") || Shown("FacebookPopup") || Shown("LoadingBlocking"));
		EnterLobby();
		Assert.False(Top.buttonOfFacebookOBJ.activeSelf);
	}

	[Fact]
	public void FacebookConnectWithoutSignInFailsWithToastAndChangesNothing()
	{
		EnterLobby();
		// With no identity in the environment the connect fails with the ServerWorkFail toast and
		// leaves the account, batteries and both buttons as they were.
		Do("send TopInterfaceLayer PushedFacebookButton", "send FacebookPopup PushedConnect", "wait 0.5");
		Assert.Equal(TextLocalManager.GetText("ServerWorkFail"), Label(Toast));
		Assert.Equal("", FileDataManager.GetPlayerUserInfoData().facebookAccount);
		Assert.Equal(5, FileDataManager.GetBatteryCount());
		Assert.True(Shown(Pop + "FacebookPopup/connectButtonOBJ") && Shown("buttonOfFacebookOBJ"));
	}

	/// <summary>
	/// Posts form fields to the local test server under the command path and parses the JSON reply,
	/// blocking on Result. fields are read as name, value pairs, so an odd count throws on the
	/// missing value and a repeated name keeps its last value.
	/// </summary>
	JsonNode Post(string command, params string[] fields)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
		using (HttpClient http = new HttpClient())
			return JsonNode.Parse(http.PostAsync("http://127.0.0.1:" + server.Port + "/" + command, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result);
	}

	/// <summary>
	/// Appended after a drone's uuid, drn_id and level to close its JSON object and the one-element
	/// array, with zero exp and the skin fields off.
	/// </summary>
	const string Unit = ",\"exp\":0,\"skin2\":false,\"skin3\":false,\"skin\":0}]";

	// This device's save holds a fresh server account.
	void LobbyWithServerAccount()
	{
		// The server must be running before the account is created; the returned usr_key and
		// usr_token are written into the save so this device holds that account.
		StartServer();
		EnterLobby();
		JsonNode mine = Post("CreateAccount");
		PlayerInfoData info = FileDataManager.GetPlayerUserInfoData();
		info.usr_key = (string)mine["usr_key"];
		info.usr_token = (string)mine["usr_token"];
		FileDataManager.SetPlayerUserInfoData(info);
	}

	[Fact]
	public void BackupRestoreRewritesLocalDataFromServerAndReloadsLogo()
	{
		LobbyWithServerAccount();
		// A second account is filled on the server with facebook id 777 and known progress,
		// currencies, one leader and one drone, so a restore asked for 777 has distinct values to
		// copy.
		JsonNode other = Post("CreateAccount");
		Post("SaveMyInfos", "usr_key", (string)other["usr_key"], "usr_token", (string)other["usr_token"], "fb_id", "777", "nickname", "old",
			"mission_group", "2", "mission_number", "13", "gold", "4321", "battery", "9", "artifact", "2",
			"leaders", "[{\"uuid\":\"L1\",\"drn_id\":21,\"level\":3" + Unit, "drones", "[{\"uuid\":\"D1\",\"drn_id\":4,\"level\":1" + Unit, "def_leader", "L1", "def_drone", "");
		Lobby.cp_popupLayer.ShowBackupPopup("777", "Mina");
		// A successful restore reloads LogoScene; the save must then hold the other account's key,
		// the nickname passed to the popup rather than the stored one, group 2 mission 13, its
		// currencies, its leader and drone as the selected team, and the Photon clear reward
		// marked received.
		Do("send BackupPopup PushedRestore", "wait 1.5");
		Assert.Equal("LogoScene", Scene);
		PlayerInfoData info = FileDataManager.GetPlayerUserInfoData();
		Assert.Equal(new object[] { (string)other["usr_key"], "777", "Mina", 2, 13 }, new object[] { info.usr_key, info.facebookAccount, info.nickName, info.progressMissionGroupNumber, info.progressMissionNumber });
		Assert.Equal(new[] { 4321, 9, 2 }, new[] { FileDataManager.GetGoldCount(), FileDataManager.GetBatteryCount(), FileDataManager.GetArtifactCount() });
		Assert.Equal("L1", info.uuidOfSelectedAttakLeaderDrone);
		Assert.Equal("D1", info.uuidOfAtckTeamDrone1);
		Assert.True(FileDataManager.GetMissionZoneClearRewardReceived(GlobalConfig.MissionZoneKindOf.Photon));
	}

	[Fact]
	public void BackupRestoreWithoutServerDataShowsToastAndKeepsLocalData()
	{
		LobbyWithServerAccount();
		// No server account has facebook id 888, so the restore fails: the scene stays LobbyScene,
		// the fail toast shows and the local 300 gold is untouched.
		Lobby.cp_popupLayer.ShowBackupPopup("888", "Mina");
		Do("send BackupPopup PushedRestore", "wait 1.5");
		Assert.Equal("LobbyScene", Scene);
		Assert.Equal(TextLocalManager.GetText("RestoreDataFromServerFail"), Label(Toast));
		Assert.Equal(300, FileDataManager.GetGoldCount());
		Assert.False(Shown("LoadingBlocking"));
	}

	[Fact]
	public void IslandClearPopupShowsOnceAndGrantsArtifact()
	{
		EnterLobby();
		PlayerInfoData info = FileDataManager.GetPlayerUserInfoData();
		// Moving progress to group 2 makes the next lobby entry show the island clear popup.
		info.progressMissionGroupNumber = 2;
		FileDataManager.SetPlayerUserInfoData(info);
		EnterLobby();
		Assert.True(Shown("IslandClearPopup"));
		// Closing it grants one artifact and marks the Photon zone reward received, so the third
		// entry shows no popup and the artifact count stays 1.
		Do("send IslandClearPopup PushedCloseButton");
		Assert.False(Shown("IslandClearPopup"));
		Assert.Equal(1, FileDataManager.GetArtifactCount());
		Assert.True(FileDataManager.GetMissionZoneClearRewardReceived(GlobalConfig.MissionZoneKindOf.Photon));
		EnterLobby();
		Assert.False(Shown("IslandClearPopup"));
		Assert.Equal(1, FileDataManager.GetArtifactCount());
	}

	[Fact]
	public void DevelopTestLayerChangesSavedDataAndFpsShowsThroughXgui()
	{
		// Both static switches are set before entry; with them off the first test finds no test
		// layer or FPS check.
		DF.IsDebugMode = DF.IS_TEST_LAYER_USE = true;
		EnterLobby();
		DevelopTestLayer test = Get<DevelopTestLayer>("DevelopTestLayer");
		Do("send DevelopTestLayer PushedTestOpen", "wait 0.5");
		Assert.True(test.isOpenCurrent);
		Assert.Equal(-640f, test.panelOfTestOBJ.transform.localPosition.x, 1);
		// Add gold takes 300 to 100300 and add battery 5 to 15; one mission clear moves progress
		// to 1, shown as group 1 mission 1.
		Do("send DevelopTestLayer PushedAddGold", "send DevelopTestLayer PushedAddBattery", "send DevelopTestLayer PushedIncreaseMissionClear");
		Assert.Equal(new[] { 100300, 15 }, new[] { FileDataManager.GetGoldCount(), FileDataManager.GetBatteryCount() });
		Assert.Equal("100300", Label("cp_labelOfGoldAmount"));
		Assert.Equal(1, FileDataManager.GetPlayerUserInfoData().progressMissionNumber);
		Assert.Equal("PROGRESS MISSION : 1 - 1", test.cp_labelOfProgressMission.text);
		// After the close and reopen, the label shows the Graviton clear of mission 3 as 2 - 3.
		FileDataManager.SetMissionCleared(GlobalConfig.MissionZoneKindOf.Graviton, 3);
		Do("send DevelopTestLayer PushedTestClose", "wait 0.5", "send DevelopTestLayer PushedTestOpen");
		Assert.Equal("PROGRESS MISSION : 2 - 3", test.cp_labelOfProgressMission.text);
		Assert.Contains("HAVE GOLDS : 100300", test.cp_debugMessage.text);
		Assert.Equal("FPS : 60.0", Label("cp_labelOfFPS"));
		// Clearing all info empties the key and the leader list and returns to LogoScene.
		Do("send DevelopTestLayer PushedAllInfoClear", "wait 0.1");
		Assert.Equal("LogoScene", Scene);
		Assert.Equal("", FileDataManager.GetPlayerUserInfoData().usr_key);
		Assert.Empty(FileDataManager.GetHaveLeaderDroneInfoAll_FormLeaderDroneData());
		Clean();
	}
}
