/*
 * Drives the game scene as a player would and checks what it leaves on screen and in the save.
 * GameSceneTests first runs TitleScene and can set the save's mission progress. It then gives
 * MyShared the mission, the mode and an optional PvP rival, loads GameScene, and checks the board,
 * turn state, gold, stars and the scene each clear or fail window leads to. GameSceneRuleTests
 * loads the same way but presses the boost window's start inside its own Battle, then calls
 * GameManager's layers directly for tile turning, road finding, damage and special weapons. Both
 * classes keep the scene's GameManager in gm, so every helper that reads gm needs a Battle first.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using Zone = GlobalConfig.MissionZoneKindOf;

// Issue 7: the game scene's jobs as the Player drives them, then the board, damage and special weapon rules they rest on.
public class GameSceneTests : GameTest
{
	/// <summary>
	/// Set only by Battle. A scene reload such as a retry replaces the GameManager, so the field
	/// has to be fetched again, as the fail test does.
	/// </summary>
	GameManager gm;

	// A new player (the tutorial mission) or one who cleared `cleared` Photon missions goes into a battle.
	GameManager Game(int mission = 1, int cleared = 0)
	{
		// Progress writes into the save that TitleScene's three-second run has already made.
		// Calling it before Title would have no save to change.
		Title(cleared);
		return Battle(mission, GlobalConfig.GameMode.MissionMode, null);
	}

	/// <summary>
	/// With cleared at 0 the save is left as TitleScene made it, so the player is still on the
	/// first mission.
	/// </summary>
	void Title(int cleared)
	{
		Start("TitleScene");
		Wait(3);
		if (cleared > 0) Progress(cleared);
	}

	/// <summary>
	/// Pass pvp as null for mission mode. In PvpMode it carries the rival whose leader stats become
	/// the enemy. The zone is always Photon.
	/// </summary>
	GameManager Battle(int mission, GlobalConfig.GameMode mode, HttpsReturnValue_LoadPVPUserInfos pvp)
	{
		MyShared.shared().SettingBeforeGameStart(Zone.Photon, mission, mode, false, null, pvp);
		Application.LoadLevel("GameScene");
		Wait(1.5f);
		// The 1.5 seconds let GameScene build its objects before the lookup. The return also
		// refreshes gm for the Shown and Enemy helpers.
		return gm = Get<GameManager>("GameManager");
	}

	/// <summary>
	/// Reads the saved player, changes it and writes it back, so only the progress field changes.
	/// </summary>
	static void Progress(int cleared)
	{
		PlayerInfoData player = FileDataManager.GetPlayerUserInfoData();
		player.progressMissionNumber = cleared;
		FileDataManager.SetPlayerUserInfoData(player);
	}

	/// <summary>
	/// Closes the boost selection window and waits four seconds for stage 1 to begin. The first
	/// test checks that stage 1 and my tile-controlling turn hold after it.
	/// </summary>
	static void Begin() { Do("send SelectBoostWnd PushedStart", "wait 4"); }

	// A straight road up column c: rows 0-3 upright, row 4 lying, then a touch stands it up.
	void Road(int c)
	{
		// A quarter turn takes Gate2_LR to a top-bottom gate, as the rotation rule test checks.
		// After the touch, all five rows of column c form one straight line.
		for (int r = 0; r < 4; r++) gm.cp_tileLayer.ChangeTileKindOf(new Vector2(c, r), Tile.KindOfTile.Gate2_BT);
		gm.cp_tileLayer.ChangeTileKindOf(new Vector2(c, 4), Tile.KindOfTile.Gate2_LR);
		Do("touch Tile" + c + ":4");
	}

	/// <summary>
	/// Player.Find gives null for an object that is not in the scene. The tests use this to tell
	/// whether a window is open.
	/// </summary>
	static bool Shown(string name) { return Player.Find(name) != null; }

	/// <summary>
	/// Read through gm, so it follows the GameManager of the latest Battle.
	/// </summary>
	EnymyCharacterManager Enemy { get { return gm.cp_enymyCharacterManager; } }

	[Fact]
	public void BattleBuildsBoardDronesAndBarsThenStartsStageOne()
	{
		Game();
		Assert.Equal(36, gm.cp_tileLayer.GetAllTiles().Count);
		Assert.Equal(6, gm.cp_myDroneTilesLayer.arrayOfDroneTiles.Count);
		Assert.False(gm.cp_myDroneTilesLayer.GetLeaderDroneTile().isEmpty);
		Assert.Equal(gm.cp_myCharacterManager.maxAP.ToString(), gm.cp_gameUiLayer.cp_labelOfMyAP.text);
		Assert.True(Shown("SelectBoostWnd"));
		Begin();
		Assert.Equal(1, gm.currentProgressStageNumber);
		// The stage 1 enemy must be the first enemy drone listed in the mission's schema entry.
		Assert.Equal(SchemaFileManager.GetMissionInfoData(Zone.Photon, 1).arrayOfEnymyDroneInfo[0].kindOfDrone, Enemy.enymyDroneInfoSchema.kindOfDrone);
		Assert.Equal(GameManager.StateOfTurn.MyTurn_Tile_NormalControlling, gm.stateOfTurn);
		// a selected leader with no saved leader data: the leader tile stays empty and the bars are still set
		FileDataManager.ClearHaveLeaderDroneInfoAll();
		// Reloads GameScene without going through Title, so the save keeps the cleared leader
		// data.
		Battle(1, GlobalConfig.GameMode.MissionMode, null);
		Assert.True(gm.cp_myDroneTilesLayer.GetLeaderDroneTile().isEmpty);
		Assert.Equal(gm.cp_myCharacterManager.maxAP.ToString(), gm.cp_gameUiLayer.cp_labelOfMyAP.text);
	}

	[Fact]
	public void TouchedTilesMakeARoadThatPowersBatterymenDronesGoldAndAttack()
	{
		Game();
		Begin();
		Tile first = Get<Tile>("Tile1:0");
		Do("touch Tile1:0", "wait 0.2");
		Assert.Equal(Tile.KindOfTile.Gate3_LBT, first.kindOf);
		// In the tutorial mission this three-touch road powers batteryman 1 and the first drone
		// tile. The extra second lets the attack land, and it takes the stage 1 enemy's life to 0
		// in one hit.
		Do("touch Tile0:4", "wait 0.2", "touch Tile1:3", "wait 2.1");
		Assert.Equal(BatteryMan.StateOfBatteryMan.Active, gm.cp_batterymanLayer.arrayOfBatteryMan[1].stateOfBatteryman);
		Assert.Equal(DroneTile.StateOfDroneTile.Activated, gm.cp_myDroneTilesLayer.arrayOfDroneTiles[0].stateOfDrone);
		Assert.True(gm.GetGoldAmt() > 0);
		Do("wait 1");
		Assert.Equal(0, Enemy.currentLife);
		Assert.Equal("0", gm.cp_gameUiLayer.cp_labelOfEnymyAP.text);
	}

	[Fact]
	public void ClearingEveryStageSavesTheMissionAndOpensTheNext()
	{
		Game();
		Begin();
		int gold = FileDataManager.GetGoldCount();
		// The ten seconds cover the stage 1 win and the move to stage 2, which Road(0) then
		// clears.
		Do("touch Tile1:0", "wait 0.2", "touch Tile0:4", "wait 0.2", "touch Tile1:3", "wait 10");
		Assert.Equal(2, gm.currentProgressStageNumber);
		Road(0);
		Wait(6);
		Assert.Equal(GameManager.GameState.GameClear, gm.gameState);
		Assert.True(Shown("MissionClearWnd"));
		Assert.True(FileDataManager.GetGoldCount() > gold);
		Assert.True(FileDataManager.GetPlayerUserInfoData().photon_mission_1 > 0);
		Do("send MissionClearWnd PushedTapToContinue", "wait 1");
		// The progress number moves to 1 only after the clear window is dismissed.
		Assert.Equal(1, FileDataManager.GetPlayerUserInfoData().progressMissionNumber);
		Assert.True(Shown("RewardWindow"));
		Do("send RewardWindow PushedTapToContinue", "wait 5");
		Assert.Equal("LobbyScene", Scene);
	}

	[Fact]
	public void AClearScoringLowerThanTheSavedBestKeepsTheBestStars()
	{
		Game();
		PlayerInfoData player = FileDataManager.GetPlayerUserInfoData();
		player.photon_mission_1 = 3;
		FileDataManager.SetPlayerUserInfoData(player);
		Begin();
		// Setting my current AP to 5 before the clear gives a lower score than the saved 3 stars.
		// The second star then stays hidden and the saved best remains 3.
		gm.SetMyCharacterAPAndUI(5, gm.cp_myCharacterManager.maxAP, false, 0);
		Do("touch Tile1:0", "wait 0.2", "touch Tile0:4", "wait 0.2", "touch Tile1:3", "wait 10");
		Road(0);
		Wait(6);
		Assert.True(Shown("MissionClearWnd") && !Shown("Sp_star2"));
		Assert.Equal(3, FileDataManager.GetPlayerUserInfoData().photon_mission_1);
	}

	[Fact]
	public void WhenTimeRunsOutTheEnemyAttacksAndAFailOffersRetryOrLobby()
	{
		Game(2, 1);
		Begin();
		gm.SetMyCharacterAPAndUI(5, gm.cp_myCharacterManager.maxAP, false, 0);
		// Turning one tile and making no road lets the turn timer run out. The enemy's attack then
		// takes my AP from 5 to 0.
		Do("touch Tile2:2", "wait 14");
		Assert.Equal(0, gm.cp_myCharacterManager.currentAP);
		Assert.True(Shown("MissionFailWnd"));
		Do("send MissionFailWnd PushedRetry", "wait 5");
		// The retry costs oil, so the count is 4 after it. The reloaded scene has a new
		// GameManager.
		Assert.Equal(4, FileDataManager.GetOilCount());
		Assert.Equal("GameScene", Scene);
		Assert.NotSame(gm, Get<GameManager>("GameManager"));
		gm = Get<GameManager>("GameManager");
		Begin();
		gm.SetMyCharacterAPAndUI(5, gm.cp_myCharacterManager.maxAP, false, 0);
		Do("touch Tile2:2", "wait 14", "send MissionFailWnd PushedGoLobby", "wait 5");
		Assert.Equal("LobbyScene", Scene);
	}

	[Fact]
	public void AChargedDroneTileFiresItsSpecialWeapon()
	{
		Game(9, 8);
		Begin();
		DroneTile leader = gm.cp_myDroneTilesLayer.GetLeaderDroneTile();
		leader.dmg_type = GlobalConfig.SpecialWeaponType.ACHO;
		// With dmg_turn at 1, the one road turn from Road(0) is enough to charge the weapon and
		// show its icon.
		leader.dmg_turn = 1;
		Road(0);
		Wait(7);
		GameObject icon = leader.transform.FindChild("SpecialWeaponIcon").gameObject;
		Assert.True(icon.activeSelf);
		// The stage's earlier road attack took maxLife - life = attack - DEF, so hit rebuilds my
		// attack before defence. Example: maxLife 100, life 70 and DEF 5 give hit 35. Then
		// ceil(52.5) = 53 leaves 70 - 53 = 17, and any result below 0 is held at 0.
		int life = Enemy.currentLife, hit = Enemy.maxLife - life + Enemy.currentDEF;
		Do("send DroneTile0 ActivSpecialWeapon");
		Assert.Equal(Math.Max(0, life - (int)Math.Ceiling(hit * 1.5f)), Enemy.currentLife);
		Assert.False(icon.activeSelf);
	}

	[Fact]
	public void PauseAndResume()
	{
		Game(2, 1);
		Begin();
		Do("touch Tile0:0", "wait 1.5", "send GameUILayer PushedPause", "wait 0.5");
		Assert.Equal(GameManager.GameState.GamePause, gm.gameState);
		Assert.True(Shown("PauseWindow"));
		UILabel time = Get<UILabel>("spTime");
		string left = time.text;
		int ap = gm.cp_myCharacterManager.currentAP;
		// Twelve seconds paused is longer than the time-out wait in the fail test. Even so, the
		// timer label and my AP must not move.
		Wait(12);
		Assert.Equal(left, time.text);
		Assert.Equal(ap, gm.cp_myCharacterManager.currentAP);
		Do("send PauseWindow PushedResume", "wait 1.5");
		Assert.Equal(GameManager.GameState.Play, gm.gameState);
		Assert.False(Shown("PauseWindow"));
		// Resuming restarts the count from where it stopped. After 1.5 seconds the label has
		// dropped by exactly one, for example "10" to "9".
		Assert.Equal(int.Parse(left) - 1, int.Parse(time.text));
	}

	[Fact]
	public void OilAndBatteryPopupsTradeABatteryOrLeadToThePurchase()
	{
		Game(2, 1);
		FileDataManager.SetOilCount(0);
		FileDataManager.SetBatteryCount(1);
		Do("send PopupManageForGameScene ShowOilEmptyPopup", "send OilEmptyPopupForGameScene PushedPlusButton", "wait 0.1");
		// Charging spends the only battery and sets oil to 5.
		Do("send OilChargePopupForGameScene PushedCharge", "wait 0.1");
		Assert.Equal(0, FileDataManager.GetBatteryCount());
		Assert.Equal(5, FileDataManager.GetOilCount());
		Do("send PopupManageForGameScene ShowOilChargePopup", "send OilChargePopupForGameScene PushedCharge", "wait 0.1");
		Assert.True(Shown("BatteryChargePopupForGameScene"));
		// GameTest's constructor resets BillingService.paid to false, so the buy adds no battery
		// and the battery popup stays open.
		Do("send BatteryChargePopupForGameScene PushedBuy", "wait 0.5");
		Assert.Equal(0, FileDataManager.GetBatteryCount());
		Assert.True(Shown("BatteryChargePopupForGameScene"));
	}

	[Fact]
	public void FacebookPopupConnectsOrOffersTheBackupOfAnotherDevice()
	{
		StartServer();
		Game(2, 1);
		Register();
		Http().SaveMyInfos(null);
		Environment.SetEnvironmentVariable("FB_USER_ID", "fb-7");
		Environment.SetEnvironmentVariable("FB_USER_NAME", "Kim");
		int battery = FileDataManager.GetBatteryCount();
		// The FB_USER_* variables stand in for the login. Connecting stores the id in the save and
		// gives 2 batteries, because this account already sent its infos.
		Do("send PopupManageForGameScene ShowFacebookPopup", "wait 0.1", "send FacebookPopupForGameScene PushedConnect", "wait 2");
		Assert.Equal("fb-7", FileDataManager.GetPlayerUserInfoData().facebookAccount);
		Assert.Equal(battery + 2, FileDataManager.GetBatteryCount());
		Assert.False(Shown("BackupPopup"));
		// New server keys for the same save make the same Facebook id arrive from another account.
		// This time the connect brings up BackupPopup.
		Register();
		Do("send PopupManageForGameScene ShowFacebookPopup", "wait 0.1", "send FacebookPopupForGameScene PushedConnect", "wait 2");
		Assert.True(Shown("BackupPopup"));
	}

	// A server account for the saved player (CreateAccount answers new keys).
	static string Register()
	{
		string id = null;
		Http().CreateAccount((key, token, ok) => {
			PlayerInfoData player = FileDataManager.GetPlayerUserInfoData();
			player.usr_key = key;
			player.usr_token = token;
			FileDataManager.SetPlayerUserInfoData(player);
			id = key;
		});
		Wait(0.1f);
		return id;
	}

	// A loss comes from the rival's blow after my attack (my dead leader stays dead); a special win from the leader's special weapon.
	[Theory]
	[InlineData(true, false)]
	[InlineData(false, false)]
	[InlineData(true, true)]
	public void PvpBattleReportsTheResultAndReturnsToTheLobby(bool win, bool special)
	{
		StartServer();
		Title(0); // still on the first mission: the tutorial is for missions alone
		// Keeps the unregistered player so it can be restored later. The registered account saved
		// to the server then exists only as the rival.
		PlayerInfoData me = FileDataManager.GetPlayerUserInfoData();
		Register();
		PlayerInfoData other = FileDataManager.GetPlayerUserInfoData();
		// Makes the rival's defence leader the same as its attack leader before its infos go to
		// the server.
		other.uuidOfSelectedDefenseLeaderDrone = other.uuidOfSelectedAttakLeaderDrone;
		FileDataManager.SetPlayerUserInfoData(other);
		Http().SaveMyInfos(null);
		Wait(0.1f);
		// Restores the earlier local save, so the account that plays is not the one
		// LoadPVPUserInfos returns as users[0].
		FileDataManager.SetPlayerUserInfoData(me);
		HttpsReturnValue_LoadPVPUserInfos rival = null;
		Http().LoadPVPUserInfos((users, ok) => rival = users[0]);
		Wait(0.1f);
		// Rival AP becomes the enemy's life. At 10 one road wins. At 5000 the road alone cannot
		// win, so special wins need the weapon. An ATK of 100000 kills my leader on the rival's
		// blow. An ATK of 1 leaves it standing.
		rival.leaderDrone_AP = win && !special ? 10 : 5000;
		rival.leaderDrone_ATK = win ? 1 : 100000;
		int gold = FileDataManager.GetGoldCount();
		Battle(1, GlobalConfig.GameMode.PvpMode, rival);
		Begin();
		Assert.Equal(rival.leaderDrone_AP, Enemy.currentLife);
		Road(0);
		if (special)
		{
			Wait(7);
			// Drops the enemy to 1 life so that the leader's ACHO shot ends the battle.
			gm.SetEnymyCharacterAPAndUI(1, Enemy.maxLife, false, 0);
			gm.cp_myDroneTilesLayer.GetLeaderDroneTile().dmg_type = GlobalConfig.SpecialWeaponType.ACHO;
			Do("send DroneTile0 ActivSpecialWeapon");
		}
		Wait(20);
		Assert.Equal(win ? GameManager.GameState.PvpWin : GameManager.GameState.PvpDefeat, gm.gameState);
		if (!win) Assert.Equal(CharacterDrone.StateOfCharacter.Death, gm.cp_myCharacterManager.cp_myCharacterDrone.stateOfCharacter);
		Assert.True(Shown("PvpRewardWindow"));
		// Gold rises after a PvP battle only when it is won.
		Assert.Equal(win, FileDataManager.GetGoldCount() > gold);
		Do("send PvpRewardWindow PushedTapToContinue", "wait 5");
		Assert.Equal("LobbyScene", Scene);
	}

	[Fact]
	public void FirstClearOfPhotonMissionFiveAsksForARatingThatOpensTheMarket()
	{
		Game(5, 4);
		Begin();
		for (int stage = 1; stage <= 2; stage++)
		{
			// Each of the two stages gets an enemy with 1 life, so one road clears it.
			gm.SetEnymyCharacterAPAndUI(1, Enemy.maxLife, false, 0);
			Road(0);
			Wait(10);
		}
		Do("send MissionClearWnd PushedTapToContinue", "wait 1");
		Assert.True(Shown("GameRating"));
		Do("send GameRating GoRating");
		// GoRating opens the Android market page for the game's package, which reaches the test's
		// output as an OpenURL line.
		Assert.Contains("OpenURL: market://details?id=" + DF.Market_GamePackageName_ForAndroid, output);
		Assert.False(Shown("GameRating"));
	}
}

/// <summary>
/// Rule tests load straight into a started battle and call the tile and damage code directly rather
/// than through touches wherever possible.
/// </summary>
public class GameSceneRuleTests : GameTest
{
	GameManager gm;

	/// <summary>
	/// Combines Title, Progress and Begin in one step, always in mission mode in the Photon zone.
	/// </summary>
	void Battle(int mission, int cleared)
	{
		Start("TitleScene");
		Wait(3);
		PlayerInfoData player = FileDataManager.GetPlayerUserInfoData();
		player.progressMissionNumber = cleared;
		FileDataManager.SetPlayerUserInfoData(player);
		MyShared.shared().SettingBeforeGameStart(GlobalConfig.MissionZoneKindOf.Photon, mission, GlobalConfig.GameMode.MissionMode, false, null, null);
		Application.LoadLevel("GameScene");
		Do("wait 1.5", "send SelectBoostWnd PushedStart", "wait 4");
		gm = Get<GameManager>("GameManager");
	}

	void Set(int x, int y, Tile.KindOfTile kind) { gm.cp_tileLayer.ChangeTileKindOf(new Vector2(x, y), kind); }

	/// <summary>
	/// Gates are listed clockwise as top, right, bottom, left, so a quarter turn clockwise is a
	/// shift by one index.
	/// </summary>
	static bool[] Gates(Tile t) { return new[] { t.isOpenGateTop, t.isOpenGateRight, t.isOpenGateBottom, t.isOpenGateLeft }; }

	[Fact]
	public void ATouchTurnsEveryTileKindAQuarterClockwise()
	{
		Battle(2, 1);
		Tile tile = Get<Tile>("Tile2:2");
		foreach (Tile.KindOfTile kind in Enum.GetValues(typeof(Tile.KindOfTile)))
		{
			if (kind == Tile.KindOfTile.NonGate) continue;
			Set(2, 2, kind);
			bool[] before = Gates(tile);
			for (int turn = 1; turn <= 4; turn++)
			{
				gm.cp_tileLayer.RotateTileBecauseClick(tile, t => { });
				Wait(0.2f);
				bool[] after = Gates(tile);
				// After t turns, side s holds what side (s + 4 - t) % 4 held before. Example:
				// after one turn, right (1) has the old top (0). After four turns the kind itself
				// must come back.
				for (int side = 0; side < 4; side++) Assert.Equal(before[(side + 4 - turn) % 4], after[side]);
			}
			Assert.Equal(kind, tile.kindOf);
		}
	}

	[Fact]
	public void OnlyRoadsFromABatterymanToTheArriveRowCountAndDeadEndsAreDropped()
	{
		Battle(2, 1);
		// Clears the 6 × 5 area, so only the tiles set below can carry power.
		for (int x = 0; x < 6; x++) for (int y = 0; y < 5; y++) Set(x, y, Tile.KindOfTile.NonGate);
		for (int y = 0; y < 5; y++) Set(0, y, y == 2 ? Tile.KindOfTile.Gate3_BRT : Tile.KindOfTile.Gate2_BT);
		// The branch right from the Gate3_BRT at row 2 bends down into a NonGate tile, making a
		// dead end. That tile is marked Connected but is left out of the returned road, which has
		// only column-0 tiles.
		Set(1, 2, Tile.KindOfTile.Gate2_Bend_LB);
		List<Tile> road = gm.cp_tileLayer.CheckConnectTiles();
		Assert.Equal(6, road.Count);
		Assert.All(road, t => Assert.Equal(0f, t.matrixPos.x));
		Assert.Equal(Tile.PowerState.Connected, Get<Tile>("Tile1:2").powerState);
		Set(0, 4, Tile.KindOfTile.Gate2_LR);
		// Turning either end of column 0 crosswise breaks the line. CheckConnectTiles then returns
		// null rather than an empty list.
		Assert.Null(gm.cp_tileLayer.CheckConnectTiles());
		Set(0, 4, Tile.KindOfTile.Gate2_BT);
		Set(0, 0, Tile.KindOfTile.Gate2_LR);
		Assert.Null(gm.cp_tileLayer.CheckConnectTiles());
	}

	void Road()
	{
		for (int y = 0; y < 4; y++) Set(0, y, Tile.KindOfTile.Gate2_BT);
		Set(0, 4, Tile.KindOfTile.Gate2_LR);
		// Touching row 4 completes column 0. The six seconds let the attack resolve before the
		// checks.
		Do("touch Tile0:4", "wait 6");
	}

	// My attack and defence as the AtkDefInfo labels show them.
	int Mine(string label) { return int.Parse(gm.cp_gameUiLayer.transform.Find("PanelEnergyAndDefBar/MyEnergyDefBar/AtkDefInfo/" + label).GetComponent<UILabel>().text); }

	[Fact]
	public void AttacksTakeOffTheDefenceAndNeverHeal()
	{
		Battle(9, 8);
		EnymyCharacterManager enemy = gm.cp_enymyCharacterManager;
		MyCharacterManager me = gm.cp_myCharacterManager;
		int ap = me.currentAP;
		// Set before the first turn so the enemy's weapon is active from its first attack.
		EnemySkill(GlobalConfig.SpecialWeaponType.ENMATKDN); // at every enemy turn, before my first attack too
		Do("touch Tile2:2", "wait 12");
		// The enemy's blow takes exactly its attackPoint from my AP.
		Assert.Equal(ap - enemy.attackPoint, me.currentAP);
		Road();
		// A road attack takes my shown attack minus the enemy's base defence from the enemy's
		// life.
		Assert.Equal(enemy.maxLife - (Mine("lbAtk") - enemy.defensePoint), enemy.currentLife);
		ap = me.currentAP;
		Do("wait 10");
		// Once my defence is above the enemy's attack, its next blow leaves my AP exactly as it
		// was. The blow neither heals me nor goes negative.
		Assert.True(Mine("lbDef") > enemy.attackPoint);
		Assert.Equal(ap, me.currentAP);
		int life = enemy.currentLife;
		// With DEF far above my attack, a full road does nothing, and the enemy's life does not go
		// up.
		enemy.currentDEF = 1000;
		Road();
		Assert.Equal(life, enemy.currentLife);
		Clean();
	}

	// The enemy's special weapon for this stage, fired at each of its turns.
	void EnemySkill(GlobalConfig.SpecialWeaponType type)
	{
		// The enemy weapon fields are private and hold the type as an int, hence the reflection
		// and the cast. A turn count of 1 fires it every enemy turn.
		typeof(GameManager).GetField("enemy_dmg_type", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(gm, (int)type);
		typeof(GameManager).GetField("enemy_dmg_turn", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(gm, 1);
	}

	[Fact]
	public void SpecialWeaponsAddGoldHealRaiseAttackAndBreakDefence()
	{
		Battle(9, 8);
		DroneTile leader = gm.cp_myDroneTilesLayer.GetLeaderDroneTile();
		EnymyCharacterManager enemy = gm.cp_enymyCharacterManager;
		MyCharacterManager me = gm.cp_myCharacterManager;
		Action<GlobalConfig.SpecialWeaponType, int> fire = (type, value) => {
			leader.dmg_type = type;
			leader.dmg_value = value;
			Do("send DroneTile0 ActivSpecialWeapon");
		};
		fire(GlobalConfig.SpecialWeaponType.GLDUP, 7);
		// Gold starts the battle at 0, so GLDUP adds exactly its value.
		Assert.Equal(7, gm.GetGoldAmt());
		gm.SetMyCharacterAPAndUI(1, me.maxAP, false, 0);
		fire(GlobalConfig.SpecialWeaponType.RCV, 10);
		// From AP 1, RCV 10 gives 11. RCV 100000 is capped at maxAP.
		Assert.Equal(11, me.currentAP);
		fire(GlobalConfig.SpecialWeaponType.RCV, 100000);
		Assert.Equal(me.maxAP, me.currentAP);
		fire(GlobalConfig.SpecialWeaponType.ENMDEFDN, 5);
		Assert.Equal(enemy.defensePoint - 5, enemy.currentDEF);
		fire(GlobalConfig.SpecialWeaponType.ENMDEFZERO, 1);
		// ENMDEFDN lowers DEF by its value. ENMDEFZERO then sets it to 0.
		Assert.Equal(0, enemy.currentDEF);
		fire(GlobalConfig.SpecialWeaponType.ATKUP, 3);
		Assert.Equal("+3", gm.cp_gameUiLayer.transform.Find("PanelEnergyAndDefBar/MyEnergyDefBar/AtkDefInfo/lbAddAtk").GetComponent<UILabel>().text);
		Road();
		Assert.Equal(gm.cp_myDroneTilesLayer.GetLeaderDroneTile().atk + 3, Mine("lbAtk"));
		// With DEF at 0, the whole raised attack (leader atk + 3) comes off the enemy's life.
		Assert.Equal(enemy.maxLife - Mine("lbAtk"), enemy.currentLife);
		// After that attack DEF is back to defensePoint - 5. The zeroing held for one attack,
		// while the drop of 5 remains.
		Assert.Equal(enemy.defensePoint - 5, enemy.currentDEF);
	}
}
