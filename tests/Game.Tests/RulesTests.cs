/*
 * Checks the rules the game rests on without entering the lobby: currency counts, owned drones and
 * leaders, team slots and mission progress in FileDataManager, schema lookups, timed
 * BBActionManager actions, the kind-to-race mapping and BBJson. xUnit builds a new instance for
 * every test, so each one starts StartLoadingScene and copies the schema files before its first
 * line runs; the schema lookups and the Drone helper depend on that copy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Kind = GlobalConfig.DroneKindOf;
using Zone = GlobalConfig.MissionZoneKindOf;

// The rules the start rests on: saved data, schema lookups, timed actions, drone ranges, JSON.
public class RulesTests : GameTest
{
	// The schema files copied by the game's own routine.
	internal static void CopySchema()
	{
		// Pumps the enumerator to its end on the calling thread instead of running it as a
		// coroutine, so the schema files are in place when CopySchema returns.
		IEnumerator copy = SchemaFileManager.CopyFileAsyncFromResourcepathToPersistent(null);
		while (copy.MoveNext()) { }
	}

	public RulesTests()
	{
		Start("StartLoadingScene");
		CopySchema();
	}

	static DroneInfoData Drone(Kind kind, int level, string uuid)
	{
		// The third argument is the starting exp, as the schema test shows with 7; the uuid is
		// then set on the returned data.
		DroneInfoData d = SchemaFileManager.GetDroneInfoData(kind, level, 0);
		d.uuid = uuid;
		return d;
	}

	[Fact]
	public void CurrenciesAddToSavedCountsAndOilStopsAtMax()
	{
		// A fresh save has no oil. Gold 300 - 120 = 180, batteries 3 + 2 = 5, and oil 3 + 4 = 7 is
		// held at COUNT_OF_MAX_OIL.
		Assert.Equal(0, FileDataManager.GetOilCount());
		FileDataManager.SetGoldCount(300);
		FileDataManager.AddGoldCount(-120);
		FileDataManager.AddBatteryCount(3);
		FileDataManager.AddBatteryCount(2);
		FileDataManager.SetOilCount(3);
		FileDataManager.AddOilCount(4);
		Assert.Equal(new[] { 180, 5, GlobalConfig.COUNT_OF_MAX_OIL }, new[] { FileDataManager.GetGoldCount(), FileDataManager.GetBatteryCount(), FileDataManager.GetOilCount() });
	}

	[Fact]
	public void DronesAreAddedUpgradedUpToLastLevelAndRemoved()
	{
		FileDataManager.AddNewHaveDrone(Drone(Kind.Photon1_Lumicact, 1, "a"));
		FileDataManager.AddNewHaveDrone(Drone(Kind.Photon2_Stingbin, 1, "b"));
		// A drone with an empty uuid is not added, so the count stays 2.
		FileDataManager.AddNewHaveDrone(Drone(Kind.Photon3_Foxtail, 1, ""));
		Assert.Equal(2, FileDataManager.GetHaveDroneCount());

		// Upgrading a takes it to level 2 with 220 life and 44 damage in the save, and leaves b at
		// level 1.
		DroneInfoData up = FileDataManager.UpgradeDrone(FileDataManager.GetDroneDataWithUUID("a"));
		DroneInfoData saved = FileDataManager.GetDroneDataWithUUID("a");
		Assert.Equal(new[] { 2, 220, 44 }, new[] { saved.droneLevel, saved.life, saved.dmg });
		Assert.Equal(1, FileDataManager.GetDroneDataWithUUID("b").droneLevel);
		// The object an upgrade returns can be upgraded again, to level 3; a further upgrade
		// returns null and the saved level stays 3.
		Assert.NotNull(FileDataManager.UpgradeDrone(up));
		Assert.Null(FileDataManager.UpgradeDrone(FileDataManager.GetDroneDataWithUUID("a")));
		Assert.Equal(3, FileDataManager.GetDroneDataWithUUID("a").droneLevel);

		FileDataManager.RemoveHaveDroneDataWithUUID("a");
		Assert.Null(FileDataManager.GetDroneDataWithUUID("a"));
		Assert.Equal(1, FileDataManager.GetHaveDroneCount());
	}

	[Fact]
	public void LeadersAreCappedUpgradedToLevelFourAndRemoved()
	{
		// One more leader than the cap is added, as L0 up to L(max); the last is refused. Removing
		// L0 later leaves 4, so the cap is 5 and L5 is the refused one.
		for (int i = 0; i < GlobalConfig.COUNT_OF_LEADER_DRONE_HAVE_MAX_COUNT + 1; i++)
			FileDataManager.AddNewHaveLeaderDrone(Drone(Kind.Photon10_Leader_Magnone, 1, "L" + i));
		Assert.Equal(GlobalConfig.COUNT_OF_LEADER_DRONE_HAVE_MAX_COUNT, FileDataManager.GetHaveLeaderDroneCount());
		Assert.Null(FileDataManager.GetLeaderDroneDataWithUUID("L5"));

		// Each upgrade of L0 returns the new level, 2 then 3 then 4; the next request returns
		// null, and the saved life matches the schema's level 4 entry.
		for (int level = 2; level <= 4; level++)
			Assert.Equal(level, FileDataManager.UpgradeLeaderDrone(FileDataManager.GetLeaderDroneDataWithUUID("L0")).droneLevel);
		Assert.Null(FileDataManager.UpgradeLeaderDrone(FileDataManager.GetLeaderDroneDataWithUUID("L0")));
		Assert.Equal(SchemaFileManager.GetDroneInfoData(Kind.Photon10_Leader_Magnone, 4, 0).life, FileDataManager.GetLeaderDroneDataWithUUID("L0").life);
		Assert.Equal(1, FileDataManager.GetLeaderDroneDataWithUUID("L1").droneLevel);

		FileDataManager.RemoveHaveLeaderDroneDataWithUUID("L0");
		Assert.Null(FileDataManager.GetLeaderDroneDataWithUUID("L0"));
		Assert.Equal(4, FileDataManager.GetHaveLeaderDroneCount());
	}

	[Fact]
	public void TeamsEquipIntoEmptySlotsAndUnequipByUuidOrSlot()
	{
		FileDataManager.AddNewHaveDrone(Drone(Kind.Photon1_Lumicact, 1, "weak"));
		FileDataManager.AddNewHaveDrone(Drone(Kind.Photon1_Lumicact, 3, "strong"));
		// x goes straight into slot 2, so auto equip fills the first empty slots, weak into 1 and
		// strong into 3; equipping an empty uuid leaves slot 4 empty.
		FileDataManager.AttackTeamEdit_EquipDrone("x", 2, false);
		FileDataManager.AttackTeamEdit_AutoEquipDrone_IfEmptyPlace("weak");
		FileDataManager.AttackTeamEdit_AutoEquipDrone_IfEmptyPlace("strong");
		FileDataManager.AttackTeamEdit_EquipDrone("", 4, false);
		PlayerInfoData p = FileDataManager.GetPlayerUserInfoData();
		Assert.Equal(new[] { "weak", "x", "strong", "" }, new[] { p.uuidOfAtckTeamDrone1, p.uuidOfAtckTeamDrone2, p.uuidOfAtckTeamDrone3, p.uuidOfAtckTeamDrone4 });

		// Unequipping by uuid clears slot 1 and by slot number clears slot 2; the defense auto
		// pick chooses strong, the level 3 drone, and an empty leader uuid leaves the defense
		// leader empty.
		FileDataManager.AttackTeamEdit_UnEquipDrone("weak", false);
		FileDataManager.AttackTeamEdit_UnEquipDrone(2, false);
		FileDataManager.DefenseTeamEdit_AutoEquipDrone_BestApDroneChoice(false);
		FileDataManager.DefenseTeamEdit_EquipLeaderDrone("", false);
		p = FileDataManager.GetPlayerUserInfoData();
		Assert.Equal(new[] { "", "", "strong", "strong", "" }, new[] { p.uuidOfAtckTeamDrone1, p.uuidOfAtckTeamDrone2, p.uuidOfAtckTeamDrone3, p.uuidOfDefenseTeamDrone, p.uuidOfSelectedDefenseLeaderDrone });

		FileDataManager.DefenseTeamEdit_UnEquipDrone(false);
		Assert.Equal("", FileDataManager.GetPlayerUserInfoData().uuidOfDefenseTeamDrone);
	}

	[Fact]
	public void MissionClearedMovesProgressOnlyForwardAndToNextIslandAfterLast()
	{
		// The call returns true only when progress moves: a repeat of mission 1 is false, a jump
		// to 3 is true.
		Assert.True(FileDataManager.SetMissionCleared(Zone.Photon, 1));
		Assert.False(FileDataManager.SetMissionCleared(Zone.Photon, 1));
		Assert.True(FileDataManager.SetMissionCleared(Zone.Photon, 3));
		Assert.Equal(3, FileDataManager.GetPlayerUserInfoData().progressMissionNumber);
		// Clearing Photon mission 10 moves progress to Graviton mission 0; clearing it again is
		// false, and Graviton 1 then counts.
		Assert.True(FileDataManager.SetMissionCleared(Zone.Photon, 10));
		PlayerInfoData p = FileDataManager.GetPlayerUserInfoData();
		Assert.Equal(new[] { (int)Zone.Graviton, 0 }, new[] { p.progressMissionGroupNumber, p.progressMissionNumber });
		Assert.False(FileDataManager.SetMissionCleared(Zone.Photon, 10));
		Assert.True(FileDataManager.SetMissionCleared(Zone.Graviton, 1));
		Assert.Equal(1, FileDataManager.GetPlayerUserInfoData().progressMissionNumber);
	}

	[Fact]
	public void SchemaFindsDronesAndMissionsAndNullForUnknown()
	{
		// Leader Magnone at level 2 with exp 7 gives 800 life, 160 damage and 80 defense; an
		// unknown kind gives null.
		DroneInfoData d = SchemaFileManager.GetDroneInfoData(Kind.Photon10_Leader_Magnone, 2, 7);
		Assert.Equal(new[] { 2, 800, 160, 80, 7 }, new[] { d.droneLevel, d.life, d.dmg, d.def, d.exp_now });
		Assert.Equal(GlobalConfig.DroneRankKindOf.Leader, d.rank);
		Assert.Equal(GlobalConfig.DroneRaceKindOf.Photon, d.kindOfRace);
		Assert.Null(SchemaFileManager.GetDroneInfoData(Kind.None, 1, 0));

		// Graviton mission 3 has two stages and two enemy entries: the first takes life and time
		// from Vulture at level 2, the second is fixed at 550 and 11. Mission 11 does not exist,
		// and DarkSpace has 10 missions.
		SchemaMissionInfoData m = SchemaFileManager.GetMissionInfoData(Zone.Graviton, 3);
		Assert.Equal(new[] { 3, 2, 2 }, new[] { m.missionNumber, m.countOfStageThisMission, m.arrayOfEnymyDroneInfo.Count });
		EnymyDroneInfo enemy = m.arrayOfEnymyDroneInfo[0], tower = m.arrayOfEnymyDroneInfo[1];
		DroneInfoData vulture = SchemaFileManager.GetDroneInfoData(Kind.DarkSpace3_Vulture, 2, 0);
		Assert.Equal(new[] { vulture.life, vulture.time }, new[] { enemy.life, enemy.time });
		Assert.Equal(new[] { 550, 11 }, new[] { tower.life, tower.time });
		Assert.Null(SchemaFileManager.GetMissionInfoData(Zone.Graviton, 11));
		Assert.Equal(10, SchemaFileManager.GetMissionCount(Zone.DarkSpace));
	}

	[Fact]
	public void SequenceCallsBackAfterAllItsActionsAndAfterEachLoop()
	{
		GameObject go = new GameObject("faded");
		go.AddComponent<UISprite>();
		BBActionManager actions = BBActionManager.shared();
		int done = 0;
		// Two 0.5 s fades run one after the other: at 0.5 s alpha is near 0, at 0.9 s the callback
		// has not run, and by 1.1 s it has run once.
		BBActionSequence once = actions.BBAction_Sequence(actions.BBAction_FadeTo(go, 0.5f, 0f, 0f, BBActionManager.BBActionGraphicType.NGUI),
			actions.BBAction_FadeTo(go, 0.5f, 0f, 1f, BBActionManager.BBActionGraphicType.NGUI));
		once.completeCallback += delegate { done++; };
		once.RunAction();
		Wait(0.5f);
		Assert.InRange(go.GetComponent<UISprite>().color.a, 0f, 0.05f);
		Wait(0.4f);
		Assert.Equal(0, done);
		Wait(0.2f);
		Assert.Equal(1, done);

		// Two 0.5 s moves looped twice last 2 s; at 1.9 s this sequence has not called back, and
		// by 2.1 s it has called back once and is finished.
		BBActionSequence twice = actions.BBAction_Sequence(actions.BBAction_MoveTo(go, 0.5f, 0f, Vector3.one), actions.BBAction_MoveTo(go, 0.5f, 0f, Vector3.zero));
		twice.SetLoopCount(2);
		twice.completeCallback += delegate { done++; };
		twice.RunAction();
		Wait(1.9f);
		Assert.Equal(1, done);
		Wait(0.2f);
		Assert.Equal(2, done);
		Assert.True(twice.isFinishAction);
	}

	[Fact]
	public void FadeFromToOnA2dToolkitSpriteStartsAtTheFromValue()
	{
		GameObject go = new GameObject("faded");
		go.AddComponent<tk2dSprite>();
		// RunAction applies the from alpha of 0.5 at once, before any time passes; after 0.6 s the
		// 0.5 s fade has reached 1.
		BBActionManager.shared().BBAction_FadeFromTo(go, 0.5f, 0f, 0.5f, 1f, BBActionManager.BBActionGraphicType.TOOLKIT_2D).RunAction();
		Assert.Equal(0.5f, go.GetComponent<tk2dSprite>().color.a);
		Wait(0.6f);
		Assert.Equal(1f, go.GetComponent<tk2dSprite>().color.a);
	}

	[Fact]
	public void RaceAndBossRangesFollowTheKindOrder()
	{
		// Kinds from each race's block map to that race, both DarkSpace towers included, and None
		// maps to None; the type text separates a boss, a sub-leader counted as a drone and a
		// tower counted as a wall.
		Assert.Equal(GlobalConfig.DroneRaceKindOf.Photon, GlobalConfig.GetRaceKindOf(Kind.Photon11_Leader_Blackbun));
		Assert.Equal(GlobalConfig.DroneRaceKindOf.Graviton, GlobalConfig.GetRaceKindOf(Kind.Graviton1_MaskedInmates));
		Assert.Equal(GlobalConfig.DroneRaceKindOf.Boson, GlobalConfig.GetRaceKindOf(Kind.Boson10_LightCroach));
		Assert.Equal(GlobalConfig.DroneRaceKindOf.DarkSpace, GlobalConfig.GetRaceKindOf(Kind.DarkSpace12_Middle_Tower));
		Assert.Equal(GlobalConfig.DroneRaceKindOf.DarkSpace, GlobalConfig.GetRaceKindOf(Kind.DarkSpace13_High_Tower));
		Assert.Equal(GlobalConfig.DroneRaceKindOf.None, GlobalConfig.GetRaceKindOf(Kind.None));
		Assert.Equal("BOSS", GlobalConfig.GetDroneType(Kind.Boson10_LightCroach));
		Assert.Equal("DRONE", GlobalConfig.GetDroneType(Kind.Boson9_SubLeader_MinoT));
		Assert.Equal("WALL", GlobalConfig.GetDroneType(Kind.DarkSpace13_High_Tower));
	}

	[Fact]
	public void JsonRoundTripKeepsShapesAndRejectsBadText()
	{
		// Covers escaped quotes, a newline, a non-ASCII character, a value beyond int range, a
		// fraction, a boolean, null and a nested list holding an object.
		Dictionary<string, object> data = new Dictionary<string, object> {
			{ "text", "say \"hi\"\n\uD55C" }, { "whole", 12345678901L }, { "part", 1.5 }, { "yes", true }, { "none", null },
			{ "list", new List<object> { 1, "two", new Dictionary<string, object> { { "deep", false } } } },
		};
		Dictionary<string, object> back = (Dictionary<string, object>)BBJson.Deserialize(BBJson.Serialize(data));
		Assert.Equal(new object[] { "say \"hi\"\n\uD55C", 12345678901L, 1.5, true, null }, new[] { back["text"], back["whole"], back["part"], back["yes"], back["none"] });
		List<object> list = (List<object>)back["list"];
		// Whole numbers come back as long, so the int 1 in the list reads as 1L; malformed text
		// gives null rather than an exception.
		Assert.Equal(new object[] { 1L, "two", false }, new[] { list[0], list[1], ((Dictionary<string, object>)list[2])["deep"] });
		Assert.Null(BBJson.Deserialize("{broken"));
	}
}
