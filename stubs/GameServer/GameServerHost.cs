// Stands in for the game's server: keeps accounts, saved infos, Facebook links, help requests and
// PvP results in memory and answers HttpsManager's POSTs (http://127.0.0.1:PORT/Command, form
// fields) with a JSON object; a refused call answers 4xx with {"error": "..."}.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

public class GameServerHost
{
	class Account
	{
		public int Id, MissionGroup = 1, MissionNumber, Gold, Battery, Artifact, WinAtk, LoseAtk, WinDef, LoseDef;
		public string Key, Token, FacebookId = "", Name = "", DefenseLeader = "", DefenseDrone = "";
		public JsonArray Leaders = new JsonArray(), Drones = new JsonArray();
		public long Stamp; // when its data last changed; 0 = holds no data
	}

	class HelpRequest
	{
		public string Id, To;
		public Account From;
		public string[] Friends;
		public int Group, Number;
		public bool Open = true;
	}

	readonly HttpListener listener = new HttpListener();
	readonly List<Account> accounts = new List<Account>();
	readonly List<HelpRequest> requests = new List<HelpRequest>();
	readonly HashSet<string> compensated = new HashSet<string>();
	int lastId;
	long stamp;

	public int Port { get; private set; }

	public static GameServerHost Start(int port)
	{
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		GameServerHost host = new GameServerHost { Port = port };
		host.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		host.listener.Prefixes.Add("http://localhost:" + port + "/");
		host.listener.Start();
		new Thread(host.Serve) { IsBackground = true }.Start();
		return host;
	}

