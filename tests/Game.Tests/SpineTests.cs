/*
 * Runs the game from a cold start through Logo, Story, Title and Lobby with timed waits, checking
 * what each scene shows and what it stores. FirstRun is the shared prefix: it skips the story with
 * a touch and ends in the lobby. Saved data persists between Start calls inside one test, so a
 * second Start sees the first run's state and skips the story.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Issue 2 jobs: the start of the game, Logo → Story → Title → Lobby, as the Player runs it.
public class SpineTests : GameTest
{
	// Logo, skipped story, Title's loading, until the lobby is loaded and the iron door has opened.
	void FirstRun()
	{
		Start();
		Wait(1.5f);
		Assert.Equal("StoryScene", Scene);
		Do("touch", "wait 0.3");
		Assert.Equal("TitleScene", Scene);
		Wait(1.5f);
		Assert.Equal("LobbyScene", Scene);
	}

	[Fact]
	public void FirstRunShowsLogoStoryAndTitleThenCreatesAccountAndLoadsLobbyBehindIronDoor()
	{
		Start();
		// At 0.6 s the logo is mid-fade (alpha strictly between 0.1 and 0.9), and a push arriving
		// then must already have left a token saved.
		Wait(0.6f);
		Do("push Ari needs help");
		float alpha = Get<tk2dSprite>("logoSprite").color.a;
		Assert.InRange(alpha, 0.1f, 0.9f);
		Assert.False(string.IsNullOrEmpty(FileDataManager.GetPushAlarmToken()));
		Wait(0.9f);
		Assert.Equal("StoryScene", Scene);
		Assert.True(FileDataManager.GetOpeningSceneSee());
		// The second story cut is hidden at first and shown after 3 more seconds, which checks
		// that the cuts advance by themselves.
		GameObject cut2 = Get<StorySceneManager>("StorySceneManager").arrayOfStoryCutSprite[1].gameObject;
		Assert.False(cut2.activeSelf);
		Wait(3f);
		Assert.True(cut2.activeSelf);
		Do("touch", "wait 0.3");

		Assert.Equal("TitleScene", Scene);
		Assert.Equal(1f, Get<UISlider>("cp_workingProgressBar").sliderValue, 3);
		Assert.NotNull(Player.Find("LoadingIronDoor"));
		Assert.True(Player.Find("workFailPopupOBJ") == null && Player.Find("firstUserRewardPanelOBJ") == null);
		Assert.True(File.Exists(Path.Combine(dataDir, "missionlist_group5.dat")));
		PlayerInfoData info = FileDataManager.GetPlayerUserInfoData();
		Guid key;
		Assert.True(Guid.TryParse(info.usr_key, out key) && Guid.TryParse(info.usr_token, out key));
		Assert.Equal(1, info.progressMissionGroupNumber);
		Assert.Equal(new[] { 5, 300, 5 }, new[] { FileDataManager.GetOilCount(), FileDataManager.GetGoldCount(), FileDataManager.GetBatteryCount() });

		// The iron door outlives the switch to LobbyScene and is gone a second later.
		Wait(0.6f);
		Assert.Equal("LobbyScene", Scene);
		Assert.NotNull(Player.Find("LoadingIronDoor"));
		Wait(1f);
		Assert.Null(Player.Find("LoadingIronDoor"));
		Clean();
	}

	[Fact]
	public void SecondRunGoesFromLogoStraightToTitleAndKeepsAccountAndGold()
	{
		FirstRun();
		string key = FileDataManager.GetPlayerUserInfoData().usr_key;
		FileDataManager.AddGoldCount(50);

		// The story was marked seen by the first run, so the logo goes straight to Title.
		Start();
		Wait(1.5f);
		Assert.Equal("TitleScene", Scene);
		Wait(1.5f);
		Assert.Equal("LobbyScene", Scene);
		Assert.Equal(key, FileDataManager.GetPlayerUserInfoData().usr_key);
		// 300 gold from the first run's new account plus the 50 added above.
		Assert.Equal(350, FileDataManager.GetGoldCount());
	}

	[Fact]
	public void FailedPushRegistrationStillReachesTitle()
	{
		// The static flag makes push registration fail, and the chain must still reach the lobby
		// with no token saved.
		PushService.FailRegistration = true;
		FirstRun();
		Assert.True(string.IsNullOrEmpty(FileDataManager.GetPushAlarmToken()));
	}
}
