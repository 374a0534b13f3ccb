using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: an empty world, a fresh save folder, the game driven as the Player drives it.
public abstract class GameTest : IDisposable
{
	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
	protected GameServerHost server;
	// What the game printed (Debug.Log, exceptions caught in messages, opened URLs) during this test.
	protected readonly List<string> output = new List<string>();
	readonly Action<string> print = EngineHost.Output;

	protected GameTest()
	{
		typeof(MyShared).GetField("single", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		PushService.FailRegistration = false;
		BillingService.paid = false;
		Environment.SetEnvironmentVariable("FB_USER_ID", null);
		Environment.SetEnvironmentVariable("FB_USER_NAME", null);
		EngineHost.Output = output.Add;
	}

	protected void Clean() { Assert.DoesNotContain(output, l => l.StartsWith("Exception")); }

	// Loads the scene (the objects kept across scenes come with it), pointing HttpsManager at the server if one runs.
	protected void Start(string scene = "LogoScene")
	{
		Player.Start(dataDir, scene);
		if (server != null) Http().serverAddress = "http://127.0.0.1:" + server.Port + "/";
	}

	protected GameServerHost StartServer()
	{
		server = GameServerHost.Start(0);
		if (GameObject.FindWithTag("HttpsManager") != null) Http().serverAddress = "http://127.0.0.1:" + server.Port + "/";
		return server;
	}

	// TitleScene (on a fresh save it makes the account and gives the starter gold, batteries and oil), then LobbyScene.
	protected void EnterLobby()
	{
		Start("TitleScene");
		Wait(3);
		Xunit.Assert.Equal("LobbyScene", Scene);
	}

	protected static HttpsManager Http() { return GameObject.FindWithTag("HttpsManager").GetComponent<HttpsManager>(); }

	protected static void Do(params string[] lines) { foreach (string l in lines) Player.Execute(l); }

	protected static void Wait(float seconds) { EngineHost.Run(seconds); }

	protected static T Get<T>(string name) where T : Component { return Player.Find(name).GetComponent<T>(); }

	protected static string Scene { get { return Application.loadedLevelName; } }

	public void Dispose()
	{
		EngineHost.Output = print;
		DF.IsDebugMode = DF.IS_TEST_LAYER_USE = false;
		if (server != null) server.Stop();
		try { Directory.Delete(dataDir, true); } catch (IOException) { }
	}
}
