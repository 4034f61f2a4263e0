// Stand-in for the game's server: it keeps the state of its data file (the config, the player's
// user, town and group, other groups, group wars, texts, pending server events) and answers each
// action of the game by changing that state as the action names.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

/// <summary>
/// Serves the game over HTTP on a background thread. Each request body is parsed as JSON, and its
/// action and fields go to Answer while the state is locked, so requests change the state one at a
/// time. Answer first finishes every research whose end time has passed, then applies the action. A
/// failed Check or an unknown action gives an answer with only serverTime and error. Otherwise the
/// answer carries user, town, group, the action's result and the queued events, and the queue is
/// then cleared so each event is sent once. Coin costs go through Pay, and each research end goes
/// through Finish, which raises the level and queues UnlockResearch.
/// </summary>
public class Server : IDisposable
{
	public readonly JObject state = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
	private readonly HttpListener _listener = new HttpListener();

	public static void Main(string[] args)
	{
		var url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
		using (new Server(url))
		{
			Console.WriteLine("Game server stand-in on " + url);
			Thread.Sleep(Timeout.Infinite);
		}
	}

	public Server(string url)
	{
		_listener.Prefixes.Add(url);
		_listener.Start();
		new Thread(Listen) { IsBackground = true }.Start();
	}

	public void Dispose()
	{
		_listener.Close();
	}

