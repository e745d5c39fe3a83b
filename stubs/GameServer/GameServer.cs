// Stand-in for the game's servers: the PHP API (players, leaderboards, contest, customisation
// unlocks and store), the server status with the in-house ads, the customisation asset files and
// the multiplayer rooms, as one HttpListener on http://127.0.0.1:PORT/ with its state in memory.
//
// Every route takes its values as form fields (POST application/x-www-form-urlencoded, as WWWForm
// sends them) or as query fields (GET), and answers JSON (images: PNG). A refusal is answered
// {"error":"..."} with status 200; an unknown path is a 404. ID is the player id that /signin gives.
// Dates are yyyy-MM-dd, the server's local day. Absolute addresses in answers start with BASE,
// this server's http://127.0.0.1:PORT/.
//
//   GET  /ping                               {"status":"ok"}
//   POST /signin name email coins spentcoins earnedcoins topscore
//        the same name and e-mail give the same player; a new player takes the uploaded values,
//        a known one keeps the server's:     {"id","name","email","coins","spentcoins","earnedcoins","topscore","onlinescore"}
//   POST /usersync id name email coins spentcoins earnedcoins topscore           {"status":"ok"}
//   POST /leaderboard/score id score         keeps the player's best: {"status":"ok","best"}
//   POST /leaderboard id                     the first 50 rows and the player's own:
//        {"rows":[{"id","rank","name","score"}...],"me":{"id","rank","name","score"}}  (rank 0: no score)
//   POST /contest/info id                    {"state","start","end","today","title","message","website","best","logo"}
//        state: 1 running, 2 over, 3 none (hidden), 4 coming soon; best: the player's contest best
//   POST /contest/score id score playtime    keeps the player's best of today: {"status":"ok","best"}
//   POST /contest/leaderboard id date        that day's rows, as /leaderboard
//   POST /unlocks id                         pieces owned of each item, item n at position n - 1:
//        {"fm":[..],"ff","hm","hf","jm","jf","pm","pf","sm","sf","hgm","hgf","gm","gf"}
//   POST /store id                           the offer, an item the player holds fewer than 25 pieces of:
//        {"cat","item","price","time","img"}
//        price: the offer's base price times (pieces owned + 1); time: seconds left; img: BASE/assets/icons/
//   POST /buy id item count coins            item "cat_n" (the offer's), count 1 or 10, coins: the
//        player's balance; takes the price of each piece (base * (owned + 1), rising), at most 25
//        pieces:                             {"status":"ok","pieces","coins"} or an error
//   GET  /status                             {"maintenance","latestversion","minversion","updatetitle",
//        "updatemessage","updateurl","admenu","adground","ingameoverground","earnfreecoins",
//        "menuads","menuadtypes":[2],"groundadtypes":[3],"endlessbanner","contestbanner",
//        "contestfullscreen","inhouseads":[{"img","url","name","code","version"}],"groundads":[..]}
//   GET  /ads/NAME.png                       a blank banner image
//   POST /assets/list quality (HD or SD)     {"quality","size","files":[{"name","url","size","slot","index"}]}
//        the first file is nameindex.dll (the item names), then one PNG per dock entry, named
//        LIST_INDEX.png; slot is AssetDock's slot number (0 head_M .. 11 glass, 12-18 and 19-25
//        the male and female icons)
//   GET  /assets/nameindex.json              {"index":{"fm":{"0":"Face 1",..},"hm":{"0":"Hair 1",..},..}}
//   GET  /assets/HD/NAME.png, /assets/SD/NAME.png, /assets/icons/NAME.png    blank images
//   POST /mp/connect id                      {"session"} or {"error":"duplicate"} (already connected)
//   POST /mp/join session type overs code    type "random" (joins an open room of those overs, else
//        opens one), "create" (a private room with a new code), "private" (the room of that code):
//        the room, as /mp/room, or {"error":"room not found"}
//   POST /mp/room session                    {"room","code","type","overs","host","state","players":[{"id","name"}]}
//        state "waiting" or "abandoned" (the host left a private room)
//   POST /mp/leave session                   {"status":"ok"}
//   POST /mp/rematch session [room]          the room's (or the finished room's of that id) rematch room (the first asker opens it,
//        the others join): the room, as /mp/room
//   POST /mp/disconnect session              leaves the room, ends the session: {"status":"ok"}
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public class GameServer
{
	/// <summary>What a player cannot change: set when the server starts.</summary>
	public class Options
	{
		public bool maintenance = false;
		public int latestVersion = 0;
		public int minVersion = 0;
		public string updateUrl = string.Empty; // empty: BASE + "update"
		public string[] menuAdTypes = new string[] { "0", "0" };
		public string[] groundAdTypes = new string[] { "0", "0", "0" };
		public bool menuAds = true;
		public bool contestAds = false; // the contest's own banner and interstitial
		public int contestState = 1;
		public DateTime contestStart = DateTime.Today.AddDays(-3);
		public DateTime contestEnd = DateTime.Today.AddDays(4);
		public string offer = "hm_1:100"; // item:base price
		public int offerSeconds = 86400;
	}

	public class Player
	{
		public int id;
		public string name;
		public string email;
		public int coins, spentCoins, earnedCoins, topScore;
		public int onlineScore; // the best endless score sent to the leaderboard
		public Dictionary<string, int[]> pieces = new Dictionary<string, int[]>();
		public Dictionary<DateTime, int> contestScores = new Dictionary<DateTime, int>();
		public long contestPlaytime;
	}

	public class Room
	{
		public int id;
		public string code;
		public string type;
		public int overs;
		public string host;
		public int hostId;
		public bool abandoned;
		public List<Player> players = new List<Player>();
		public Room rematch;
	}

	public class Session
	{
		public string id;
		public Player player;
		public Room room;
	}

	/// <summary>The customisation items: each category with its count of buttons (item 0 included).</summary>
	public static readonly string[] Categories = { "fm", "ff", "hm", "hf", "jm", "jf", "pm", "pf", "sm", "sf", "hgm", "hgf", "gm", "gf" };
	public static readonly int[] CategoryItems = { 6, 6, 15, 15, 6, 6, 6, 6, 3, 3, 17, 17, 6, 6 };
	/// <summary>AssetDock's lists by slot number, with their counts.</summary>
	public static readonly string[] DockLists = {
		"head_M", "head_F", "hair_M", "hair_F", "jersey_M", "jersey_F", "pant_M", "pant_F", "shoulder_M", "shoulder_F", "h_Gear", "glass",
		"icon_hair_M", "icon_h_Gear_M", "icon_head_M", "icon_glass_M", "icon_shoulder_M", "icon_jersey_M", "icon_pant_M",
		"icon_hair_F", "icon_h_Gear_F", "icon_head_F", "icon_glass_F", "icon_shoulder_F", "icon_jersey_F", "icon_pant_F" };
	public static readonly int[] DockCounts = { 6, 6, 15, 15, 6, 6, 6, 6, 2, 2, 17, 5, 15, 17, 6, 5, 2, 6, 6, 15, 17, 6, 5, 2, 6, 6 };
	public const int MaxPieces = 25;

	public Options options;
	public int port;
	public string baseUrl;
	public Dictionary<int, Player> players = new Dictionary<int, Player>();
	public List<Room> rooms = new List<Room>();
	public Dictionary<int, Room> finishedRooms = new Dictionary<int, Room>(); // by id, for a rematch
	public Dictionary<string, Session> sessions = new Dictionary<string, Session>();
	public DateTime offerStart; // the offer's time counts from the server's creation

	HttpListener listener;
	Thread thread;
	int nextPlayerId = 1;
	int nextRoomId = 1;
	int nextSessionId = 1;
	Random random = new Random();
	byte[] pngHD, pngSD, pngIcon, pngAd;

	public GameServer(int port, Options o)
	{
		this.port = port;
		options = o;
		baseUrl = "http://127.0.0.1:" + port + "/";
		pngHD = BlankPng(128, 128);
		pngSD = BlankPng(64, 64);
		pngIcon = BlankPng(64, 64);
		pngAd = BlankPng(320, 100);
		offerStart = DateTime.Now;
	}

	/// <summary>A port that is free now (for tests that start servers side by side).</summary>
	public static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int p = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return p;
	}

	/// <summary>Listens (again, after a Stop: the state is kept).</summary>
	public void Start()
	{
		listener = new HttpListener();
		listener.Prefixes.Add(baseUrl);
		listener.Start();
		thread = new Thread(Loop);
		thread.IsBackground = true;
		thread.Start();
	}

	public void Stop()
	{
		listener.Stop();
		listener.Close();
		thread.Join();
	}

	void Loop()
	{
		while (true)
		{
			HttpListenerContext ctx;
			try
			{
				ctx = listener.GetContext();
			}
			catch (Exception)
			{
				return; // stopped
			}
			try
			{
				lock (this)
				{
					Handle(ctx);
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("GameServer: " + e);
				try
				{
					ctx.Response.StatusCode = 500;
					ctx.Response.Close();
				}
				catch (Exception)
				{
				}
			}
		}
	}

	void Handle(HttpListenerContext ctx)
	{
		string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
		Dictionary<string, string> f = ReadFields(ctx.Request);
		if (path.EndsWith(".png"))
		{
			byte[] png = null;
			if (path.StartsWith("/ads/"))
				png = pngAd;
			else if (path.StartsWith("/assets/HD/"))
				png = pngHD;
			else if (path.StartsWith("/assets/SD/"))
				png = pngSD;
			else if (path.StartsWith("/assets/icons/"))
				png = pngIcon;
			if (png == null)
				NotFound(ctx);
			else
				Send(ctx, "image/png", png);
			return;
		}
		JsonNode answer;
		switch (path)
		{
			case "/ping": answer = Ok(); break;
			case "/signin": answer = SignIn(f); break;
			case "/usersync": answer = UserSync(f); break;
			case "/leaderboard/score": answer = LeaderboardScore(f); break;
			case "/leaderboard": answer = Leaderboard(f); break;
			case "/contest/info": answer = ContestInfo(f); break;
			case "/contest/score": answer = ContestScore(f); break;
			case "/contest/leaderboard": answer = ContestLeaderboard(f); break;
			case "/unlocks": answer = Unlocks(f); break;
			case "/store": answer = Store(f); break;
			case "/buy": answer = Buy(f); break;
			case "/status": answer = Status(); break;
			case "/assets/list": answer = AssetList(f); break;
			case "/assets/nameindex.json": answer = NameIndex(); break;
			case "/mp/connect": answer = MpConnect(f); break;
			case "/mp/join": answer = MpJoin(f); break;
			case "/mp/room": answer = MpRoom(f); break;
			case "/mp/leave": answer = MpLeave(f); break;
			case "/mp/rematch": answer = MpRematch(f); break;
			case "/mp/disconnect": answer = MpDisconnect(f); break;
			default: NotFound(ctx); return;
		}
		Send(ctx, "application/json", Encoding.UTF8.GetBytes(answer.ToJsonString()));
	}

	#region Players

	JsonNode SignIn(Dictionary<string, string> f)
	{
		string name = Field(f, "name").Trim();
		string email = Field(f, "email").Trim();
		if (name == string.Empty)
			return Error("no name");
		Player p = players.Values.FirstOrDefault(x => string.Equals(x.name, name, StringComparison.OrdinalIgnoreCase)
			&& string.Equals(x.email, email, StringComparison.OrdinalIgnoreCase));
		if (p == null)
		{
			p = new Player();
			p.id = nextPlayerId++;
			p.name = name;
			p.email = email;
			p.coins = IntField(f, "coins");
			p.spentCoins = IntField(f, "spentcoins");
			p.earnedCoins = IntField(f, "earnedcoins");
			p.topScore = IntField(f, "topscore");
			players[p.id] = p;
		}
		return new JsonObject
		{
			["id"] = p.id,
			["name"] = p.name,
			["email"] = p.email,
			["coins"] = p.coins,
			["spentcoins"] = p.spentCoins,
			["earnedcoins"] = p.earnedCoins,
			["topscore"] = p.topScore,
			["onlinescore"] = p.onlineScore
		};
	}

	JsonNode UserSync(Dictionary<string, string> f)
	{
		Player p = FindPlayer(f);
		if (p == null)
			return Error("unknown player");
		if (Field(f, "name") != string.Empty)
			p.name = Field(f, "name");
		p.email = Field(f, "email");
		p.coins = IntField(f, "coins");
		p.spentCoins = IntField(f, "spentcoins");
		p.earnedCoins = IntField(f, "earnedcoins");
		p.topScore = IntField(f, "topscore");
		return Ok();
	}

	JsonNode LeaderboardScore(Dictionary<string, string> f)
	{
		Player p = FindPlayer(f);
		if (p == null)
			return Error("unknown player");
		p.onlineScore = Math.Max(p.onlineScore, IntField(f, "score"));
		p.topScore = Math.Max(p.topScore, p.onlineScore);
		JsonObject o = Ok();
		o["best"] = p.onlineScore;
		return o;
	}

	JsonNode Leaderboard(Dictionary<string, string> f)
	{
		List<KeyValuePair<Player, int>> scores = players.Values.Where(p => p.onlineScore > 0)
			.Select(p => new KeyValuePair<Player, int>(p, p.onlineScore)).ToList();
		return Rows(scores, IntField(f, "id"));
	}

	/// <summary>Ranks by score (highest first, then the earlier player): the first 50 and the asker's row.</summary>
	JsonNode Rows(List<KeyValuePair<Player, int>> scores, int id)
	{
		List<KeyValuePair<Player, int>> sorted = scores.OrderByDescending(s => s.Value).ThenBy(s => s.Key.id).ToList();
		JsonArray rows = new JsonArray();
		JsonObject me = null;
		for (int i = 0; i < sorted.Count; i++)
		{
			if (i < 50)
				rows.Add(Row(sorted[i].Key, i + 1, sorted[i].Value));
			if (sorted[i].Key.id == id)
				me = Row(sorted[i].Key, i + 1, sorted[i].Value);
		}
		if (me == null)
		{
			Player p;
			players.TryGetValue(id, out p);
			me = new JsonObject { ["id"] = id, ["rank"] = 0, ["name"] = p == null ? string.Empty : p.name, ["score"] = 0 };
		}
		return new JsonObject { ["rows"] = rows, ["me"] = me };
	}

	static JsonObject Row(Player p, int rank, int score)
	{
		return new JsonObject { ["id"] = p.id, ["rank"] = rank, ["name"] = p.name, ["score"] = score };
	}

	#endregion

	#region Contest

	JsonNode ContestInfo(Dictionary<string, string> f)
	{
		Player p = FindPlayer(f);
		string title, message;
		switch (options.contestState)
		{
			case 1:
				title = "The contest is on";
				message = "Score the most runs you can every day from " + Day(options.contestStart) + " to " + Day(options.contestEnd) + " and top the leaderboard.";
				break;
			case 2:
				title = "The contest is over";
				message = "The contest ended on " + Day(options.contestEnd) + ". See the leaderboard for the winners.";
				break;
			case 4:
				title = "Coming soon";
				message = "The contest starts on " + Day(options.contestStart) + ".";
				break;
			default:
				title = "No contest";
				message = "There is no contest now.";
				break;
		}
		return new JsonObject
		{
			["state"] = options.contestState,
			["start"] = Day(options.contestStart),
			["end"] = Day(options.contestEnd),
			["today"] = Day(DateTime.Today),
			["title"] = title,
			["message"] = message,
			["website"] = baseUrl + "contest",
			["best"] = p == null || p.contestScores.Count == 0 ? 0 : p.contestScores.Values.Max(),
			["logo"] = 1
		};
	}

	JsonNode ContestScore(Dictionary<string, string> f)
	{
		Player p = FindPlayer(f);
		if (p == null)
			return Error("unknown player");
		int score = IntField(f, "score");
		int best;
		p.contestScores.TryGetValue(DateTime.Today, out best);
		p.contestScores[DateTime.Today] = Math.Max(best, score);
		p.contestPlaytime += IntField(f, "playtime");
		JsonObject o = Ok();
		o["best"] = p.contestScores.Values.Max();
		return o;
	}

	JsonNode ContestLeaderboard(Dictionary<string, string> f)
	{
		DateTime day;
		if (!DateTime.TryParseExact(Field(f, "date"), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
			return Error("bad date");
		List<KeyValuePair<Player, int>> scores = players.Values.Where(p => p.contestScores.ContainsKey(day))
			.Select(p => new KeyValuePair<Player, int>(p, p.contestScores[day])).ToList();
		return Rows(scores, IntField(f, "id"));
	}

	#endregion

	#region Customisation and store

	int[] Pieces(Player p, string cat)
	{
		int c = Array.IndexOf(Categories, cat);
		if (c < 0)
			return null;
		if (p == null)
			return new int[CategoryItems[c] - 1];
		int[] a;
		if (!p.pieces.TryGetValue(cat, out a))
		{
			a = new int[CategoryItems[c] - 1];
			p.pieces[cat] = a;
		}
		return a;
	}

	JsonNode Unlocks(Dictionary<string, string> f)
	{
		Player p = FindPlayer(f);
		JsonObject o = new JsonObject();
		foreach (string cat in Categories)
		{
			JsonArray a = new JsonArray();
			foreach (int n in Pieces(p, cat))
				a.Add(n);
			o[cat] = a;
		}
		return o;
	}

	/// <summary>
	/// The offer's category, item number and base price, from options.offer ("hm_1:100"). A completed
	/// item is never offered: once p holds all its pieces, the next item (on through the categories)
	/// that p holds fewer of is.
	/// </summary>
	void Offer(Player p, out string cat, out int item, out int basePrice)
	{
		string[] a = options.offer.Split(':');
		string[] b = a[0].Split('_');
		cat = b[0];
		item = int.Parse(b[1]);
		basePrice = a.Length > 1 ? int.Parse(a[1]) : 100;
		int c = Array.IndexOf(Categories, cat);
		for (int n = 0; n < CategoryItems.Sum() && Pieces(p, cat)[item - 1] >= MaxPieces; n++)
		{
			item = item % (CategoryItems[c] - 1) + 1;
			if (item == 1)
				cat = Categories[c = (c + 1) % Categories.Length];
		}
	}

	public int OfferSecondsLeft()
	{
		return Math.Max(0, options.offerSeconds - (int)(DateTime.Now - offerStart).TotalSeconds);
	}

	JsonNode Store(Dictionary<string, string> f)
	{
		string cat;
		int item, basePrice;
		Player p = FindPlayer(f);
		Offer(p, out cat, out item, out basePrice);
		int owned = Pieces(p, cat)[item - 1];
		return new JsonObject
		{
			["cat"] = cat,
			["item"] = item.ToString(),
			["price"] = (basePrice * (owned + 1)).ToString(),
			["time"] = OfferSecondsLeft(),
			["img"] = baseUrl + "assets/icons/"
		};
	}

	JsonNode Buy(Dictionary<string, string> f)
	{
		Player p = FindPlayer(f);
		if (p == null)
			return Error("unknown player");
		string cat;
		int item, basePrice;
		Offer(p, out cat, out item, out basePrice);
		if (Field(f, "item") != cat + "_" + item)
			return Error("not on offer");
		if (OfferSecondsLeft() == 0)
			return Error("offer over");
		int count = IntField(f, "count");
		if (count != 1 && count != 10)
			return Error("bad count");
		int[] pieces = Pieces(p, cat);
		if (pieces[item - 1] + count > MaxPieces)
			return Error("sold out");
		int price = 0;
		for (int i = 1; i <= count; i++)
			price += basePrice * (pieces[item - 1] + i);
		if (f.ContainsKey("coins"))
			p.coins = IntField(f, "coins");
		if (p.coins < price)
			return Error("not enough coins");
		p.coins -= price;
		p.spentCoins += price;
		pieces[item - 1] += count;
		JsonObject o = Ok();
		o["pieces"] = pieces[item - 1];
		o["coins"] = p.coins;
		return o;
	}

	#endregion

	#region Server status and assets

	JsonNode Status()
	{
		JsonArray menuTypes = new JsonArray();
		foreach (string t in options.menuAdTypes)
			menuTypes.Add(t);
		JsonArray groundTypes = new JsonArray();
		foreach (string t in options.groundAdTypes)
			groundTypes.Add(t);
		return new JsonObject
		{
			["maintenance"] = options.maintenance ? 1 : 0,
			["latestversion"] = options.latestVersion,
			["minversion"] = options.minVersion,
			["updatetitle"] = "Update available",
			["updatemessage"] = "A new version of the game is out. Update now to keep playing online.",
			["updateurl"] = options.updateUrl != string.Empty ? options.updateUrl : baseUrl + "update",
			["admenu"] = 3,
			["adground"] = 3,
			["ingameoverground"] = 1,
			["earnfreecoins"] = 250,
			["menuads"] = options.menuAds ? 1 : 0,
			["menuadtypes"] = menuTypes,
			["groundadtypes"] = groundTypes,
			["endlessbanner"] = 0,
			["contestbanner"] = options.contestAds ? 1 : 0,
			["contestfullscreen"] = options.contestAds ? 1 : 0,
			["inhouseads"] = new JsonArray(Ad(1), Ad(2)),
			["groundads"] = new JsonArray(Ad(3))
		};
	}

	JsonObject Ad(int n)
	{
		return new JsonObject
		{
			["img"] = baseUrl + "ads/ad" + n + ".png",
			["url"] = baseUrl + "ads/ad" + n,
			["name"] = "Ad " + n,
			["code"] = "AD" + n,
			["version"] = 1
		};
	}

	JsonNode AssetList(Dictionary<string, string> f)
	{
		string quality = Field(f, "quality").ToUpperInvariant() == "HD" ? "HD" : "SD";
		byte[] png = quality == "HD" ? pngHD : pngSD;
		JsonArray files = new JsonArray();
		long size = Encoding.UTF8.GetByteCount(NameIndex().ToJsonString());
		files.Add(new JsonObject { ["name"] = "nameindex.dll", ["url"] = baseUrl + "assets/nameindex.json", ["size"] = size, ["slot"] = -1, ["index"] = -1 });
		for (int s = 0; s < DockLists.Length; s++)
		{
			for (int i = 0; i < DockCounts[s]; i++)
			{
				string name = DockLists[s] + "_" + i + ".png";
				files.Add(new JsonObject { ["name"] = name, ["url"] = baseUrl + "assets/" + quality + "/" + name, ["size"] = png.Length, ["slot"] = s, ["index"] = i });
				size += png.Length;
			}
		}
		return new JsonObject { ["quality"] = quality, ["size"] = size, ["files"] = files };
	}

	/// <summary>The item names that CustomisationItem reads from nameindex.dll: index, category, item number.</summary>
	public static JsonObject NameIndex()
	{
		JsonObject index = new JsonObject();
		for (int c = 0; c < Categories.Length; c++)
		{
			JsonObject items = new JsonObject();
			for (int i = 0; i < CategoryItems[c]; i++)
				items[i.ToString()] = ItemName(Categories[c], i);
			index[Categories[c]] = items;
		}
		return new JsonObject { ["index"] = index };
	}

	public static string ItemName(string cat, int i)
	{
		switch (cat.Substring(0, cat.Length - 1))
		{
			case "f": return "Face " + (i + 1);
			case "h": return "Hair " + (i + 1);
			case "j": return "Jersey " + (i + 1);
			case "p": return "Pants " + (i + 1);
			case "s": return i == 0 ? "None" : "Shoulder Pad " + i;
			case "hg": return i == 0 ? "None" : "Headgear " + i;
			default: return i == 0 ? "None" : "Glasses " + i;
		}
	}

	#endregion

	#region Multiplayer

	JsonNode MpConnect(Dictionary<string, string> f)
	{
		Player p = FindPlayer(f);
		if (p == null)
			return Error("unknown player");
		if (sessions.Values.Any(s => s.player == p))
			return Error("duplicate");
		Session session = new Session();
		session.id = "s" + nextSessionId++;
		session.player = p;
		sessions[session.id] = session;
		return new JsonObject { ["session"] = session.id };
	}

	Session FindSession(Dictionary<string, string> f)
	{
		Session s;
		sessions.TryGetValue(Field(f, "session"), out s);
		return s;
	}

	JsonNode MpJoin(Dictionary<string, string> f)
	{
		Session s = FindSession(f);
		if (s == null)
			return Error("not connected");
		LeaveRoom(s);
		string type = Field(f, "type");
		int overs = IntField(f, "overs");
		Room room = null;
		if (type == "random")
		{
			room = rooms.FirstOrDefault(r => r.type == "random" && r.overs == overs && r.players.Count < 5);
			if (room == null)
				room = NewRoom("random", overs, s.player);
		}
		else if (type == "create")
		{
			room = NewRoom("private", overs, s.player);
		}
		else
		{
			room = rooms.FirstOrDefault(r => r.type == "private" && r.code == Field(f, "code") && !r.abandoned);
			if (room == null)
				return Error("room not found");
		}
		room.players.Add(s.player);
		s.room = room;
		return RoomJson(room);
	}

	Room NewRoom(string type, int overs, Player host)
	{
		Room r = new Room();
		r.id = nextRoomId++;
		r.type = type;
		r.overs = overs;
		r.host = host.name;
		r.hostId = host.id;
		r.code = random.Next(1000, 10000).ToString();
		rooms.Add(r);
		return r;
	}

	JsonNode RoomJson(Room r)
	{
		JsonArray list = new JsonArray();
		foreach (Player p in r.players)
			list.Add(new JsonObject { ["id"] = p.id, ["name"] = p.name });
		return new JsonObject
		{
			["room"] = r.id,
			["code"] = r.code,
			["type"] = r.type,
			["overs"] = r.overs,
			["host"] = r.host,
			["state"] = r.abandoned ? "abandoned" : "waiting",
			["players"] = list
		};
	}

	JsonNode MpRoom(Dictionary<string, string> f)
	{
		Session s = FindSession(f);
		if (s == null)
			return Error("not connected");
		if (s.room == null)
			return Error("no room");
		return RoomJson(s.room);
	}

	void LeaveRoom(Session s)
	{
		Room r = s.room;
		if (r == null)
			return;
		r.players.Remove(s.player);
		if (r.type == "private" && r.hostId == s.player.id)
			r.abandoned = true;
		if (r.players.Count == 0)
		{
			rooms.Remove(r);
			finishedRooms[r.id] = r;
		}
		s.room = null;
	}

	JsonNode MpLeave(Dictionary<string, string> f)
	{
		Session s = FindSession(f);
		if (s == null)
			return Error("not connected");
		LeaveRoom(s);
		return Ok();
	}

	JsonNode MpRematch(Dictionary<string, string> f)
	{
		Session s = FindSession(f);
		if (s == null)
			return Error("not connected");
		Room old = s.room;
		if (old == null && f.ContainsKey("room"))
			old = rooms.Find(r => r.id.ToString() == f["room"]) ?? finishedRooms.GetValueOrDefault(int.Parse(f["room"]));
		if (old == null)
			return Error("no room");
		if (old.rematch == null)
		{
			old.rematch = NewRoom(old.type, old.overs, s.player);
		}
		Room r = old.rematch;
		LeaveRoom(s);
		r.players.Add(s.player);
		s.room = r;
		return RoomJson(r);
	}

	JsonNode MpDisconnect(Dictionary<string, string> f)
	{
		Session s = FindSession(f);
		if (s == null)
			return Error("not connected");
		LeaveRoom(s);
		sessions.Remove(s.id);
		return Ok();
	}

	#endregion

	#region Helpers

	Player FindPlayer(Dictionary<string, string> f)
	{
		Player p;
		players.TryGetValue(IntField(f, "id"), out p);
		return p;
	}

	static string Day(DateTime d)
	{
		return d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
	}

	static JsonObject Ok()
	{
		return new JsonObject { ["status"] = "ok" };
	}

	static JsonObject Error(string text)
	{
		return new JsonObject { ["error"] = text };
	}

	static string Field(Dictionary<string, string> f, string key)
	{
		string v;
		return f.TryGetValue(key, out v) ? v : string.Empty;
	}

	static int IntField(Dictionary<string, string> f, string key)
	{
		int v;
		int.TryParse(Field(f, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v);
		return v;
	}

	/// <summary>The query's fields and, for a POST, the url-encoded body's.</summary>
	static Dictionary<string, string> ReadFields(HttpListenerRequest req)
	{
		Dictionary<string, string> f = new Dictionary<string, string>();
		Parse(req.Url.Query.TrimStart('?'), f);
		if (req.HasEntityBody)
		{
			using (StreamReader r = new StreamReader(req.InputStream, Encoding.UTF8))
				Parse(r.ReadToEnd(), f);
		}
		return f;
	}

	static void Parse(string s, Dictionary<string, string> f)
	{
		foreach (string pair in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			string k = eq < 0 ? pair : pair.Substring(0, eq);
			string v = eq < 0 ? string.Empty : pair.Substring(eq + 1);
			f[WebUtility.UrlDecode(k)] = WebUtility.UrlDecode(v);
		}
	}

	static void Send(HttpListenerContext ctx, string type, byte[] body)
	{
		ctx.Response.StatusCode = 200;
		ctx.Response.ContentType = type;
		ctx.Response.ContentLength64 = body.Length;
		ctx.Response.OutputStream.Write(body, 0, body.Length);
		ctx.Response.Close();
	}

	static void NotFound(HttpListenerContext ctx)
	{
		byte[] body = Encoding.UTF8.GetBytes("{\"error\":\"not found\"}");
		ctx.Response.StatusCode = 404;
		ctx.Response.ContentType = "application/json";
		ctx.Response.ContentLength64 = body.Length;
		ctx.Response.OutputStream.Write(body, 0, body.Length);
		ctx.Response.Close();
	}

	/// <summary>A white PNG of that size (8-bit RGBA, one zlib stream).</summary>
	public static byte[] BlankPng(int width, int height)
	{
		byte[] raw = new byte[height * (1 + width * 4)];
		for (int y = 0; y < height; y++)
		{
			int row = y * (1 + width * 4);
			raw[row] = 0; // filter: none
			for (int i = 1; i <= width * 4; i++)
				raw[row + i] = 255;
		}
		MemoryStream z = new MemoryStream();
		using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
			zs.Write(raw, 0, raw.Length);
		MemoryStream png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
		byte[] ihdr = new byte[13];
		BigEndian(ihdr, 0, (uint)width);
		BigEndian(ihdr, 4, (uint)height);
		ihdr[8] = 8; // bit depth
		ihdr[9] = 6; // RGBA
		Chunk(png, "IHDR", ihdr);
		Chunk(png, "IDAT", z.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void Chunk(MemoryStream s, string type, byte[] data)
	{
		byte[] b = new byte[4];
		BigEndian(b, 0, (uint)data.Length);
		s.Write(b, 0, 4);
		byte[] td = new byte[4 + data.Length];
		Encoding.ASCII.GetBytes(type, 0, 4, td, 0);
		Array.Copy(data, 0, td, 4, data.Length);
		s.Write(td, 0, td.Length);
		BigEndian(b, 0, Crc32(td));
		s.Write(b, 0, 4);
	}

	static void BigEndian(byte[] b, int at, uint v)
	{
		b[at] = (byte)(v >> 24);
		b[at + 1] = (byte)(v >> 16);
		b[at + 2] = (byte)(v >> 8);
		b[at + 3] = (byte)v;
	}

	static uint Crc32(byte[] data)
	{
		uint c = 0xFFFFFFFF;
		foreach (byte d in data)
		{
			c ^= d;
			for (int k = 0; k < 8; k++)
				c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
		}
		return c ^ 0xFFFFFFFF;
	}

	#endregion
}
