// Stand-in for the store and PvP layer prefabs: the windows start hidden, the store card's battery icon, the buy window's gold icon sprite.
using UnityEngine;

public static partial class Scenes
{
	static partial void SetupStorePvpPrefab(string name, GameObject go)
	{
		Component root = go.transform;
		switch (name)
		{
			case "StoreLayer(@)":
				StoreLayer store = go.GetComponent<StoreLayer>();
				store.cp_windowBuyDrone = Child<WindowBuyDrone>(root, "cp_windowBuyDrone");
				store.cp_windowBuyDrone.goldIconOBJ = Child<UISprite>(store.cp_windowBuyDrone, "goldIconOBJ").gameObject;
				store.cp_windowBuyLeaderDrone = Child<WindowBuyLeaderDrone>(root, "cp_windowBuyLeaderDrone");
				store.cp_tutorialStore = Child<TutorialStore>(root, "cp_tutorialStore");
				foreach (Component w in new Component[] { store.cp_windowBuyDrone, store.cp_windowBuyLeaderDrone, store.cp_tutorialStore }) w.gameObject.SetActive(false);
				break;
			case "prefab_droneCard":
				Child<Transform>(root, "BatteryIcon");
				break;
			case "PVPLayer(@)":
				PVPLayer pvp = go.GetComponent<PVPLayer>();
				pvp.cp_windowRankingboard = Child<WindowRankingBoard>(root, "cp_windowRankingboard");
				pvp.cp_windowUsePatrolPop = Child<WindowUsePatrolPop>(root, "cp_windowUsePatrolPop");
				pvp.cp_windowRankingboard.gameObject.SetActive(false);
				pvp.cp_windowUsePatrolPop.gameObject.SetActive(false);
				break;
		}
	}
}
