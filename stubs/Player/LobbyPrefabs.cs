// Stand-in for the lobby's mission, base, team edit and first-leader prefabs: MissionLayer(@) with its zones and windows, the mission islands, BaseLayer(@) and its card pages and skin window, TeamEditLayer(@), DroneSelectLayer(@).
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void SetupMissionPrefab(string name, GameObject go)
	{
		if (name.StartsWith("MissionListBigIsland_")) Island(go, name.Substring(21).Replace("(@)", ""));
		else if (name == "MissionLayer(@)") MissionMap(go.GetComponent<MissionLayer>());
		else if (name == "BaseLayer(@)")
		{
			BaseLayer b = go.GetComponent<BaseLayer>();
			b.arrayOfLeaderDroneCards = new BaseLeaderDroneCard[GlobalConfig.COUNT_OF_LEADER_DRONE_HAVE_MAX_COUNT];
			for (int i = 0; i < b.arrayOfLeaderDroneCards.Length; i++) b.arrayOfLeaderDroneCards[i] = Child<BaseLeaderDroneCard>(b, "BaseLeaderDroneCard" + (i + 1));
		}
		else if (name == "prefab_baseDronePage")
		{
			BaseDroneCardPage page = go.AddComponent<BaseDroneCardPage>();
			page.arrayOfBaseDroneCards = new BaseDroneCard[8];
			for (int i = 0; i < 8; i++) page.arrayOfBaseDroneCards[i] = Child<BaseDroneCard>(page, "BaseDroneCard" + (i + 1));
		}
		else if (name == "WindowBuySkin(@)")
		{
			WindowBuySkin w = go.GetComponent<WindowBuySkin>();
			w.cp_skinCard1 = Skin(w, GlobalConfig.SkinKindOf.Skin1);
			w.cp_skinCard2 = Skin(w, GlobalConfig.SkinKindOf.Skin2);
			w.cp_skinCard3 = Skin(w, GlobalConfig.SkinKindOf.Skin3);
		}
		else if (name == "TeamEditLayer(@)") TeamEdit(go.GetComponent<TeamEditLayer>());
		else if (name == "prefab_TeamDroneCardOBJ") Child<UISprite>(go.AddComponent<TeamDroneCard>(), "ng_specialWeapon");
		else if (name == "DroneSelectLayer(@)")
		{
			DroneSelectLayer d = go.GetComponent<DroneSelectLayer>();
			d.cp_windowLeaderDroneProfile = Hidden(Child<WindowLeaderDroneProfile>(d, "WindowLeaderDroneProfile"));
		}
	}

	// Five zones on the scrolling map; the windows start hidden; the zoomed island stays null until the first zoom-in.
	static void MissionMap(MissionLayer map)
	{
		Skip.Add("MissionLayer.cp_CurrentShowingMissionListIsland");
		Transform zones = Child<Transform>(map, "MissionZones");
		map.missionZones_DoongDoongOBJ = zones.gameObject;
		map.cp_photonZone = Zone(zones, GlobalConfig.MissionZoneKindOf.Photon);
		map.cp_gravitonZone = Zone(zones, GlobalConfig.MissionZoneKindOf.Graviton);
		map.cp_gluonZone = Zone(zones, GlobalConfig.MissionZoneKindOf.Gluon);
		map.cp_bosonZone = Zone(zones, GlobalConfig.MissionZoneKindOf.Boson);
		map.cp_darkspaceZone = Zone(zones, GlobalConfig.MissionZoneKindOf.DarkSpace);
		WindowMissionInfo info = map.cp_windowMissionInfo = Hidden(Child<WindowMissionInfo>(map, "WindowMissionInfo"));
		Transform panel = Child<Transform>(info, "PanelMissionInfo"), enemy = Child<Transform>(panel, "BaseEnymy");
		info.panelMissionInfoOBJ = panel.gameObject;
		info.BaseEnymyOBJ = enemy.gameObject;
		info.nsp_darkspaceImage = Child<UISprite>(enemy, "NSP_Darkspace");
		info.sp_towerimage = Child<tk2dSprite>(enemy, "SP_TowerImage");
		Child<Transform>(enemy, "SP_Darkspace_shadow");
		info.cp_droneProfileSprite = Child<UISprite>(enemy, "DroneProfileImage");
		map.cp_windowBuyBoost = Hidden(Child<WindowBuyBoost>(map, "WindowBuyBoost"));
		map.cp_windowRequestHelpMission = Hidden(Child<WindowRequestHelpMission>(map, "WindowRequestHelpMission"));
	}

	static MissionZone Zone(Transform zones, GlobalConfig.MissionZoneKindOf kind)
	{
		MissionZone zone = Child<MissionZone>(zones, kind + "Zone");
		zone.kindOfMissionZone = kind;
		zone.islandSprite = Child<tk2dSprite>(zone, "islandSprite");
		zone.islandSprite.SetSprite("island_icon_" + kind.ToString().ToLower());
		return zone;
	}

	// An island of the zone with its ten missions in a row 160 apart (the last the boss), each with its star board.
	static void Island(GameObject go, string zone)
	{
		MissionListBigIsland island = go.AddComponent<MissionListBigIsland>();
		island.MS_kindOfMissionZone = (GlobalConfig.MissionZoneKindOf)Enum.Parse(typeof(GlobalConfig.MissionZoneKindOf), zone);
		Transform panel = Child<Transform>(island, "panelOfIslandOBJ");
		island.panelOfIslandOBJ = panel.gameObject;
		for (int i = 1; i <= 10; i++)
		{
			MissionList mission = Child<MissionList>(panel, "MissionList" + i);
			mission.transform.localPosition = new Vector3(160 * i, 0, 0);
			Transform star = Child<Transform>(mission, "Star");
			foreach (string s in new[] { "StarBgSprite", "Star1Sprite", "Star2Sprite", "Star3Sprite" }) Child<UISprite>(star, s);
			island.arrayOfMissionList.Add(mission);
		}
	}

	static SkinCard Skin(WindowBuySkin w, GlobalConfig.SkinKindOf kind)
	{
		SkinCard card = Child<SkinCard>(w, "SkinCard" + kind.ToString().Substring(4));
		card.MS_kindOfSkin = kind;
		return card;
	}

	// The attack window's five slots numbered from 1 and the defence window's one slot, each window with its own drone and leader pickers.
	static void TeamEdit(TeamEditLayer layer)
	{
		WindowAttackTeamEdit attack = layer.cp_windowAttackTeamEdit = Child<WindowAttackTeamEdit>(layer, "WindowAttackTeamEdit");
		attack.arrayOfTeamEditDroneCards = new List<TeamEditDroneCard>();
		for (int i = 1; i <= 5; i++) attack.arrayOfTeamEditDroneCards.Add(Slot(attack, "AttackDroneCard" + i, i, TeamEditDroneCard.TeamKindOf.AttackTeam));
		attack.cp_windowDroneTeamSelect = DroneSelect(attack);
		attack.cp_windowLEaderDroneSelect = LeaderSelect(attack, WindowLeaderDroneSelect.KindOfTeam.Attack);
		WindowDefenseTeamEdit defense = layer.cp_windowDefenseTeamEdit = Hidden(Child<WindowDefenseTeamEdit>(layer, "WindowDefenseTeamEdit"));
		defense.cp_teamEditDroneCard = Slot(defense, "DefenseDroneCard", 1, TeamEditDroneCard.TeamKindOf.DefenseTeam);
		defense.cp_windowDroneTeamSelect = DroneSelect(defense);
		defense.cp_windowLEaderDroneSelect = LeaderSelect(defense, WindowLeaderDroneSelect.KindOfTeam.Defense);
	}

	static TeamEditDroneCard Slot(Component window, string name, int index, TeamEditDroneCard.TeamKindOf team)
	{
		TeamEditDroneCard card = Child<TeamEditDroneCard>(window, name);
		card.indexOfCard_Srart1 = index;
		card.kindOfTeam = team;
		return card;
	}

	// The picked drone cards go under the centering grid inside the draggable panel.
	static WindowDroneTeamSelect DroneSelect(Component window)
	{
		WindowDroneTeamSelect select = Hidden(Child<WindowDroneTeamSelect>(window, "WindowDroneTeamSelect"));
		select.cp_panelDraggable = Child<UIDraggablePanel>(select, "cp_panelDraggable");
		select.cp_centerOfChild = Child<UICenterOnChild>(select.cp_panelDraggable, "cp_centerOfChild");
		return select;
	}

	static WindowLeaderDroneSelect LeaderSelect(Component window, WindowLeaderDroneSelect.KindOfTeam team)
	{
		WindowLeaderDroneSelect select = Hidden(Child<WindowLeaderDroneSelect>(window, "WindowLeaderDroneSelect"));
		select.kindOfTeam = team;
		SelectLeaderCard[] cards = new SelectLeaderCard[5];
		for (int i = 0; i < 5; i++)
		{
			cards[i] = Child<SelectLeaderCard>(select, "SelectLeaderCard" + (i + 1));
			cards[i].cp_windowLeaderDroneSelect = select;
		}
		select.cp_selectLeaderCard1 = cards[0];
		select.cp_selectLeaderCard2 = cards[1];
		select.cp_selectLeaderCard3 = cards[2];
		select.cp_selectLeaderCard4 = cards[3];
		select.cp_selectLeaderCard5 = cards[4];
		return select;
	}
}
