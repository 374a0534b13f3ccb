// Stand-in for the Unity player: loads the first scene, runs frames on the simulated clock and delivers typed input.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Player
{
	public static void Main(string[] args)
	{
		string scene = "LogoScene", data = "PlayerData", server = null;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--scene") scene = args[++i];
			else if (args[i] == "--data") data = args[++i];
			else if (args[i] == "--server") server = args[++i];
			else if (args[i] == "--push") PushService.FailRegistration = args[++i] == "fail";
		}
		if (Array.IndexOf(args, "--debug") >= 0) DF.IsDebugMode = DF.IS_TEST_LAYER_USE = true;
		Start(data, scene);
		if (server != null) Find("HttpsManager").GetComponent<HttpsManager>().serverAddress = server;
		Run(Console.In);
	}

	// Empties the world (its objects get OnDisable/OnDestroy, so static event handlers go), keeps the save data in dataDir and loads the first scene.
	public static void Start(string dataDir, string scene = "LogoScene")
	{
		Directory.CreateDirectory(dataDir);
		EngineHost.Reset(Path.GetFullPath(dataDir));
		EngineHost.SceneLoader = Scenes.Build;
		EngineHost.PrefabLoader = Scenes.LoadPrefab;
		Application.LoadLevel(scene);
	}

	public static void Run(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null && Execute(line)) { }
	}

	// Runs one command line (wait, send, touch, drag, push, show, quit); false after quit.
	public static bool Execute(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
			case "wait": EngineHost.Run(Num(w[1])); break;
			case "send": Send(w[1], w[2], w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : null); break;
			case "touch": EasyTouch.HostTouch(w.Length > 1 ? Find(w[1]) : null); break;
			case "drag": EasyTouch.HostDrag(new Vector2(Num(w[1]), Num(w[2]))); break;
			case "push": PushService.Deliver(line.Trim().Substring(4).Trim()); break;
			case "show": EngineHost.Output(Show()); break;
			case "quit": return false;
			default: EngineHost.Output("unknown command: " + line); break;
		}
		return true;
	}

	// The active object named (or at the path) name, else the first active one holding a component of that type name.
	public static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go != null) return go;
		foreach (GameObject o in EngineHost.AllObjects) if (o.activeInHierarchy && o.GetComponent(name) != null) return o;
		return null;
	}

	// A tap on the button wired to that handler: the argument is converted to what the handler takes.
	public static void Send(string target, string method, string arg)
	{
		GameObject go = Find(target);
		if (go == null) { EngineHost.Output("no active object " + target); return; }
		object value = arg;
		if (arg != null)
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
				foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == method && m.GetParameters().Length == 1) { value = Convert(arg, m.GetParameters()[0].ParameterType); goto found; }
		found:
		go.SendMessage(method, value);
	}

	static object Convert(string s, Type t)
	{
		if (t == typeof(GameObject)) return Find(s);
		if (t.IsEnum) return Enum.Parse(t, s, true);
		return t == typeof(string) || t == typeof(object) ? s : System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	// The loaded scene, then every active object with its path, label text, sprite name and slider value.
	public static string Show()
	{
		StringBuilder sb = new StringBuilder("scene " + Application.loadedLevelName);
		foreach (GameObject go in EngineHost.AllObjects)
		{
			if (!go.activeInHierarchy) continue;
			sb.Append('\n').Append(PathOf(go));
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			tk2dBaseSprite sprite2d = go.GetComponent<tk2dBaseSprite>();
			UISlider slider = go.GetComponent<UISlider>();
			if (label != null) sb.Append(" label=\"").Append(label.text).Append('"');
			if (sprite != null) sb.Append(" sprite=").Append(sprite.spriteName);
			if (sprite2d != null) sb.Append(" sprite=").Append(sprite2d.spriteName);
			if (slider != null) sb.Append(" slider=").Append(slider.sliderValue.ToString("0.##", CultureInfo.InvariantCulture));
		}
		return sb.ToString();
	}

	public static string PathOf(GameObject go)
	{
		string p = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
		return p;
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