	public void Stop()
	{
		listener.Close();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			NameValueCollection fields = HttpUtility.ParseQueryString(context.Request.Url.Query);
			fields.Add(HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd()));
			JsonObject answer;
			try { answer = Answer(context.Request.Url.AbsolutePath.Trim('/'), fields); }
			catch (Exception e)
			{
				context.Response.StatusCode = e is UnauthorizedAccessException ? 403 : e is KeyNotFoundException ? 404 : 400;
				answer = new JsonObject { ["error"] = e.Message };
			}
			try
			{
				context.Response.ContentType = "application/json";
				context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer.ToJsonString()));
				context.Response.Close();
			}
			catch (Exception) { } // the listener already answered (411) or the client is gone
		}
	}

	JsonObject Answer(string command, NameValueCollection f)
	{
		if (command == "CreateAccount")
		{
			Account created = new Account { Id = ++lastId, Key = Guid.NewGuid().ToString(), Token = Guid.NewGuid().ToString() };
			accounts.Add(created);
			return new JsonObject { ["usr_key"] = created.Key, ["usr_token"] = created.Token };
		}
		// A key the game made itself (TitleScene's local account) becomes an account the first time it calls.
		if (!string.IsNullOrEmpty(f["usr_key"]) && !accounts.Exists(a => a.Key == f["usr_key"]))
			accounts.Add(new Account { Id = ++lastId, Key = f["usr_key"], Token = f["usr_token"] });
		Account me = accounts.Find(a => a.Key == f["usr_key"] && a.Token == f["usr_token"]) ?? throw new UnauthorizedAccessException("unknown usr_key/usr_token");
		string fbId = f["fb_id"];
		JsonObject ok = new JsonObject();
		switch (command)
		{
		case "SaveMyInfos":
			me.FacebookId = fbId ?? "";
			me.Name = f["nickname"] ?? "";
			me.MissionGroup = int.Parse(f["mission_group"]);
			me.MissionNumber = int.Parse(f["mission_number"]);
			me.Gold = int.Parse(f["gold"]);
			me.Battery = int.Parse(f["battery"]);
			me.Artifact = int.Parse(f["artifact"]);
			me.Leaders = JsonNode.Parse(f["leaders"]).AsArray();
			me.Drones = JsonNode.Parse(f["drones"]).AsArray();
			me.DefenseLeader = f["def_leader"] ?? "";
			me.DefenseDrone = f["def_drone"] ?? "";
			me.Stamp = ++stamp;
			return ok;
		case "BackupAvailableCheck":
			return new JsonObject { ["available"] = accounts.Exists(a => a != me && a.Stamp > 0 && Linked(a, fbId)) };
		case "FacebookConnect":
			if (string.IsNullOrEmpty(fbId)) throw new ArgumentException("fb_id missing");
			me.FacebookId = fbId;
			me.Name = f["name"] ?? "";
			me.Battery = int.Parse(f["battery"]) + (compensated.Add(fbId) ? 2 : 0);
			return new JsonObject { ["battery"] = me.Battery };
		case "GetRestoreDatas":
			Account saved = accounts.Where(a => a.Stamp > 0 && Linked(a, fbId)).OrderBy(a => a.Stamp).LastOrDefault() ?? throw new KeyNotFoundException("no data for fb_id " + fbId);
			return new JsonObject
			{
				["usr_key"] = saved.Key, ["usr_token"] = saved.Token,
				["mission_group"] = saved.MissionGroup, ["mission_number"] = saved.MissionNumber,
				["gold"] = saved.Gold, ["battery"] = saved.Battery, ["artifact"] = saved.Artifact,
				["leaders"] = saved.Leaders.DeepClone(), ["drones"] = saved.Drones.DeepClone()
			};
		case "RemoveEqualFacebookIDAccount":
			accounts.RemoveAll(a => a != me && Linked(a, fbId));
			return ok;
		case "FirstLeaderDroneSelect":
			me.Leaders.Add(new JsonObject { ["uuid"] = f["uuid"], ["drn_id"] = int.Parse(f["drn_id"]), ["race"] = int.Parse(f["race"]), ["level"] = 1, ["exp"] = 0, ["skin2"] = false, ["skin3"] = false, ["skin"] = 0 });
			me.DefenseLeader = f["uuid"];
			me.Stamp = ++stamp;
			return ok;
		case "PurchaseDrone":
			me.Drones.Add(JsonNode.Parse(f["drone"]));
			me.Stamp = ++stamp;
			return ok;
		case "MissionCompleted":
			int group = int.Parse(f["mission_group"]), number = int.Parse(f["mission_number"]);
			if (group > me.MissionGroup || group == me.MissionGroup && number > me.MissionNumber)
			{
				me.MissionGroup = group;
				me.MissionNumber = number;
			}
			me.Stamp = ++stamp;
			return ok;
		case "RequestHelpMission":
			string[] friends = f["friend_ids"].Split(',', StringSplitOptions.RemoveEmptyEntries);
			foreach (string friend in friends)
				requests.Add(new HelpRequest { Id = (requests.Count + 1).ToString(), From = me, To = friend, Friends = friends, Group = int.Parse(f["mission_group"]), Number = int.Parse(f["mission_number"]) });
			return ok;
		case "GetHelpMissionList":
			JsonArray asked = new JsonArray();
			foreach (HelpRequest r in requests.Where(r => r.Open && Linked(me, r.To)))
				asked.Add(new JsonObject
				{
					["request_facebook_id"] = r.From.FacebookId, ["req_mission_id"] = r.Id,
					["fb_friend1_id"] = r.Friends.ElementAtOrDefault(0) ?? "", ["fb_friend2_id"] = r.Friends.ElementAtOrDefault(1) ?? "",
					["fb_friend3_id"] = r.Friends.ElementAtOrDefault(2) ?? "", ["fb_friend4_id"] = r.Friends.ElementAtOrDefault(3) ?? ""
				});
			return new JsonObject { ["requests"] = asked };
		case "IWillHelpMission":
			HelpRequest request = requests.Find(r => r.Id == f["req_mission_id"] && r.Open && Linked(me, r.To));
			me.Battery = int.Parse(f["battery"]) + (request != null ? 1 : 0);
			if (request != null) request.Open = false;
			return new JsonObject { ["helped"] = request != null, ["battery"] = me.Battery };
		case "GetFacebookFriendsListForUsingThisGame":
			JsonArray friendList = new JsonArray();
			foreach (Account a in accounts.Where(a => a.FacebookId != "" && a.FacebookId != me.FacebookId).GroupBy(a => a.FacebookId).Select(g => g.Last()))
				if (!requests.Exists(r => r.Open && r.From == me && r.To == a.FacebookId && r.Group == int.Parse(f["mission_group"]) && r.Number == int.Parse(f["mission_number"])))
					friendList.Add(new JsonObject { ["facebookID"] = a.FacebookId, ["facebookNickName"] = a.Name, ["imageURL"] = "http://graph.facebook.com/" + a.FacebookId + "/picture" });
			return new JsonObject { ["friends"] = friendList };
		case "LoadPVPUserInfos":
			JsonArray users = new JsonArray();
			foreach (Account a in accounts.Where(a => a != me && !Linked(a, me.FacebookId)))
			{
				JsonNode leader = Find(a.Leaders, a.DefenseLeader), drone = Find(a.Drones, a.DefenseDrone);
				if (leader?["ap"] == null) continue;
				users.Add(new JsonObject
				{
					["pvp_id"] = a.Id.ToString(), ["facebook_id"] = a.FacebookId,
					["leaderDrone_AP"] = Int(leader, "ap"), ["leaderDrone_ATK"] = Int(leader, "atk"), ["leaderDrone_DEF"] = Int(leader, "def"),
					["leaderDrone_drn_id"] = Int(leader, "drn_id"), ["leaderDrone_gradeLevel"] = Int(leader, "level"), ["leaderDrone_wp_id"] = Int(leader, "wp_id"),
					["drone_AP"] = Int(drone, "ap"), ["drone_ATK"] = Int(drone, "atk"), ["drone_DEF"] = Int(drone, "def"), ["drone_drn_id"] = Int(drone, "drn_id"),
					["gold"] = a.Gold / 10
				});
			}
			return new JsonObject { ["users"] = users };
		case "ProcessPvpResult":
			Account enemy = accounts.Find(a => a != me && a.Id.ToString() == f["pvp_id"]) ?? throw new KeyNotFoundException("no pvp user " + f["pvp_id"]);
			bool win = f["is_win"] == "1";
			if (win) { me.WinAtk++; enemy.LoseDef++; } else { me.LoseAtk++; enemy.WinDef++; }
			int gold = win ? enemy.Gold / 10 : 0;
			me.Gold += gold;
			return new JsonObject { ["win_atk"] = me.WinAtk, ["lose_atk"] = me.LoseAtk, ["win_def"] = me.WinDef, ["lose_def"] = me.LoseDef, ["gold"] = gold };
		case "GetRankingDatas":
			JsonObject ranking = new JsonObject();
			foreach (string kind in new[] { "Atk", "Def" })
			{
				List<Account> order = accounts.OrderByDescending(a => Points(a, kind)).ThenBy(a => a.Id).ToList();
				JsonArray list = new JsonArray();
				for (int i = 0; i < order.Count; i++)
					list.Add(new JsonObject { ["rank"] = i + 1, ["rankPoints"] = Points(order[i], kind), ["facebookAccount"] = order[i].FacebookId, ["atkPoint"] = Points(order[i], "Atk"), ["defPoint"] = Points(order[i], "Def") });
				ranking["my" + kind + "Point"] = Points(me, kind);
				ranking["my" + kind + "Ranking"] = order.IndexOf(me) + 1;
				ranking[kind.ToLowerInvariant()] = list;
			}
			return ranking;
		}
		throw new KeyNotFoundException("unknown command " + command);
	}

	static bool Linked(Account a, string fbId) => !string.IsNullOrEmpty(fbId) && a.FacebookId == fbId;

	static JsonNode Find(JsonArray drones, string uuid) => drones.FirstOrDefault(d => (string)d["uuid"] == uuid);

	static int Int(JsonNode drone, string key) => drone?[key] == null ? 0 : drone[key].GetValue<int>();

	// PvP experience: 10 a win, 1 a loss, counted apart for attacking and defending
	static int Points(Account a, string kind) => kind == "Atk" ? 10 * a.WinAtk + a.LoseAtk : 10 * a.WinDef + a.LoseDef;
}
