using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The game's requests to its server's API (the routes are listed at the top of
/// stubs/GameServer/GameServer.cs). Each coroutine sends its form, waits for the answer and fills
/// the game's data from it; lastError holds why the last request failed, and is empty once one was
/// answered.
/// </summary>
public class PHPManager : MonoBehaviour
{
	public static PHPManager Instance;

	/// <summary>
	/// The server's base address with its trailing slash, e.g. "http://127.0.0.1:5080/". The start
	/// scene sets it; NetworkManager, ServerSettings, AssetManager and ServerManager read it too.
	/// </summary>
	public string serverURL = string.Empty;

	public string lastError = string.Empty;

	/// <summary>
	/// The answer of the last GetAssetList: "size" (bytes in all) and "files", each with "name"
	/// (the file to write), "url", "size", "slot" (AssetDock's slot, -1 for nameindex.dll) and
	/// "index".
	/// </summary>
	public JSONNode assetList;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>
	/// The answer's JSON, or null (with lastError set) when the request failed or the server
	/// refused it.
	/// </summary>
	JSONNode Answer(WWW www)
	{
		if (!string.IsNullOrEmpty(www.error))
		{
			lastError = www.error;
			return null;
		}
		JSONNode node = JSONNode.Parse(www.text);
		if (node["error"].Value != string.Empty)
		{
			lastError = node["error"].Value;
			return null;
		}
		lastError = string.Empty;
		return node;
	}

	WWWForm PlayerForm()
	{
		WWWForm form = new WWWForm();
		form.AddField("id", UserProfile.PlayerId);
		return form;
	}

	WWWForm ProfileForm()
	{
		return AddProfile(PlayerForm(), UserProfile.PlayerName, string.Empty + UserProfile.PlayerEmailId);
	}

	/// <summary>The name and e-mail given, and this device's coins and top score.</summary>
	WWWForm AddProfile(WWWForm form, string name, string email)
	{
		form.AddField("name", name);
		form.AddField("email", email);
		form.AddField("coins", UserProfile.Coins);
		form.AddField("spentcoins", UserProfile.SpentCoins);
		form.AddField("earnedcoins", UserProfile.EarnedCoins);
		form.AddField("topscore", UserProfile.EndlessModeTopScore);
		return form;
	}

	/// <summary>
	/// Signs in with a name and an e-mail: a new player takes this device's coins and score to the
	/// server, a known one gets the server's back. Sets UserProfile's PlayerId, PlayerName,
	/// PlayerEmailId, Coins, SpentCoins, EarnedCoins, EndlessModeTopScore, EndlessModeOnlineScore
	/// and OnlineSyncingState; saves nothing.
	/// </summary>
	public IEnumerator SignIn(string name, string email)
	{
		WWW www = new WWW(serverURL + "signin", AddProfile(new WWWForm(), name, email));
		yield return www;
		JSONNode node = Answer(www);
		if (node == null)
		{
			yield break;
		}
		UserProfile.PlayerId = node["id"].AsInt;
		UserProfile.PlayerName = node["name"].Value;
		UserProfile.PlayerEmailId = node["email"].Value;
		UserProfile.Coins = node["coins"].AsInt;
		UserProfile.SpentCoins = node["spentcoins"].AsInt;
		UserProfile.EarnedCoins = node["earnedcoins"].AsInt;
		UserProfile.EndlessModeTopScore = node["topscore"].AsInt;
		UserProfile.EndlessModeOnlineScore = node["onlinescore"].AsInt;
		UserProfile.OnlineSyncingState = true;
	}

	/// <summary>
	/// Uploads the signed-in profile (name, e-mail, coins, top score); nothing without a player id.
	/// </summary>
	public IEnumerator UserSync()
	{
		if (UserProfile.PlayerId == 0)
		{
			yield break;
		}
		WWW www = new WWW(serverURL + "usersync", ProfileForm());
		yield return www;
		Answer(www);
	}

	/// <summary>
	/// Sends an endless score to the leaderboard (signed in only); once sent it is the
	/// EndlessModeOnlineScore, saved.
	/// </summary>
	public IEnumerator SetLeaderboardScore(int score)
	{
		if (UserProfile.PlayerId == 0)
		{
			yield break;
		}
		WWWForm form = PlayerForm();
		form.AddField("score", score);
		WWW www = new WWW(serverURL + "leaderboard/score", form);
		yield return www;
		if (Answer(www) == null)
		{
			UserProfile.isEndlessModeScoreSynced = false;
			yield break;
		}
		UserProfile.EndlessModeOnlineScore = score;
		UserProfile.isEndlessModeScoreSynced = true;
		PlayerPrefsManager.SaveEndlessModeScore();
	}

	/// <summary>
	/// Reads the endless leaderboard into UserProfile.leaderboardScore (the top rows) and
	/// UserProfile.myLeaderboardScore (the player's row, rank 0 without a score).
	/// </summary>
	public IEnumerator GetLeaderboard()
	{
		WWW www = new WWW(serverURL + "leaderboard", PlayerForm());
		yield return www;
		JSONNode node = Answer(www);
		if (node == null)
		{
			yield break;
		}
		UserProfile.leaderboardScore = Rows(node["rows"]);
		UserProfile.myLeaderboardScore = Row(node["me"]);
	}

	List<LeaderboardScore> Rows(JSONNode rows)
	{
		List<LeaderboardScore> list = new List<LeaderboardScore>();
		for (int i = 0; i < rows.Count; i++)
		{
			list.Add(Row(rows[i]));
		}
		return list;
	}

	LeaderboardScore Row(JSONNode row)
	{
		return new LeaderboardScore(row["id"].AsInt, row["rank"].AsInt, row["name"].Value, row["score"].AsInt);
	}

	/// <summary>
	/// Fills ContestController from the server: contestState (1 running, 2 over, 3 none, 4 coming
	/// soon), contestStartDate, contestEndDate, dailyDate (the server's today), contestMessageTitle,
	/// contestMessageDesc, contestWebsite, allTimeHighscore (the player's contest best) and
	/// isLogoEnabled.
	/// </summary>
	public IEnumerator GetContestInfo()
	{
		WWW www = new WWW(serverURL + "contest/info", PlayerForm());
		yield return www;
		JSONNode node = Answer(www);
		if (node == null)
		{
			yield break;
		}
		ContestController contest = ContestController.instance;
		contest.contestState = node["state"].AsInt;
		contest.contestStartDate = Day(node["start"].Value);
		contest.contestEndDate = Day(node["end"].Value);
		contest.dailyDate = Day(node["today"].Value);
		contest.contestMessageTitle = node["title"].Value;
		contest.contestMessageDesc = node["message"].Value;
		contest.contestWebsite = node["website"].Value;
		contest.allTimeHighscore = node["best"].AsInt;
		contest.isLogoEnabled = node["logo"].AsInt == 1;
	}

	/// <summary>
	/// Sends the contest match's score and play time from the game over. Sent: hides the loading
	/// screen and brings the game-over player back; not sent: hides the loading screen and shows
	/// the no-internet-sync popup (whose Sync sends again).
	/// </summary>
	public IEnumerator SetContestLeaderboardScore()
	{
		WWWForm form = PlayerForm();
		form.AddField("score", (int)ContestController.instance.currentMatchScore);
		form.AddField("playtime", ((long)ContestController.instance.playtime).ToString());
		WWW www = new WWW(serverURL + "contest/score", form);
		yield return www;
		GroundScriptHandler.Instance.HideLoadingScreen();
		if (Answer(www) == null)
		{
			GameOverScreen.instance.ShowNoInternetSync();
		}
		else
		{
			GameOverScreen.instance.TogglePlayer(true);
		}
	}

	/// <summary>
	/// Reads the contest leaderboard of ContestController.dailyDate into the controller's
	/// leaderboardScore and myLeaderboardScore.
	/// </summary>
	public IEnumerator GetContestLeaderboard()
	{
		WWWForm form = PlayerForm();
		form.AddField("date", ContestController.instance.dailyDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
		WWW www = new WWW(serverURL + "contest/leaderboard", form);
		yield return www;
		JSONNode node = Answer(www);
		if (node == null)
		{
			yield break;
		}
		ContestController.instance.leaderboardScore = Rows(node["rows"]);
		ContestController.instance.myLeaderboardScore = Row(node["me"]);
	}

	/// <summary>
	/// Fills the Customisation_Units arrays with the pieces owned of each item, as strings: item n
	/// of a list is at n - 1 (item 0, the default, has none). Without an answer the last answer's
	/// pieces stay; before any, each item of the downloaded name index has none (it shows locked).
	/// </summary>
	public IEnumerator GetUnlocks()
	{
		WWW www = new WWW(serverURL + "unlocks", PlayerForm());
		yield return www;
		JSONNode node = Answer(www);
		if (node == null)
		{
			string names = Application.persistentDataPath + "/nameindex.dll";
			if (Customisation_Units.fm == null && File.Exists(names))
			{
				JSONNode index = JSONNode.Parse(File.ReadAllText(names))["index"];
				foreach (var field in typeof(Customisation_Units).GetFields())
				{
					field.SetValue(null, Enumerable.Repeat("0", Math.Max(0, index[field.Name].Count - 1)).ToArray());
				}
			}
			yield break;
		}
		Customisation_Units.fm = Strings(node["fm"]);
		Customisation_Units.ff = Strings(node["ff"]);
		Customisation_Units.hm = Strings(node["hm"]);
		Customisation_Units.hf = Strings(node["hf"]);
		Customisation_Units.jm = Strings(node["jm"]);
		Customisation_Units.jf = Strings(node["jf"]);
		Customisation_Units.pm = Strings(node["pm"]);
		Customisation_Units.pf = Strings(node["pf"]);
		Customisation_Units.sm = Strings(node["sm"]);
		Customisation_Units.sf = Strings(node["sf"]);
		Customisation_Units.hgm = Strings(node["hgm"]);
		Customisation_Units.hgf = Strings(node["hgf"]);
		Customisation_Units.gm = Strings(node["gm"]);
		Customisation_Units.gf = Strings(node["gf"]);
	}

	string[] Strings(JSONNode list)
	{
		string[] values = new string[list.Count];
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = list[i].Value;
		}
		return values;
	}

	/// <summary>
	/// Fills CustomStore with the offer: storeCat and storeItem (the item "storeCat_storeItem",
	/// e.g. "hm" and "1"), storePrice (this player's price of one piece), storeTime (seconds left)
	/// and storeImgLink.
	/// </summary>
	public IEnumerator GetStoreList()
	{
		WWW www = new WWW(serverURL + "store", PlayerForm());
		yield return www;
		JSONNode node = Answer(www);
		if (node == null)
		{
			yield break;
		}
		CustomStore.storeCat = node["cat"].Value;
		CustomStore.storeItem = node["item"].Value;
		CustomStore.storePrice = node["price"].Value;
		CustomStore.storeTime = node["time"].AsInt;
		CustomStore.storeImgLink = node["img"].Value;
	}

	/// <summary>
	/// Buys one piece of the offered item ("cat_n", as CustomStore gives it) with the player's
	/// coins; the server refuses when they are short. The caller takes the coins off and reads the
	/// unlocks and the store again.
	/// </summary>
	public IEnumerator BuyItem(string item)
	{
		yield return StartCoroutine(Buy(item, 1));
	}

	/// <summary>Buys ten pieces, as BuyItem.</summary>
	public IEnumerator Buy10Items(string item)
	{
		yield return StartCoroutine(Buy(item, 10));
	}

	IEnumerator Buy(string item, int count)
	{
		WWWForm form = PlayerForm();
		form.AddField("item", item);
		form.AddField("count", count);
		form.AddField("coins", UserProfile.Coins);
		WWW www = new WWW(serverURL + "buy", form);
		yield return www;
		Answer(www);
	}

	/// <summary>Reads the customisation files of a quality (HD or SD) into assetList.</summary>
	public IEnumerator GetAssetList(bool hd)
	{
		WWWForm form = new WWWForm();
		form.AddField("quality", hd ? "HD" : "SD");
		WWW www = new WWW(serverURL + "assets/list", form);
		yield return www;
		JSONNode node = Answer(www);
		if (node == null)
		{
			yield break;
		}
		assetList = node;
	}

	DateTime Day(string text)
	{
		return DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
	}
}