	private void Listen()
	{
		while (_listener.IsListening)
		{
			HttpListenerContext context;
			try { context = _listener.GetContext(); }
			catch (HttpListenerException) { return; }
			var request = JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
			string answer;
			lock (state) answer = Answer((string)request["action"], (JObject)request["fields"]).ToString();
			var bytes = Encoding.UTF8.GetBytes(answer);
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	private JObject user { get { return (JObject)state["user"]; } }
	private JObject town { get { return (JObject)state["town"]; } }
	private JObject con { get { return (JObject)state["con"]; } }
	private JArray events { get { return (JArray)state["events"]; } }
	private JArray groups { get { return (JArray)state["groups"]; } }

	private static bool Same(JToken a, JToken b)
	{
		return string.Equals((string)a, (string)b, StringComparison.OrdinalIgnoreCase);
	}

	private JObject Answer(string action, JObject fields)
	{
		var answer = new JObject { { "serverTime", DateTime.UtcNow } };
		var result = new JObject();
		try
		{
			FinishDueResearch();
			switch (action)
			{
				case "Login":
					answer["con"] = con;
					answer["i18n"] = state["i18n"];
					break;
				case "BuySkinItem":
					Check(user["skinItems"][(string)fields["type"]] == null, "You own this skin already");
					Pay((int)con["skinItems"][(string)fields["type"]]["coin"]);
					user["skinItems"][(string)fields["type"]] = false;
					break;
				case "ActivateSkinItem":
					Check(user["skinItems"][(string)fields["type"]] != null, "You do not own this skin");
					foreach (var skin in ((JObject)user["skinItems"]).Properties()) skin.Value = skin.Name == (string)fields["type"];
					break;
				case "StartResearch":
				case "BuyAndStartResearch":
					StartResearch((string)fields["type"], action == "BuyAndStartResearch");
					break;
				case "FinishNext":
					var entry = (JObject)town["next"][(string)fields["nextID"]];
					Check(entry != null, "No such research running");
					Pay((int)Math.Ceiling(Math.Max(0, ((DateTime)entry["dtEnd"] - DateTime.UtcNow).TotalSeconds) / (int)con["secondsPerCoin"]));
					Finish(entry);
					break;
				case "CreateGroup":
					Check(!groups.Any(g => Same(g["name"], fields["name"]) || Same(g["tag"], fields["tag"])), "Name or tag taken");
					var leader = new JObject { { "userID", user["userID"] }, { "name", user["name"] }, { "role", "leader" } };
					state["group"] = new JObject
					{
						{ "groupID", Guid.NewGuid().ToString("N") }, { "name", fields["name"] }, { "tag", fields["tag"] }, { "rankPoints", 0 },
						{ "profileText", fields["profileText"] }, { "image", "b1.s1.f1" }, { "searching", true }, { "applying", false },
						{ "members", new JObject { { (string)user["userID"], leader } } }, { "achievements", new JArray() },
						{ "applicants", new JArray() }, { "numUnreadApplications", 0 }
					};
					user["hasGroup"] = true;
					break;
				case "SearchGroup":
					var term = ((string)fields["term"]).ToLower();
					result["groups"] = new JArray(groups.Where(g => ((string)g["name"]).ToLower().Contains(term) || ((string)g["tag"]).ToLower().Contains(term)));
					break;
				case "AddApplication":
				case "CancelApplication":
					var applied = groups.FirstOrDefault(g => (string)g["groupID"] == (string)fields["groupID"]);
					Check(applied != null, "No such group");
					applied["applying"] = action == "AddApplication";
					break;
				case "MarkApplicationsRead":
					state["group"]["numUnreadApplications"] = 0;
					break;
				case "ModifyGroup":
					var field = (string)fields["field"];
					Check(new[] { "profileText", "image", "searching" }.Contains(field), "No such field");
					state["group"][field] = field == "searching" ? new JValue((string)fields["value"] == "1") : fields["value"];
					break;
				case "DeleteGroup":
					state["group"] = JValue.CreateNull();
					user["hasGroup"] = false;
					break;
				case "GetGroupWars":
					result["groupWars"] = state["groupWars"];
					break;
				default:
					throw new InvalidOperationException("Unknown action " + action);
			}
		}
		catch (InvalidOperationException e)
		{
			answer["error"] = e.Message;
			return answer;
		}
		answer["user"] = user;
		answer["town"] = town;
		answer["group"] = state["group"];
		answer["result"] = result;
		answer["events"] = events.DeepClone();
		events.Clear();
		return answer;
	}

	private static void Check(bool rule, string error)
	{
		if (!rule) throw new InvalidOperationException(error);
	}

	private void Pay(int coins)
	{
		Check((int)user["coin"] >= coins, "Not enough coins");
		user["coin"] = (int)user["coin"] - coins;
	}

	/// <summary>
	/// Takes the next level's costs, buying the missing wares with coins where allowed, and runs
	/// the research for the level's duration.
	/// </summary>
	private void StartResearch(string type, bool buy)
	{
		Check(!town["next"].HasValues, "Another research is running");
		int level = (int)town["research"][type];
		var costs = con["research"][type]["costs"][level];
		var wares = town["wares"];
		var kinds = new[] { "food", "buildingMat", "fuel", "ammo" };
		int missing = kinds.Sum(w => Math.Max(0, (int)costs[w] - (int)wares[w]));
		Check(buy || missing == 0, "Not enough wares");
		int waresPerCoin = (int)con["waresPerCoin"];
		Pay((missing + waresPerCoin - 1) / waresPerCoin);
		foreach (var w in kinds) wares[w] = Math.Max(0, (int)wares[w] - (int)costs[w]);
		var id = Guid.NewGuid().ToString("N");
		var now = DateTime.UtcNow;
		town["next"][id] = new JObject { { "nextID", id }, { "type", type }, { "dtStart", now }, { "dtEnd", now.AddSeconds((double)con["research"][type]["durations"][level]) } };
	}

	/// <summary>
	/// Raises the research's level and tells the game with UnlockResearch.
	/// </summary>
	private void Finish(JObject entry)
	{
		var type = (string)entry["type"];
		town["research"][type] = (int)town["research"][type] + 1;
		entry.Parent.Remove();
		events.Add(new JObject { { "name", "UnlockResearch" }, { "type", type } });
	}

	private void FinishDueResearch()
	{
		foreach (var entry in town["next"].Values<JProperty>().Select(p => (JObject)p.Value).Where(e => (DateTime)e["dtEnd"] <= DateTime.UtcNow).ToList())
		{
			Finish(entry);
		}
	}
}
