// Stand-in for the Unity engine's Application, Time, Resources, Debug, Random, Screen, Input and QualitySettings.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum SystemLanguage { English = 10, Spanish = 34 }

	public static class Application
	{
		public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "engine-persistent");
		public static string streamingAssetsPath { get { return "file://" + Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string loadedLevelName { get; internal set; } = "";
		internal static int loadedLevel = -1;
		/// <summary>
		/// Always Android here, while Unity reports the platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static int targetFrameRate = -1;
		public static void LoadLevel(string name) { EngineHost.LoadLevel(name, null); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			EngineHost.LoadLevel(name, op);
			return op;
		}
		public static void OpenURL(string url) { EngineHost.Output("OpenURL: " + url); }
	}

	public static class Time
	{
		static double now, real;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime = 1f / 60f;
		public static float realtimeSinceStartup { get { return (float)real; } }
		internal static int frameCount;
		internal static void Reset() { now = real = 0; deltaTime = 0; fixedDeltaTime = 1f / 60f; frameCount = 0; }
		/// <summary>
		/// Every frame is a fixed 1/60 s on both clocks, while in Unity deltaTime and real time
		/// follow the wall clock.
		/// </summary>
		internal static void Advance()
		{
			frameCount++;
			real += 1.0 / 60.0;
			deltaTime = 1f / 60f;
			now += 1.0 / 60.0;
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type) { return EngineHost.PrefabLoader == null ? null : EngineHost.PrefabLoader(path, type); }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Output(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log("Error: " + message); }
		internal static void LogException(Exception e) { Log("Exception: " + e); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random(0);
		internal static void Reset() { rng = new System.Random(0); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 640 by 960 screen, unlike Unity's actual display size.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	public static class Input
	{
		public static bool multiTouchEnabled = true;
		public static bool GetKey(string name) { return false; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}
}
