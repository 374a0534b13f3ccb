/*
 * Exercises the server-backed game flows against a test server: account creation in
 * StartLoadingScene, backup and restore by Facebook id, friend help requests, PvP results and
 * rankings. FirstAccount and Account create accounts, through the scene or directly through
 * Http(), and Connect stores each one as the saved player and can link a Facebook id. Use switches
 * which saved player the later Http() calls act for, so a test can play two accounts in turn. Each
 * request is followed by a Wait so its callback has filled the captured variables before the
 * asserts read them.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using Kind = GlobalConfig.DroneKindOf;

// Issue 3: account creation in StartLoadingScene, and the server calls that later screens rest on.
public class ServerTests : GameTest
{
	// StartLoadingScene has created this player's account on the server; it is then linked to fbId.
	PlayerInfoData FirstAccount(string fbId)
	{
		StartServer();
		Start("StartLoadingScene");
		Wait(2f);
		// The account is read back from the saved player data rather than from a callback, so it
		// is only there once the 2-second wait above has let the scene finish.
		PlayerInfoData p = FileDataManager.GetPlayerUserInfoData();
		Connect(p, fbId);
		return p;
	}

	// Another device: a new account through HttpsManager, made the saved player.
	PlayerInfoData Account(string fbId)
	{
		PlayerInfoData p = new PlayerInfoData();
		// The callback fills p in place; Connect runs after the wait, so it stores p with its key
		// and token already set.
		Http().CreateAccount((key, token, ok) => { p.usr_key = key; p.usr_token = token; });
		Wait(0.1f);
		Connect(p, fbId);
		return p;
	}

	void Connect(PlayerInfoData p, string fbId)
	{
		// p is saved before the null check, so Account(null) still makes the new, unlinked account
		// the current player.
		Use(p);
		if (fbId == null) return;
		p.facebookAccount = fbId;
		// p is saved a second time so the stored player carries facebookAccount before
		// FacebookConnect is sent.
		Use(p);
		// The battery count the server returns replaces the local count, and ok is ignored; the
		// help test later reads this count as its baseline.
		Http().FacebookConnect(fbId, "N" + fbId, (battery, ok) => FileDataManager.SetBatteryCount(battery));
		Wait(0.1f);
	}

	static void Use(PlayerInfoData p) { FileDataManager.SetPlayerUserInfoData(p); }

	[Fact]
	public void StartLoadingSceneGetsAccountFromServerAndTouchLoadsLobby()
	{
		StartServer();
		Start("StartLoadingScene");
		// the server is down: the failure is shown and a touch starts the scene over
		server.Stop();
		Wait(2f);
		Assert.Equal(TextLocalManager.GetText("ServerWorkFail"), Get<UILabel>("cp_labelOfStateDescript").text);
		StartServer();
		Do("touch");
		// The two reads at 1.4 s and 1.9 s after the touch bound when the restarted scene stores
		// its new key: still empty at the first, set by the second.
		Wait(1.4f);
		Assert.Equal("", FileDataManager.GetPlayerUserInfoData().usr_key);
		Wait(0.5f);
		Assert.NotEqual("", FileDataManager.GetPlayerUserInfoData().usr_key);
		bool known = false;
		// A successful MissionCompleted shows that the server accepts the key the scene stored.
		Http().MissionCompleted(1, 1, ok => known = ok);
		Wait(0.1f);
		Assert.True(known);
		Assert.Equal(1f, Get<UISlider>("cp_sliderOfLoadProgress").sliderValue);
		Assert.Equal("TOUCH SCREEN...", Get<UILabel>("cp_labelOfLoading").text);
		Do("touch", "wait 0.1");
		Assert.Equal("LobbyScene", Scene);
		Wait(1);
		Clean();
	}

	[Fact]
	public void StartLoadingSceneWithoutServerStaysWithoutException()
	{
		// Binding to port 0 lets the OS choose a free port; stopping the listener leaves that port
		// with nothing listening, so every request is refused.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int closedPort = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Start("StartLoadingScene");
		Http().serverAddress = "http://127.0.0.1:" + closedPort + "/";
		// The wait covers the scene's start, the client's response timeout and one more second, so
		// any timeout handling has run before the checks.
		Wait(1.5f + DF.TIMEOUT_FROM_SERVER_RESPONSE + 1f);
		Do("touch", "wait 0.1");
		Assert.Equal("StartLoadingScene", Scene);
		Assert.Equal("", FileDataManager.GetPlayerUserInfoData().usr_key);
		Assert.Equal(0f, Get<UISlider>("cp_sliderOfLoadProgress").sliderValue);
		Assert.NotEqual("TOUCH SCREEN...", Get<UILabel>("cp_labelOfLoading").text);
		// Any logged line containing "Exception" fails the test, so a refused connection has to be
		// handled without one.
		Assert.DoesNotContain(output, s => s.Contains("Exception"));
	}

	[Fact]
	public void SavedInfosAreRestoredOnAnotherDeviceForTheSameFacebookId()
	{
		PlayerInfoData a = FirstAccount("fb-a");
		DroneInfoData leader = SchemaFileManager.GetDroneInfoData(Kind.Photon10_Leader_Magnone, 3, 40);
		leader.uuid = "L";
		FileDataManager.AddNewHaveLeaderDrone(leader);
		FileDataManager.SetGoldCount(1234);
		a.progressMissionNumber = 4;
		Use(a);
		bool saved = false;
		Http().SaveMyInfos(ok => saved = ok);
		Wait(0.1f);
		Assert.True(saved);

		// A new account with no Facebook link becomes current, so the restore calls below come
		// from a different account than the one that saved.
		Account(null);
		// found starts as true, so the assertion below only passes if the callback for the unknown
		// id "fb-x" really ran and reported failure.
		bool available = false, found = true;
		HttpsReturnValue_RestoreData data = null;
		Http().BackupAvailableCheck("fb-a", (yes, ok) => available = yes && ok);
		Http().GetRestoreDatas("fb-a", (d, ok) => data = d);
		Http().GetRestoreDatas("fb-x", (d, ok) => found = ok);
		Wait(0.1f);
		Assert.True(available);
		Assert.False(found);
		// The restored data gives back the first account's key and token, not the new device's,
		// together with the saved gold and mission number.
		Assert.Equal(new object[] { a.usr_key, a.usr_token, 1234, 4 }, new object[] { data.usr_key, data.usr_token, data.gold, data.missionNumber });
		DroneInfoData back = data.arrayOfLeaderDroneInfo[0];
		Assert.Equal(new object[] { "L", Kind.Photon10_Leader_Magnone, 3, 40, leader.life }, new object[] { back.uuid, back.kindOfDrone, back.droneLevel, back.exp_now, back.life });
	}

	[Fact]
	public void HelpRequestIsListedForTheFriendAndAnsweredOnce()
	{
		FirstAccount("fb-a");
		bool requested = false;
		// The request names fb-b as the friend; the list read from fb-b's account later shows fb-b
		// as fb_friend1_id and an empty second friend.
		Http().RequestHelpMission("fb-b", 3, 1, ok => requested = ok);
		Wait(0.1f);
		Assert.True(requested);
		Account("fb-b");
		// Baseline battery after Account's FacebookConnect, so the answers below can be checked
		// relative to it.
		int battery = FileDataManager.GetBatteryCount();
		List<HttpsReturnValue_GetHelpMissionList> asked = null;
		Http().GetHelpMissionList((list, ok) => asked = list);
		Wait(0.1f);
		Assert.Single(asked);
		Assert.Equal(new[] { "fb-a", "fb-b", "" }, new[] { asked[0].request_facebook_id, asked[0].fb_friend1_id, asked[0].fb_friend2_id });

		List<string> answers = new List<string>();
		Http().IWillHelpMission(asked[0].req_mission_id, (helped, count, ok) => answers.Add(helped + " " + count + " " + ok));
		Wait(0.1f);
		Http().IWillHelpMission(asked[0].req_mission_id, (helped, count, ok) => answers.Add(helped + " " + count + " " + ok));
		Http().GetHelpMissionList((list, ok) => asked = list);
		Wait(0.1f);
		// The first answer helps and adds one battery, while a repeat on the same request reports
		// false and leaves the battery unchanged; answered requests drop out of the list.
		Assert.Equal(new[] { "True " + (battery + 1) + " True", "False " + battery + " True" }, answers);
		Assert.Empty(asked);
	}

	[Fact]
	public void PvpResultsAddUpForAttackerAndDefender()
	{
		PlayerInfoData a = FirstAccount("fb-a");
		Account("fb-b");
		DroneInfoData leader = SchemaFileManager.GetDroneInfoData(Kind.Photon10_Leader_Magnone, 1, 0);
		leader.uuid = "LB";
		FileDataManager.AddNewHaveLeaderDrone(leader);
		// fb-b's new leader is put in its defense team, which gives it the defense leader that
		// makes it listable as a PvP opponent.
		FileDataManager.DefenseTeamEdit_EquipLeaderDrone("LB", false);
		FileDataManager.SetGoldCount(500);
		Http().SaveMyInfos(null);
		Wait(0.1f);
		PlayerInfoData b = FileDataManager.GetPlayerUserInfoData();

		Use(a);
		List<HttpsReturnValue_LoadPVPUserInfos> users = null;
		Http().LoadPVPUserInfos((list, ok) => users = list);
		Wait(0.1f);
		// Seen from fb-a, the one opponent is fb-b; it shows its leader's life as AP and a gold of
		// 50 for the 500 it saved.
		Assert.Equal(new object[] { 1, "fb-b", leader.life, 50 }, new object[] { users.Count, users[0].facebook_id, users[0].leaderDrone_AP, users[0].gold });
		List<HttpsReturnValue_ProcessPvpResult> results = new List<HttpsReturnValue_ProcessPvpResult>();
		Http().ProcessPvpResult(users[0].pvp_id, true, (r, ok) => results.Add(r));
		Http().ProcessPvpResult(users[0].pvp_id, false, (r, ok) => results.Add(r));
		Wait(0.1f);
		Assert.Equal(new[] { 1, 0, 50 }, new[] { results[0].win_atk, results[0].lose_atk, results[0].gold });
		// Counts add up over the two calls: the win gives win_atk 1 and 50 gold, and the loss then
		// adds lose_atk 1 and pays no gold.
		Assert.Equal(new[] { 1, 1, 0 }, new[] { results[1].win_atk, results[1].lose_atk, results[1].gold });

		Use(b);
		HttpsReturnValue_RankingData ranking = null;
		Http().GetRankingDatas((r, ok) => ranking = r);
		Wait(0.1f);
		// Switching back to fb-b reads the defender's side after one win and one loss against it,
		// with no attack points of its own.
		Assert.Equal(new[] { 11, 1, 0 }, new[] { ranking.myDefPoint, ranking.myDefRanking, ranking.myAtkPoint });
	}
}
