// Stand-in for the game's Unity scenes and Resources prefabs: builds each scene's root objects and each prefab, and wires their serialized references by one rule.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Scenes
{
	// Each scene's or prefab family's builder in its own file (LobbyScene.cs, LobbyPrefabs.cs, StorePvpPrefabs.cs, GameScene.cs).
	static partial void BuildLobbyScene();
	static partial void BuildGameScene();
	static partial void SetupLobbyPrefab(string name, GameObject go);
	static partial void SetupMissionPrefab(string name, GameObject go);
	static partial void SetupStorePvpPrefab(string name, GameObject go);
	static partial void SetupGamePrefab(string name, GameObject go);

	static readonly Assembly Game = typeof(GameManager).Assembly;
	// Fields the code fills itself (found by tag, loaded from Resources when null): they stay null.
	static readonly HashSet<string> Skip = new HashSet<string> {
		"TitleSceneManager.cp_soundManager", "LobbySceneManager.cp_soundManager", "LobbySceneManager.cp_missionLayer",
		"LobbySceneManager.cp_storeLayer", "LobbySceneManager.cp_baseLayer", "LobbySceneManager.cp_droneSelectLayer",
		"LobbySceneManager.cp_pvpLayer", "LobbySceneManager.cp_deskLayer", "LobbySceneManager.cp_teamEditLayer",
		"LobbySceneManager.cp_attackTeamEditLayer", "LobbySceneManager.cp_defenseTeamEditLayer",
	};
	// Tags the code finds objects by: the object carrying the game's class of that name has that tag.
	static readonly HashSet<string> Tags = new HashSet<string> {
		"SoundManager", "HttpsManager", "PushAlarmManager", "AtlasBoxManager", "BaseLayer", "GameManager", "LobbySceneManager",
		"MissionLayer", "MyDroneTilesLayer", "PopupManageForGameScene", "MyFaceBookManager", "AchivementCheckManager", "EffectManager",
	};
	static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	static List<GameObject> made = new List<GameObject>();
	static bool inPrefab;

	public static void Build(string scene)
	{
		made = new List<GameObject>();
		inPrefab = false;
		Keep("SoundManager", typeof(SoundManager));
		Keep("HttpsManager", typeof(HttpsManager));
		Keep("PushAlarmManager", typeof(PushAlarmManager));
		Keep("googleanalytics", typeof(GoogleAnalyticsManager));
		switch (scene)
		{
			case "LogoScene":
				LogoSceneManager logo = Root<LogoSceneManager>("LogoSceneManager");
				logo.logoSprite = Child<tk2dSprite>(logo, "logoSprite");
				logo.logoSprite.SetSprite("logo");
				break;
			case "StoryScene":
				StorySceneManager story = Root<StorySceneManager>("StorySceneManager");
				for (int i = 1; i <= 4; i++)
				{
					tk2dSprite cut = Child<tk2dSprite>(story, "cut" + i);
					cut.SetSprite("story_cut" + i);
					cut.gameObject.SetActive(i == 1);
					story.arrayOfStoryCutSprite.Add(cut);
				}
				break;
			case "TitleScene":
				TitleSceneManager title = Root<TitleSceneManager>("TitleSceneManager");
				title.workFailPopupOBJ = Hidden(Child<Transform>(title, "workFailPopupOBJ")).gameObject;
				title.firstUserRewardPanelOBJ = Hidden(Child<Transform>(title, "firstUserRewardPanelOBJ")).gameObject;
				break;
			case "StartLoadingScene":
				StartLoadingSceneManager start = Root<StartLoadingSceneManager>("StartLoadingSceneManager");
				start.cp_sliderOfLoadProgress = Child<UISlider>(start, "cp_sliderOfLoadProgress");
				start.cp_sliderOfLoadProgress.eventReceiver = start.gameObject;
				start.cp_sliderOfLoadProgress.functionName = "Callback_LoadingBarValueChange";
				break;
			case "LobbyScene":
				BuildLobbyScene();
				break;
			case "GameScene":
				BuildGameScene();
				break;
		}
		WireMade();
	}

	// Resources.Load(path, type): a prefab named after the path's last part, holding the game's class of that name (or the asked component type).
	public static Object LoadPrefab(string path, Type type)
	{
		string name = path.Substring(path.LastIndexOf('/') + 1);
		GameObject go = Prefab(path + "|" + type.Name, name, typeof(Component).IsAssignableFrom(type) ? type : null);
		return type == typeof(GameObject) || type == typeof(Object) ? go : go.GetComponent(type);
	}

	static GameObject Prefab(string key, string name, Type component)
	{
		GameObject go;
		if (prefabs.TryGetValue(key, out go) && go != null) return go;
		List<GameObject> outerMade = made;
		bool outerInPrefab = inPrefab;
		made = new List<GameObject>();
		inPrefab = true;
		prefabs[key] = go = EngineHost.NewPrefab(name);
		made.Add(go);
		Type own = Game.GetType(name.Replace("(@)", "").Replace("prefab_", ""), false, true);
		if (own != null && typeof(MonoBehaviour).IsAssignableFrom(own) && !own.IsAbstract) go.AddComponent(own);
		if (component != null && go.GetComponent(component) == null) go.AddComponent(component);
		SetupLobbyPrefab(name, go);
		SetupMissionPrefab(name, go);
		SetupStorePvpPrefab(name, go);
		SetupGamePrefab(name, go);
		WireMade();
		made = outerMade;
		inPrefab = outerInPrefab;
		return go;
	}

	static void Keep(string tag, Type type)
	{
		if (GameObject.FindWithTag(tag) != null) return;
		GameObject go = Root<Component>(tag, type).gameObject;
		go.tag = tag;
		Object.DontDestroyOnLoad(go);
	}

	static T Root<T>(string name) where T : Component { return Root<T>(name, typeof(T)); }
	static T Root<T>(string name, Type type) where T : Component
	{
		GameObject go = new GameObject(name);
		made.Add(go);
		return (T)go.AddComponent(type);
	}

	static T Child<T>(Component parent, string name) where T : Component { return (T)Child(parent, name, typeof(T)); }
	static Component Child(Component parent, string name, Type type)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		made.Add(go);
		return type == typeof(Transform) ? go.transform : go.AddComponent(type);
	}

	static void WireMade()
	{
		for (int i = 0; i < made.Count; i++)
			foreach (Component c in made[i].GetComponents<Component>())
				if (c.GetType().Assembly == Game)
				{
					if (Tags.Contains(c.GetType().Name)) c.tag = c.GetType().Name;
					Wire(c);
				}
	}

	// The one wiring rule: null GameObject fields get a blank child (prefab_* fields a prefab), null engine/plugin
	// component fields a blank child with that component, null fields of the game's own types the object of that type
	// (built here or kept in the world) or else a new child with it, unless the code finds that type by tag;
	// AudioClips get a blank clip named after the field.
	static void Wire(Component c)
	{
		for (Type t = c.GetType(); t != null && t.Assembly == Game; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || Skip.Contains(t.Name + "." + f.Name)) continue;
				Type ft = f.FieldType;
				if (!typeof(Object).IsAssignableFrom(ft) || (Object)f.GetValue(c) != null) continue;
				object v = null;
				if (ft == typeof(GameObject))
					v = f.Name.StartsWith("prefab") ? Prefab(f.Name, f.Name, null) : Child(c, f.Name, typeof(Transform)).gameObject;
				else if (ft == typeof(AudioClip))
					v = new AudioClip(f.Name, 1f);
				else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && ft != typeof(Component))
					v = ft.Assembly != Game ? Child(c, f.Name, ft) : Existing(ft, c) ?? (Tags.Contains(ft.Name) ? null : Child(c, f.Name, ft));
				if (v != null) f.SetValue(c, v);
			}
	}

	static Component Existing(Type type, Component self)
	{
		foreach (GameObject go in made)
			if (go.GetComponent(type) != null && go.GetComponent(type) != self) return go.GetComponent(type);
		return inPrefab ? null : (Component)Object.FindObjectOfType(type);
	}
}
