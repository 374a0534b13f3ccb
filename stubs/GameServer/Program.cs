// Stands in for the game's server: `dotnet run --project stubs/GameServer [-- --port N]` serves
// HttpsManager's calls on 127.0.0.1 (default port 8080) until the process is stopped.
using System;
using System.Threading;

static class Program
{
	static void Main(string[] args)
	{
		int at = Array.IndexOf(args, "--port");
		GameServerHost host = GameServerHost.Start(at >= 0 ? int.Parse(args[at + 1]) : 8080);
		Console.WriteLine("Game server stand-in listening on http://127.0.0.1:" + host.Port + "/");
		Thread.Sleep(Timeout.Infinite);
	}
}
