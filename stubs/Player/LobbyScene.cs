// Stand-in for the LobbyScene asset and the lobby's desk prefab: the lobby's layers, its popups (hidden until shown), the util, atlas, achievement, Facebook, develop test and FPS objects.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildLobbyScene()
	{
		LobbySceneManager lobby = Root<LobbySceneManager>("LobbySceneManager");
		Child<BackgroundLayer>(lobby, "BackgroundLayer");
		TopInterfaceLayer top = Child<TopInterfaceLayer>(lobby, "TopInterfaceLayer");
		top.arrayOfOilSpriteObj = new GameObject[GlobalConfig.COUNT_OF_MAX_OIL];
		for (int i = 0; i < top.arrayOfOilSpriteObj.Length; i++) top.arrayOfOilSpriteObj[i] = Hidden(Child<UISprite>(top, "oil" + (i + 1))).gameObject;
		top.buttonOfOilChargeOBJ = Child<UIButtonMessage>(top, "buttonOfOilChargeOBJ").gameObject;
		Child<BottomInterfaceLayer>(lobby, "BottomInterfaceLayer");
		PopupLayer popups = Child<PopupLayer>(lobby, "PopupLayer");
		popups.cp_batteryExchangePopup = Hidden(Child<BatteryExchangePopup>(popups, "BatteryExchangePopup"));
		popups.cp_batteryExchangeToOilPop = Hidden(Child<BatteryExchangeToOilPop>(popups, "BatteryExchangeToOilPop"));
		popups.cp_facebookPopup = Hidden(Child<FacebookPopup>(popups, "FacebookPopup"));
		popups.cp_inAppPopup = Hidden(Child<InAppPopup>(popups, "InAppPopup"));
		popups.cp_lackOfGoldPopup = Hidden(Child<LackPopup>(popups, "LackOfGoldPopup"));
		popups.cp_lackOfBatteryPopup = Hidden(Child<LackPopup>(popups, "LackOfBatteryPopup"));
		popups.cp_lackOfOilPopup = Hidden(Child<LackPopup>(popups, "LackOfOilPopup"));
		popups.cp_windowReceiveReqHelpMission = Hidden(Child<WindowReceiveReqHelpMission>(popups, "WindowReceiveReqHelpMission"));
		popups.cp_windowPopHelpSuccess = Hidden(Child<WindowPopHelpSuccess>(popups, "WindowPopHelpSuccess"));
		popups.cp_windowPopHelpFail = Hidden(Child<WindowPopHelpFail>(popups, "WindowPopHelpFail"));
		popups.cp_backupPopup = Hidden(Child<BackupPopup>(popups, "BackupPopup"));
		popups.cp_islandClearPopup = Hidden(Child<IslandClearPopup>(popups, "IslandClearPopup"));
		popups.cp_tutoBase = Hidden(Child<TutorialPopup>(popups, "TutoBase"));
		popups.cp_tutoTeamEdit = Hidden(Child<TutorialPopup>(popups, "TutoTeamEdit"));
		popups.cp_tutoMissionIslandBase = Hidden(Child<TutorialPopup>(popups, "TutoMissionIslandBase"));
		popups.cp_tutoMissionListZoom = Hidden(Child<TutorialPopup>(popups, "TutoMissionListZoom"));
		popups.cp_turoMissionInfoWnd = Hidden(Child<TutorialPopup>(popups, "TutoMissionInfoWnd"));
		BBUtilManager util = Root<BBUtilManager>("BBUtilManager");
		util.toastMessageOBJ = Child<ToastMessagePopup>(util, "ToastMessage").gameObject;
		util.LoadingBlockingOBJ = Hidden(Child<LoadingBlockingOBJ>(util, "LoadingBlocking")).gameObject;
		Root<AtlasBoxManager>("AtlasBoxManager");
		Root<AchivementCheckManager>("AchivementCheckManager");
		Root<MyFaceBookManager>("MyFaceBookManager");
		Root<DevelopTestLayer>("DevelopTestLayer").tag = "DevelopTestLayer";
		Root<FPSCheck>("FPSCheck");
	}

	static T Hidden<T>(T c) where T : Component
	{
		c.gameObject.SetActive(false);
		return c;
	}

	static partial void SetupLobbyPrefab(string name, GameObject go)
	{
		if (name != "DeskLayer(@)") return;
		DeskLayer desk = go.GetComponent<DeskLayer>();
		Transform panel = Child<Transform>(desk, "PanelOfOptionDesk");
		desk.panelOfOptionDeskOBJ = panel.gameObject;
		desk.cp_soundSwitch = Switch(panel, desk, "PushedSoundEffectSwitch");
		desk.cp_musicSwitch = Switch(panel, desk, "PushedMusicSwitch");
		desk.cp_pushAlarmSwitch = Switch(panel, desk, "PushedPushAlarmSwitch");
		WindowAchivement achivement = desk.cp_windowAchivement = Hidden(Child<WindowAchivement>(desk, "WindowAchivement"));
		achivement.arrayOfCells = new List<AchivementListCell>();
		foreach (AchivementListCell.KindOfAchivementCell kind in Enum.GetValues(typeof(AchivementListCell.KindOfAchivementCell)))
		{
			AchivementListCell cell = Child<AchivementListCell>(achivement, kind.ToString());
			cell.MS_kindOfAchivement = kind;
			achivement.arrayOfCells.Add(cell);
		}
		// The tutorial window stays out of the wiring pass: in the lobby it has no game scene's window manager.
		GameObject tutorial = new GameObject("WindowTutorial");
		tutorial.transform.parent = desk.transform;
		desk.cp_windowTutorial = tutorial.AddComponent<WindowTutorial>();
		Skip.Add("WindowTutorial.cp_windowManagetGameScene");
		Wire(desk.cp_windowTutorial);
		Skip.Remove("WindowTutorial.cp_windowManagetGameScene");
		tutorial.SetActive(false);
	}

	static ToggleSwitch Switch(Transform panel, DeskLayer desk, string handler)
	{
		ToggleSwitch s = Child<ToggleSwitch>(panel, handler.Replace("Pushed", ""));
		s.receiveEvtOBJ = desk.gameObject;
		s.rcvEventMethodName = handler;
		return s;
	}
}
