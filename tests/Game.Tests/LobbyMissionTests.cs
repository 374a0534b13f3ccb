/*
 * Drives the lobby through Player commands after EnterLobby or a device restart. The static
 * helpers look up the LobbySceneManager, its mission layer and the saved player on every use, so
 * each read reflects the game's latest writes. Tests set the save directly through FileDataManager
 * (missions cleared, gold, oil, artifacts, owned drones), press button handlers by name, then
 * check labels, window visibility and saved fields. The help request tests switch one Player
 * between two data folders against one local server, and delete the second folder themselves. Most
 * tests end with Clean, which fails on any logged exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 5: the lobby's mission map, mission info and boosts, help requests, base, skins, team edit and first leader choice, driven as the Player drives them.
public class LobbyMissionTests : GameTest
{



	/// <summary>
	/// The shared toast label. Tests compare its text with TextLocalManager entries rather than
	/// literal strings.
	/// </summary>
	const string Toast = "BBUtilManager/ToastMessage/cp_labelOfMessage";
	/// <summary>
	/// Looked up on every use because a scene load replaces the manager.
	/// </summary>
	static LobbySceneManager Lobby { get { return Get<LobbySceneManager>("LobbySceneManager"); } }
	static MissionLayer Map { get { return Lobby.cp_missionLayer; } }
	static PlayerInfoData Info { get { return FileDataManager.GetPlayerUserInfoData(); } }
	static bool Shown(string name) { return Player.Find(name) != null; }
	static string Label(string name) { return Get<UILabel>(name).text; }
	/// <summary>
	/// Indexes the save's owned drone list. Drone(0) and Leader(0) are the starter drones that
	/// TitleScene gives.
	/// </summary>
	static DroneInfoData Drone(int i) { return FileDataManager.GetHaveDroneInfoAll_FormDroneData()[i]; }
	static DroneInfoData Leader(int i) { return FileDataManager.GetHaveLeaderDroneInfoAll_FormLeaderDroneData()[i]; }

	/// <summary>
	/// Adds a level-1 drone of that kind from the schema to the owned drones or owned leaders. The
	/// data is returned so its uuid and sell price can be compared.
	/// </summary>
	static DroneInfoData Own(GlobalConfig.DroneKindOf kind, bool leader)
	{
		DroneInfoData d = SchemaFileManager.GetDroneInfoData(kind, 1, 0);
		if (leader) FileDataManager.AddNewHaveLeaderDrone(d);
		else FileDataManager.AddNewHaveDrone(d);
		return d;
	}

	static void OpenMission(int number)
	{
		// Zooms into the Photon zone and waits for it, then presses the button of the mission with
		// that number.
		Do("send MissionLayer PushedPhotonMissionZoneZoomIn", "wait 1", "send MissionList" + number + " PushedMissionListButton", "wait 0.5");
	}

	[Fact]
	public void IslandListsTenMissionsLockedPastProgressAndOpensInfoOrTeamEdit()
	{
		EnterLobby();
		FileDataManager.SetMissionCleared(GlobalConfig.MissionZoneKindOf.Photon, 2);
		Do("send MissionLayer PushedPhotonMissionZoneZoomIn", "wait 1");
		MissionListBigIsland island = Map.cp_CurrentShowingMissionListIsland;
		island.ToLeftSideForInvisible();
		Wait(0.5f);
		island.ToOriginalPosotionForVisible();
		// After the island slides out and back, a drag of -100 leaves it at -90.
		Do("wait 0.5", "drag -100 0");
		Assert.Equal(-90f, island.panelOfIslandOBJ.transform.localPosition.x, 3);
		Do("drag -5000 0");
		// A drag far past the end stops at 320 - 1600 = -1280.
		Assert.Equal(320f - 1600f, island.panelOfIslandOBJ.transform.localPosition.x, 3);
		MissionList[] missions = Map.cp_CurrentShowingMissionListIsland.arrayOfMissionList.ToArray();
		Assert.Equal(10, missions.Length);
		Assert.Equal(new[] { 1, 2, 3, 10 }, new[] { 0, 1, 2, 9 }.Select(i => missions[i].missionNumber));
		// With two missions cleared, 1 and 2 are Completed, 3 is Progressing and every later one
		// is Locked.
		Assert.Equal("Completed Completed Progressing Lock Lock Lock Lock Lock Lock Lock", string.Join(" ", missions.Select(m => m.stateOf)));
		Assert.True(missions[9].isBoss && !missions[8].isBoss);
		AudioSource.played.Clear();
		Do("send MissionList4 PushedMissionListButton", "wait 0.5");
		// A locked mission only plays the Error sound and opens no info window.
		Assert.Equal(new[] { "Error" }, AudioSource.played);
		Assert.False(Shown("WindowMissionInfo"));
		Do("send MissionList3 PushedMissionListButton", "wait 0.5");
		Assert.Equal("Mission 1-3", Label("cp_labelOfMissionNumber"));
		Assert.Equal("Foxtail", Label("dronename"));
		Assert.Equal("darkspace_full_vulture1", Get<UISprite>("NSP_Darkspace").spriteName);
		Do("send WindowMissionInfo PushedCloseButton");
		// With attack slot 1 emptied, the same mission button sends the player to TeamEditLayer
		// instead of the info window.
		FileDataManager.AttackTeamEdit_UnEquipDrone(1, false);
		Do("send MissionList3 PushedMissionListButton", "wait 0.5");
		Assert.Equal(LobbySceneManager.StateOfLayer.TeamEditLayer, Lobby.currentLayerState);
		Assert.False(Map.cp_windowMissionInfo.gameObject.activeSelf);
		Clean();
	}

	[Fact]
	public void ZonesUnlockByProgressGroupAndPassedIslandsListEveryMissionCompleted()
	{
		EnterLobby();
		FileDataManager.SetMissionCleared(GlobalConfig.MissionZoneKindOf.Graviton, 10);
		// Going to Base and back to Mission rebuilds the zones from the changed save.
		Do("send BottomInterfaceLayer PushedBase", "send BottomInterfaceLayer PushedMission", "wait 0.5");
		MissionZone[] zones = { Map.cp_photonZone, Map.cp_gravitonZone, Map.cp_gluonZone, Map.cp_bosonZone, Map.cp_darkspaceZone };
		// Clearing Graviton 10 unlocks Photon, Graviton and Gluon, while Boson and DarkSpace stay
		// locked. Only unlocked zones show a zoom button.
		Assert.Equal(new[] { false, false, false, true, true }, zones.Select(z => z.isLock));
		Assert.Equal(new[] { true, true, true, false, false }, zones.Select(z => z.buttonOfZoominOBJ.activeSelf));
		Do("send MissionLayer PushedGravitonMissionZoneZoomIn", "wait 1");
		Assert.All(Map.cp_CurrentShowingMissionListIsland.arrayOfMissionList, m => Assert.Equal(MissionList.StateOfMissionList.Completed, m.stateOf));
		Do("send MissionLayer PushedBackButton", "send MissionLayer PushedGluonMissionZoneZoomIn", "wait 1");
		MissionList first = Map.cp_CurrentShowingMissionListIsland.arrayOfMissionList[0];
		Assert.Equal(GlobalConfig.MissionZoneKindOf.Gluon, first.kindOfMissionZone);
		Assert.Equal(MissionList.StateOfMissionList.Progressing, first.stateOf);
		// Moving between zones leaves exactly one island object alive.
		Assert.Single(EngineHost.AllObjects, o => o.GetComponent<MissionListBigIsland>() != null);
		Clean();
	}

	[Fact]
	public void MissionInfoUsedForDarkSpaceAndACompletedBossShowsEveryPartAgainForTheNextMissions()
	{
		EnterLobby();
		FileDataManager.SetMissionCleared(GlobalConfig.MissionZoneKindOf.DarkSpace, 9);
		WindowMissionInfo info = Map.cp_windowMissionInfo;
		// The info window is shared between zones, so it first shows a DarkSpace mission before
		// the Photon ones.
		Do("send MissionLayer PushedDarkSpaceMissionZoneZoomIn", "wait 1", "send MissionList1 PushedMissionListButton", "wait 0.5", "send WindowMissionInfo PushedCloseButton");
		Do("send MissionLayer PushedBackButton", "wait 1", "send MissionLayer PushedPhotonMissionZoneZoomIn", "wait 1", "send MissionList10 PushedMissionListButton", "wait 0.5");
		// The completed Photon boss hides the helper textures.
		Assert.False(Shown("helperTexturesPivot"));
		Do("send WindowMissionInfo PushedCloseButton", "send MissionList1 PushedMissionListButton", "wait 0.5");
		// A later normal mission must show the DarkSpace sprites again with the profile back at
		// the origin.
		Assert.True(Shown("NSP_Darkspace") && Shown("SP_TowerImage") && Shown("SP_Darkspace_shadow"));
		Assert.Equal(Vector3.zero, info.cp_droneProfileSprite.transform.localPosition);
		Do("send WindowMissionInfo PushedCloseButton", "send MissionLayer PushedBackButton", "wait 1", "send MissionLayer PushedDarkSpaceMissionZoneZoomIn", "wait 1", "send MissionList10 PushedMissionListButton", "wait 0.5");
		// The uncleared DarkSpace boss, mission 10 after 9 cleared, shows the helper textures and
		// its helper friend list.
		Assert.True(Shown("helperTexturesPivot"));
		Assert.Equal(Vector3.zero, info.leaderPivotOBJ.transform.localPosition);
		Assert.NotNull(info.arrayOfBossMissionHelperFriends);
		Clean();
	}

	[Fact]
	public void BoostsBoughtWithBatteriesAreAddedAndTooManyAreRefused()
	{
		EnterLobby();
		OpenMission(1);
		Do("send WindowMissionInfo PushedBoostAP");
		Assert.True(Shown("WindowBuyBoost") && !Shown("WindowMissionInfo"));
		// The third DEF press is not counted. Counts end at AP 2, ATK 1 and DEF 2 with no
		// batteries left.
		Do("send WindowBuyBoost PushedBuyBoostAP", "send WindowBuyBoost PushedBuyBoostAP", "send WindowBuyBoost PushedBuyBoostATK",
			"send WindowBuyBoost PushedBuyBoostDEF", "send WindowBuyBoost PushedBuyBoostDEF", "send WindowBuyBoost PushedBuyBoostDEF");
		WindowBuyBoost boost = Map.cp_windowBuyBoost;
		Assert.Equal(new[] { "2", "1", "2" }, new[] { boost.cp_labelOfAP.text, boost.cp_labelOfATK.text, boost.cp_labelOfDEF.text });
		Do("send WindowBuyBoost PushedOK", "wait 0.5");
		Assert.Equal(new[] { 2, 1, 2, 0 }, new[] { Info.boostCountAp, Info.boostCountAtk, Info.boostCountDef, FileDataManager.GetBatteryCount() });
		// OK returns to the mission info window, which shows the new AP boost count.
		Assert.True(Shown("WindowMissionInfo") && !Shown("WindowBuyBoost"));
		Assert.Equal("2", Label("cp_labelOfApBoostCount"));
		Clean();
	}

	[Fact]
	public void BattleSpendsOneOilAndStartsTheMissionOrOpensTheLackOfOilPopup()
	{
		EnterLobby();
		OpenMission(1);
		FileDataManager.SetOilCount(0);
		// With no oil, Battle opens LackOfOilPopup and the lobby stays loaded.
		Do("send WindowMissionInfo PushedBattle", "wait 1");
		Assert.True(Shown("LackOfOilPopup"));
		Assert.Equal("LobbyScene", Scene);
		FileDataManager.SetOilCount(3);
		Do("send LackOfOilPopup PushedCloseButton", "send WindowMissionInfo PushedBattle", "wait 0.1");
		// A battle with oil spends one, taking 3 to 2. It stores zone, mission, mode and boss flag
		// in MyShared before the scene changes.
		Assert.Equal(2, FileDataManager.GetOilCount());
		MyShared shared = MyShared.shared();
		Assert.Equal(GlobalConfig.MissionZoneKindOf.Photon, shared.selectedMissionGroupForMissionPlay);
		Assert.Equal(1, shared.selectedMissionNumber);
		Assert.Equal(GlobalConfig.GameMode.MissionMode, shared.gameMode);
		Assert.False(shared.isBossThisMission);
		Wait(8);
		Assert.Equal("GameScene", Scene);
	}

	// The save's account is one the server made (as StartLoadingScene asks for it).
	static void ServerAccount()
	{
		PlayerInfoData p = Info;
		// p is read before the request. The callback puts the server's key and token into it and
		// saves it.
		Http().CreateAccount((key, token, ok) => { p.usr_key = key; p.usr_token = token; FileDataManager.SetPlayerUserInfoData(p); });
		Wait(0.1f);
	}

	// A player on this device (the test's data folder or another) with a server account, Facebook linked as the environment says.
	void Device(string dir, string fbId, string name)
	{
		Environment.SetEnvironmentVariable("FB_USER_ID", fbId);
		Environment.SetEnvironmentVariable("FB_USER_NAME", name);
		// Restarts the Player on this folder. The server address is set here because
		// GameTest.Start is not used.
		Player.Start(dir, "TitleScene");
		Http().serverAddress = "http://127.0.0.1:" + server.Port + "/";
		Wait(3);
		// A save that is not linked yet gets a server account and connects to Facebook. A folder
		// that is already linked skips this, so calling again only switches back to it.
		if (Info.facebookAccount == "")
		{
			ServerAccount();
			Do("send TopInterfaceLayer PushedFacebookButton", "send FacebookPopup PushedConnect", "wait 1");
			Http().SaveMyInfos(null); // the link reaches the server with the player's next saved infos
			Wait(0.1f);
		}
		Assert.Equal(fbId, Info.facebookAccount);
	}

	// Bora's device (returned) and Ari's, both linked on the server; Ari has the info window of boss mission 10 open.
	string AriAtTheBossMissionWithFriendBora()
	{
		StartServer();
		// GameTest removes only dataDir, so the tests delete this second folder themselves.
		string friend = dataDir + "-friend";
		Device(friend, "200", "Bora");
		Device(dataDir, "100", "Ari");
		FileDataManager.SetMissionCleared(GlobalConfig.MissionZoneKindOf.Photon, 9);
		// After nine Photon missions are cleared, mission 10 is the boss, so its window offers
		// help.
		OpenMission(10);
		return friend;
	}

	[Fact]
	public void HelpRequestGoesToTheFriendWhoseHelpGivesABatteryOnceThenFails()
	{
		string friend = AriAtTheBossMissionWithFriendBora();
		Assert.True(Map.cp_windowMissionInfo.isBoss);
		Do("send WindowMissionInfo PushedHelp", "wait 1");
		Assert.Equal("Bora", Get<FacebookFriendCell>("FacebookFriendCell").cp_labelOfName.text);
		// Sending goes to the one friend listed and closes the request window, leaving mission
		// info open.
		Do("send WindowRequestHelpMission PushedSend", "wait 1");
		Assert.Equal(TextLocalManager.GetText("SuccessedInvitationForBossMission"), Label(Toast));
		Assert.True(Shown("WindowMissionInfo") && !Shown("WindowRequestHelpMission"));

		// Switching back to the friend's folder shows the help mark from the request.
		Device(friend, "200", "Bora");
		Wait(1);
		Assert.True(Map.buttonOfRcvReqHelpOBJ.activeSelf);
		int battery = FileDataManager.GetBatteryCount();
		Do("send MissionLayer PushedRcvReqHelp", "wait 1");
		// One battery is paid for the first Go only. The second Go gets the fail window, and both
		// windows are left open.
		Do("send ReceiveReqHelpCell PushedGo", "send ReceiveReqHelpCell PushedGo", "wait 1"); // the second reaches the request the first closed
		Assert.Equal(battery + 1, FileDataManager.GetBatteryCount());
		Assert.True(Shown("WindowPopHelpSuccess") && Shown("WindowPopHelpFail"));
		Assert.False(Shown("ReceiveReqHelpCell"));
		// With the last request handled, the list has no cells and the help mark goes off.
		Assert.False(Map.buttonOfRcvReqHelpOBJ.activeSelf);
		System.IO.Directory.Delete(friend, true);
		Clean();
	}

	[Fact]
	public void PushInTheLobbyOpensTheReceivedHelpListAndRefreshesTheHelpMark()
	{
		string friend = AriAtTheBossMissionWithFriendBora();
		Do("send WindowMissionInfo PushedHelp", "wait 1", "send WindowRequestHelpMission PushedSend", "wait 1");

		Device(friend, "200", "Bora");
		// The mark is turned off first, so turning back on can only come from the push.
		Map.buttonOfRcvReqHelpOBJ.SetActive(false);
		// A push while the lobby is open shows the received-help list with the request and turns
		// the mark back on.
		Do("push {\"message\":\"Ari needs help\"}", "wait 1");
		Assert.True(Shown("WindowReceiveReqHelpMission") && Shown("ReceiveReqHelpCell"));
		Assert.True(Map.buttonOfRcvReqHelpOBJ.activeSelf);
		System.IO.Directory.Delete(friend, true);
		Clean();
	}

	[Fact]
	public void UpgradeSpendsLevelUpGoldUntilTheLastGradeOrOpensLackOfGold()
	{
		EnterLobby();
		FileDataManager.SetGoldCount(100000);
		Do("send BottomInterfaceLayer PushedBase", "wait 0.5", "send BaseDroneCard1 PushedProfile", "wait 0.5");
		for (int level = 2; level <= 3; level++)
		{
			// The cost is read before each upgrade, so each step is checked against the price of
			// the level being left.
			int cost = Drone(0).lvup_gold, gold = FileDataManager.GetGoldCount();
			Do("send WindowBaseDroneInfo PushedUpgradeButton", "wait 1.5");
			Assert.Equal(level, Drone(0).droneLevel);
			Assert.Equal(gold - cost, FileDataManager.GetGoldCount());
		}
		int kept = FileDataManager.GetGoldCount();
		// At level 3 the upgrade button is hidden. Pressing it anyway changes neither level nor
		// gold.
		Assert.False(Get<WindowBaseDroneInfo>("WindowBaseDroneInfo").buttonOfUpgradeOBJ.activeSelf);
		Do("send WindowBaseDroneInfo PushedUpgradeButton", "wait 1.5");
		Assert.Equal(3, Drone(0).droneLevel);
		Assert.Equal(kept, FileDataManager.GetGoldCount());
		Do("send LackOfGoldPopup PushedCloseButton", "send WindowBaseDroneInfo PushedCloseButton", "send BaseLeaderDroneCard1 PushedProfileIcon", "wait 0.5");
		int leaderCost = Leader(0).lvup_gold;
		Do("send WindowBaseLeaderDroneInfo PushedUpgradeButton", "wait 1.5");
		Assert.Equal(2, Leader(0).droneLevel);
		Assert.Equal(kept - leaderCost, FileDataManager.GetGoldCount());
		FileDataManager.SetGoldCount(0);
		// With no gold, the leader upgrade opens LackOfGoldPopup and keeps level 2.
		Do("send WindowBaseLeaderDroneInfo PushedUpgradeButton", "wait 1.5");
		Assert.True(Shown("LackOfGoldPopup"));
		Assert.Equal(2, Leader(0).droneLevel);
		Clean();
	}

	[Fact]
	public void SellingAddsThePriceRemovesTheDroneAndUnequipsIt()
	{
		EnterLobby();
		DroneInfoData phantom = Drone(0), blackbun = Leader(0), magnone = Own(GlobalConfig.DroneKindOf.Photon10_Leader_Magnone, true);
		// The new leader is put on both teams and Phantom on the defence team, so selling them
		// must clear those slots.
		FileDataManager.AttackTeamEdit_EquipLeaderDrone(magnone.uuid, false);
		FileDataManager.DefenseTeamEdit_EquipLeaderDrone(magnone.uuid, false);
		FileDataManager.DefenseTeamEdit_EquipDrone(phantom.uuid, false);
		DroneInfoData stingbin = Own(GlobalConfig.DroneKindOf.Photon2_Stingbin, false);
		// gold already includes Stingbin's price, since Stingbin is sold first.
		int gold = FileDataManager.GetGoldCount() + stingbin.sell_price;
		Do("send BottomInterfaceLayer PushedBase", "wait 0.5", "send BaseDroneCard2 PushedSell", "wait 0.5", "send WindowSellPopup PushedOK");
		// Selling the unequipped Stingbin leaves the defence team's Phantom in place.
		Assert.Equal(phantom.uuid, Info.uuidOfDefenseTeamDrone);
		Do("send BaseDroneCard1 PushedSell", "wait 0.5");
		Assert.Equal(phantom.sell_price.ToString(), Label("cp_labelOfSellPrice"));
		Do("send WindowSellPopup PushedOK");
		Assert.Equal(0, FileDataManager.GetHaveDroneCount());
		// Selling Phantom clears both the attack slot it had from the start and the defence slot.
		Assert.Equal(new[] { "", "" }, new[] { Info.uuidOfAtckTeamDrone1, Info.uuidOfDefenseTeamDrone });
		Do("send BaseLeaderDroneCard2 PushedSell", "wait 0.5", "send WindowSellPopup PushedOK");
		Assert.Equal(gold + phantom.sell_price + magnone.sell_price, FileDataManager.GetGoldCount());
		Assert.Equal(blackbun.uuid, Leader(0).uuid);
		Assert.Equal(1, FileDataManager.GetHaveLeaderDroneCount());
		// With the selected leader sold, both teams fall back to the remaining starter leader, and
		// the second leader card shows no drone.
		Assert.Equal(new[] { blackbun.uuid, blackbun.uuid }, new[] { Info.uuidOfSelectedAttakLeaderDrone, Info.uuidOfSelectedDefenseLeaderDrone });
		Assert.False(Get<BaseLayer>("BaseLayer").arrayOfLeaderDroneCards[1].haveDroneCardOBJ.activeSelf);
		Clean();
	}

	[Fact]
	public void SkinIsBoughtWithArtifactsAndSelectedOrRefusedAndChangesAreSaved()
	{
		EnterLobby();
		FileDataManager.SetArtifactCount(2);
		Do("send BottomInterfaceLayer PushedBase", "wait 0.5", "send BaseLeaderDroneCard1 PushedSkin", "wait 0.5");
		Do("send WindowBuySkin PushedSkin3Buy");
		// Two artifacts are not enough for skin 3, which shows the lack toast and stays
		// unavailable.
		Assert.Equal(TextLocalManager.GetText("ArtifactLack"), Label(Toast));
		Assert.False(Leader(0).isAvailableSkin3);
		Do("send WindowBuySkin PushedSkin2Buy");
		// Skin 2 costs both artifacts, is selected at once and shows its change button.
		Assert.Equal(0, FileDataManager.GetArtifactCount());
		Assert.True(Leader(0).isAvailableSkin2);
		Assert.Equal(GlobalConfig.SkinKindOf.Skin2, Leader(0).selectedSkinKindOf);
		Assert.True(Get<WindowBuySkin>("WindowBuySkin").cp_skinCard2.buttonOfChangeOBJ.activeSelf);
		Do("send WindowBuySkin PushedSkin1Change");
		Assert.Equal(GlobalConfig.SkinKindOf.Skin1, Leader(0).selectedSkinKindOf);
		// the bought skin and the chosen one outlast a level-up
		FileDataManager.SetGoldCount(100000);
		Do("send WindowBuySkin PushedSkin2Change", "send WindowBuySkin PushedCloseButton", "send BaseLeaderDroneCard1 PushedProfileIcon", "wait 0.5", "send WindowBaseLeaderDroneInfo PushedUpgradeButton", "wait 1.5");
		Assert.Equal(2, Leader(0).droneLevel);
		Assert.True(Leader(0).isAvailableSkin2);
		Assert.Equal(GlobalConfig.SkinKindOf.Skin2, Leader(0).selectedSkinKindOf);
		Clean();
	}

	[Fact]
	public void TeamEditEquipsResetsChoosesLeaderAndOpensDefenceAfterMissionTen()
	{
		EnterLobby();
		DroneInfoData stingbin = Own(GlobalConfig.DroneKindOf.Photon2_Stingbin, false), magnone = Own(GlobalConfig.DroneKindOf.Photon10_Leader_Magnone, true);
		// Slot 3's add button equips the owned Stingbin and saves it.
		Do("send BottomInterfaceLayer PushedTeamEditLayer", "wait 0.5", "send AttackDroneCard3 PushedAddButton", "wait 0.5", "send WindowDroneTeamSelect PushedSelect");
		Assert.Equal(stingbin.uuid, Info.uuidOfAtckTeamDrone3);
		Assert.Equal(stingbin.uuid, Get<TeamEditDroneCard>("AttackDroneCard3").droneData.uuid);
		Do("send WindowAttackTeamEdit PushedResetButton");
		// Reset empties every attack slot. The concatenation is empty only if slots 1 and 3 are
		// both empty.
		Assert.Equal("", Info.uuidOfAtckTeamDrone1 + Info.uuidOfAtckTeamDrone3);
		Assert.False(Get<TeamEditDroneCard>("AttackDroneCard1").isEquiped);
		Do("send WindowAttackTeamEdit PushedLeaderDrone", "wait 0.5", "send SelectLeaderCard2 PushedSelect");
		Assert.Equal(magnone.uuid, Info.uuidOfSelectedAttakLeaderDrone);
		Assert.Equal(SelectLeaderCard.StateOfSelectLeaderCard.Selected, Get<SelectLeaderCard>("SelectLeaderCard2").stateOfCurrent);
		// The team window's AP label shows the chosen leader's life.
		Assert.Equal(magnone.life.ToString(), Get<WindowAttackTeamEdit>("WindowAttackTeamEdit").cp_labelOfAP.text);
		Do("send WindowLeaderDroneSelect PushedCloseButton", "send BottomInterfaceLayer PushedDefenseTeamMode");
		// Before Photon mission 10 is cleared, defence mode only shows the condition toast.
		Assert.Equal(TextLocalManager.GetText("ConditionDefenseTeam"), Label(Toast));
		Assert.False(Shown("WindowDefenseTeamEdit"));
		FileDataManager.SetMissionCleared(GlobalConfig.MissionZoneKindOf.Photon, 10);
		Do("send BottomInterfaceLayer PushedDefenseTeamMode", "send DefenseDroneCard PushedAddButton", "wait 0.5", "send WindowDroneTeamSelect PushedSelect");
		Assert.True(Shown("WindowDefenseTeamEdit") && !Shown("WindowAttackTeamEdit"));
		Assert.Equal(Drone(0).uuid, Info.uuidOfDefenseTeamDrone);
		// The defence leader is already the new leader here, and its drone slot takes Drone(0).
		Assert.Equal(magnone.uuid, Info.uuidOfSelectedDefenseLeaderDrone);
		Clean();
	}

	[Fact]
	public void FirstLeaderChoiceIsSavedOnBothTeamsWithAPhantomOrRefusedWithoutServer()
	{
		StartServer();
		EnterLobby();
		ServerAccount();
		// Asks the lobby for the first-leader layer directly and picks the Graviton leader.
		Do("send LobbySceneManager ChangeLayer DroneSelectLayer", "send DroneSelectLayer PushedGraviton", "wait 0.5");
		Assert.Equal("Basher", Get<WindowLeaderDroneProfile>("WindowLeaderDroneProfile").cp_labelOfName.text);
		Do("send WindowLeaderDroneProfile PushedSelectButton", "wait 1");
		DroneInfoData basher = Leader(1);
		Assert.Equal(GlobalConfig.DroneKindOf.Graviton10_Leader_Basher, basher.kindOfDrone);
		Assert.Equal(new[] { basher.uuid, basher.uuid }, new[] { Info.uuidOfSelectedAttakLeaderDrone, Info.uuidOfSelectedDefenseLeaderDrone });
		// The first choice also adds a Phantom, making two owned drones. It saves the leader on
		// both teams and goes to MissionLayer.
		Assert.Equal(2, FileDataManager.GetHaveDroneCount());
		Assert.Equal(GlobalConfig.DroneKindOf.Photon4_Phantom, Drone(1).kindOfDrone);
		Assert.Equal(LobbySceneManager.StateOfLayer.MissionLayer, Lobby.currentLayerState);
		Assert.False(Shown("DroneSelectLayer"));
		server.Stop();
		// Clearing server stops later helpers from pointing at the stopped port.
		server = null;
		Do("send LobbySceneManager ChangeLayer DroneSelectLayer", "send DroneSelectLayer PushedBoson", "send WindowLeaderDroneProfile PushedSelectButton", "wait 1");
		// Without a server the choice is refused with a toast. Leaders and selection stay as they
		// were, and the profile window stays open.
		Assert.Equal(TextLocalManager.GetText("ServerFailFirstLeaderDrnChoice"), Label(Toast));
		Assert.Equal(2, FileDataManager.GetHaveLeaderDroneCount());
		Assert.Equal(basher.uuid, Info.uuidOfSelectedAttakLeaderDrone);
		Assert.True(Shown("WindowLeaderDroneProfile"));
		Clean();
	}
}
