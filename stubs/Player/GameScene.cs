// Stand-in for the GameScene asset and its prefabs: the GameManager with its layer prefabs, the game-scene popups, war fields, frame sets and tk2d animation libraries.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public static partial class Scenes
{
	// Fields the game scene's code fills itself (GameManager instantiates its layers, GameTopDisplayLayer loads its war field, tiles find their neighbours).
	static readonly string[] GameSkips = {
		"GameManager.cp_gameUiLayer", "GameManager.cp_tileLayer", "GameManager.cp_batterymanLayer", "GameManager.cp_gameTopDisplayLayer",
		"GameManager.cp_windowManagerForGameScene", "GameManager.cp_myDroneTilesLayer", "GameManager.cp_myCharacterManager",
		"GameManager.cp_enymyCharacterManager", "GameTopDisplayLayer.cp_currentWarfiled",
		"Tile.cp_SupplyTileConnectWithMe", "Tile.connectTileTop", "Tile.connectTileLeft", "Tile.connectTileBottom", "Tile.connectTileRight",
	};

	// Lobby references the game scene's popup and tutorial window have none of (their prefabs are built within BuildGameScene).
	static readonly string[] PrefabSkips = { "BackupPopup.cp_popupLayer", "WindowTutorial.cp_deskLayer" };

	// Effect and tile prefabs nested in the game scene's prefabs: their animators get a library.
	static readonly string[] GameEffects = {
		"prefab_Tile", "prefab_tileRotateEffect", "prefab_tileComboStarEffect", "prefab_comboLetterEffect", "prefab_getGoldEffect", "prefab_NumberEffect",
		"prefab_EffectNumber", "prefab_myTurnLabelEffect", "prefab_AttackFailEffect", "prefab_HeallingAPEffect", "prefab_HeallingDefEffect",
		"prefab_SteamEffect", "prefab_NoMoveEffect",
	};

	static partial void BuildGameScene()
	{
		Skip.UnionWith(GameSkips);
		Skip.UnionWith(PrefabSkips);
		Root<GameManager>("GameManager");
		Root<PopupManageForGameScene>("PopupManageForGameScene");
		Root<MyFaceBookManager>("MyFaceBookManager");
		Root<AtlasBoxManager>("AtlasBoxManager");
		BBUtilManager util = Root<BBUtilManager>("BBUtilManager");
		util.toastMessageOBJ = Child<ToastMessagePopup>(util, "ToastMessage").gameObject;
		util.LoadingBlockingOBJ = Child<LoadingBlockingOBJ>(util, "LoadingBlocking").gameObject;
		util.LoadingBlockingOBJ.SetActive(false);
		WireMade();
		Skip.ExceptWith(PrefabSkips);
		foreach (GameObject go in made) Libs(go);
	}

	static partial void SetupGamePrefab(string name, GameObject go)
	{
		Component root = go.transform;
		switch (name)
		{
			case "prefab_BatterymanLayer":
				for (int i = 0; i < 6; i++)
				{
					BatteryMan man = Child<BatteryMan>(root, "BatteryMan" + i);
					man.cp_animation = Anim(man, "cp_animation", false, "normal_bat_wait", "attack_bat_wait", "gold_bat_wait", "medic_bat_wait",
						"normal_bat_active", "attack_bat_active", "gold_bat_active", "medic_bat_active");
					go.GetComponent<BatterymanLayer>().arrayOfBatteryMan.Add(man);
				}
				break;
			case "prefab_EnymyCharacterManager":
				go.GetComponent<EnymyCharacterManager>().cp_enymyDrone = Drone(root, "cp_enymyDrone", true);
				break;
			case "prefab_MyCharacterManager":
				MyCharacterManager my = go.GetComponent<MyCharacterManager>();
				my.cp_myCharacterDrone = Drone(root, "cp_myCharacterDrone", true);
				my.cp_soldierDrone1 = Drone(root, "cp_soldierDrone1", false);
				my.cp_soldierDrone2 = Drone(root, "cp_soldierDrone2", false);
				my.cp_soldierDrone3 = Drone(root, "cp_soldierDrone3", false);
				my.cp_soldierDrone4 = Drone(root, "cp_soldierDrone4", false);
				my.cp_soldierDrone5 = Drone(root, "cp_soldierDrone5", false);
				break;
			case "prefab_GameUILayer":
				GameUILayer ui = go.GetComponent<GameUILayer>();
				string me = "PanelEnergyAndDefBar/MyEnergyDefBar/", en = "PanelEnergyAndDefBar/EnymyEnergyDefBar/";
				ui.cp_labelOfMyAP = At<UILabel>(root, me + "LabelOfAP");
				ui.cp_sliderMyAP = At<UISlider>(root, me + "cp_sliderMyAP");
				ui.cp_labelOfEnymyAP = At<UILabel>(root, en + "LabelOfAP");
				ui.cp_sliderEnymyAP = At<UISlider>(root, en + "cp_sliderEnymyAP");
				foreach (string p in new[] { me + "spWeaponIcon1", me + "spWeaponIcon2", en + "spWeaponIcon1", en + "spWeaponIcon2", en + "spWeaponIcon3" })
					At<UISprite>(root, p).gameObject.SetActive(false);
				At<UILabel>(root, me + "LabelOfAddAP").gameObject.SetActive(false);
				At<UILabel>(root, me + "AtkDefInfo/lbAddDef").gameObject.SetActive(false);
				foreach (string p in new[] { me + "AtkDefInfo/lbAtk", me + "AtkDefInfo/lbAddAtk", me + "AtkDefInfo/lbDef", en + "AtkDefInfo/lbAtk", en + "AtkDefInfo/lbDef", en + "AtkDefInfo/ng_enemyTurn", "spTime" })
					At<UILabel>(root, p);
				Anim(root, en + "AtkDefInfo/tk2d_enemyTurn_anim", false);
				Anim(root, "Sandglass_anim", false);
				foreach (string p in new[] { en + "EffectEnemyDefDown", en + "EffectChangeDmg", "spTime/EffectTimeup" })
					Anim(root, p, true).gameObject.SetActive(false);
				break;
			case "prefab_MyDroneTileLayer":
				MyDroneTilesLayer layer = go.AddComponent<MyDroneTilesLayer>();
				layer.arrayOfDroneTiles = new List<DroneTile>();
				layer.arrayOfLinks = new List<tk2dSpriteAnimator>();
				layer.arrayOfLinksBottom = new List<tk2dSpriteAnimator>();
				layer.arrayOfLinksBatteryman = new List<tk2dSpriteAnimator>();
				for (int i = 0; i < 6; i++)
				{
					DroneTile tile = Child<DroneTile>(root, "DroneTile" + i);
					tile.teamPos = (DroneTile.AttackTeamPos)i;
					At<UILabel>(tile, "DroneInfo/DrnAtk");
					At<UILabel>(tile, "DroneInfo/DrnDef");
					At<UISprite>(tile, "SpecialWeaponIcon").gameObject.SetActive(false);
					tile.cp_droneConnectEffect = Anim(tile, "cp_droneConnectEffect", true);
					tile.cp_droneConnectEffect.gameObject.SetActive(false);
					layer.arrayOfDroneTiles.Add(tile);
					layer.arrayOfLinksBatteryman.Add(Anim(root, "LinksBatteryman/Link" + (i + 1), false, "DroneTiles_Link_Active", "DroneTiles_Link_Deactive"));
					layer.arrayOfLinksBottom.Add(Anim(root, "LinksBottom/Link" + (i + 1), false, "DroneTiles_Link_Active", "DroneTiles_Link_Deactive"));
					if (i < 5) layer.arrayOfLinks.Add(Anim(root, "Links/Link" + (i + 1), false, "DroneTiles_Link_Active", "DroneTiles_Link_Deactive"));
				}
				break;
			case "prefab_WindowManager":
				WindowsManagerForGameScene wm = go.AddComponent<WindowsManagerForGameScene>();
				wm.cp_selectBoostWnd = Window<SelectBoostWnd>(root);
				wm.cp_selectSpecialWpnWnd = Window<SelectSpecialWpnWnd>(root);
				wm.cp_missionClearWnd = Window<MissionClearWnd>(root);
				wm.cp_rewardWindow = Window<RewardWindow>(root);
				wm.cp_missionFailWnd = Window<MissionFailWnd>(root);
				wm.cp_pauseWindow = Window<PauseWindow>(root);
				wm.cp_pvpRewardWindow = Window<PvpRewardWindow>(root);
				wm.cp_selectBoostWndForBossMission = Window<SelectBoostWndForBossMission>(root);
				wm.cp_windowTutorial = Window<WindowTutorial>(root);
				wm.cp_gameRating = Window<GameRating>(root);
				MissionClearWnd clear = wm.cp_missionClearWnd;
				foreach (string p in new[] { "Sp_star1", "Sp_star2", "Sp_star3", "Sp_rescued" }) At<UISprite>(clear, "PanelMissionClear/" + p);
				At<UILabel>(clear, "PanelMissionClear/Sp_mission_complete");
				clear.cp_clearMissionLeaderDroneCard = Child<ClearMissionDroneCard>(clear, "cp_clearMissionLeaderDroneCard");
				clear.cp_clearMissionDroneCard1 = Child<ClearMissionDroneCard>(clear, "cp_clearMissionDroneCard1");
				clear.cp_clearMissionDroneCard2 = Child<ClearMissionDroneCard>(clear, "cp_clearMissionDroneCard2");
				clear.cp_clearMissionDroneCard3 = Child<ClearMissionDroneCard>(clear, "cp_clearMissionDroneCard3");
				clear.cp_clearMissionDroneCard4 = Child<ClearMissionDroneCard>(clear, "cp_clearMissionDroneCard4");
				clear.cp_clearMissionDroneCard5 = Child<ClearMissionDroneCard>(clear, "cp_clearMissionDroneCard5");
				break;
			case "prefab_EffectManager":
				Anim(root, "attackEffectOBJ", true).gameObject.SetActive(false);
				go.GetComponent<EffectManager>().attackEffectOBJ = root.transform.Find("attackEffectOBJ").gameObject;
				break;
			case "prefab_CriticalRedLinesEffect": go.AddComponent<CriticalEffect>(); break;
			case "prefab_StageNumberShowEffect": go.AddComponent<StageNumberShow>(); break;
			case "prefab_labelOfLetterEffect": go.AddComponent<UILabel>(); break;
			case "prefab_BackupPop": go.AddComponent<BackupPopup>(); break;
			case "prefab_BatteryChargePop": go.AddComponent<BatteryChargePopupForGameScene>(); break;
			case "prefab_facebookPop": go.AddComponent<FacebookPopupForGameScene>(); break;
			case "prefab_oilChargePop": go.AddComponent<OilChargePopupForGameScene>(); break;
			case "prefab_oilEmptyPop": go.AddComponent<OilEmptyPopupForGameScene>(); break;
			default:
				if (name.StartsWith("Warfiled_"))
				{
					WarFiled field = go.AddComponent<WarFiled>();
					At<UILabel>(root, "DownFrame/spMoneyLabel");
					Anim(root, "DownFrame/EffectGetGold", true).gameObject.SetActive(false);
					field.downFrameOBJ = root.transform.Find("DownFrame").gameObject;
				}
				else if (name.StartsWith("SC_")) go.AddComponent<tk2dSpriteCollection>();
				else if (name.StartsWith("SA_") && go.GetComponent<tk2dSpriteAnimation>() != null) Clips(go.GetComponent<tk2dSpriteAnimation>(), name.Substring(3));
				else if (Array.IndexOf(GameEffects, name) < 0) return;
				break;
		}
		WireMade();
		Libs(go);
	}

	// A character library (SA_Photon1) holds every grade's rest (looping) and attack (once) clips with and without the skin number; an effect library (SA_photon_railgun) its one clip.
	static void Clips(tk2dSpriteAnimation lib, string name)
	{
		Match m = Regex.Match(name, "^([A-Z][a-z]+)([0-9]+)$");
		if (!m.Success) { lib.clips = new[] { Clip(name, true) }; return; }
		List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();
		for (int grade = 1; grade <= 4; grade++)
			foreach (string skin in new[] { "", "_1", "_2", "_3" })
			{
				string head = m.Groups[1].Value.ToLower() + "_" + m.Groups[2].Value + "_" + grade + "_";
				clips.Add(Clip(head + "rest" + skin, false));
				clips.Add(Clip(head + "attack" + skin, true));
			}
		lib.clips = clips.ToArray();
	}

	static tk2dSpriteAnimationClip Clip(string name, bool once)
	{
		return new tk2dSpriteAnimationClip { name = name, fps = 30, frames = new tk2dSpriteAnimationFrame[15],
			wrapMode = once ? tk2dSpriteAnimationClip.WrapMode.Once : tk2dSpriteAnimationClip.WrapMode.Loop };
	}

	// An animator at the path with a library of the named clips (one unnamed clip for Play()), 0.5 s each.
	static tk2dSpriteAnimator Anim(Component root, string path, bool once, params string[] names)
	{
		tk2dSpriteAnimator a = At<tk2dSpriteAnimator>(root, path);
		a.Library = a.gameObject.AddComponent<tk2dSpriteAnimation>();
		a.Library.clips = Array.ConvertAll(names.Length == 0 ? new[] { "clip" } : names, n => Clip(n, once));
		return a;
	}

	// Animators the wiring left without a library play one 0.5 s clip once.
	static void Libs(GameObject go)
	{
		foreach (tk2dSpriteAnimator a in go.GetComponentsInChildren<tk2dSpriteAnimator>(true))
			if (a.Library == null) Anim(a, "", true);
	}

	// The object at the path under root (made as needed) carrying a T.
	static T At<T>(Component root, string path) where T : Component
	{
		Transform t = root.transform;
		if (path != "")
			foreach (string part in path.Split('/'))
				t = t.Find(part) ?? Child<Transform>(t, part);
		return t.GetComponent<T>() ?? t.gameObject.AddComponent<T>();
	}

	static CharacterDrone Drone(Component root, string name, bool active)
	{
		CharacterDrone d = Child<CharacterDrone>(root, name);
		d.cp_characterAnimator = Anim(d, "cp_characterAnimator", false);
		d.cp_deathEffectAnimator = Anim(d, "cp_deathEffectAnimator", true);
		d.effectAnimationLibrary = Anim(d, "effectAnimationLibrary", true, "Death").Library;
		d.gameObject.SetActive(active);
		return d;
	}

	static T Window<T>(Component root) where T : Component
	{
		T w = Child<T>(root, typeof(T).Name);
		w.gameObject.SetActive(false);
		return w;
	}
}
