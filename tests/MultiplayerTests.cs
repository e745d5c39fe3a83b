/*
 * Plays multiplayer against a second player who is created and steered through form posts sent
 * straight to the test server, while the signed-in player goes through the menus. Lobby and match
 * flows move on taps and on game time passed with Player.Wait. On the ground, score and board
 * steps are sent with SendMessage to named objects. The checks read lobby and board labels,
 * Scoreboard's arrays, UserProfile, and the server's sessions and rooms; the sessions also show
 * when the game has disconnected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// Multiplayer through the example: the page, its popups, the lobby, and on the ground the live
/// board and the game over, started with messages as the match sends them. The other player
/// (Ravi) talks to the server stand-in directly.
/// </summary>
public class MultiplayerTests
{
	/// <summary>
	/// fields must come in key/value pairs, so "name", "x" becomes one form entry, and a repeated
	/// key keeps its last value. The request and the reading of its body both block on .Result, and
	/// the reply is parsed as JSON.
	/// </summary>
	static JsonNode Post(TestGame g, string route, params string[] fields)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		for (int i = 0; i < fields.Length; i += 2)
		{
			form[fields[i]] = fields[i + 1];
		}
		using HttpClient client = new HttpClient();
		return JsonNode.Parse(client.PostAsync(g.Server.baseUrl + route, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result);
	}

	/// <summary>
	/// The player signs up through the signin route and the returned id is used, so the game's
	/// profile matches a server player. 500 coins covers the 100-coin entry fee.
	/// </summary>
	static TestGame SignedIn(System.Action<GameServer.Options> options = null)
	{
		TestGame g = TestGame.Start(options);
		UserProfile.PlayerId = (int)Post(g, "signin", "name", "Asha", "email", "asha@example.org")["id"];
		UserProfile.PlayerName = "Asha";
		UserProfile.Coins = 500;
		return g;
	}

	/// <summary>The other player's session.</summary>
	static string Ravi(TestGame g)
	{
		string id = Post(g, "signin", "name", "Ravi", "email", "ravi@example.org")["id"].ToString();
		return (string)Post(g, "mp/connect", "id", id)["session"];
	}

	static void Send(TestGame g, string obj, string method, object arg = null)
	{
		// Sends the message to the last non-null object in Engine.Objects with that name. It then
		// waits one second of game time so the receiver's work is visible to the checks that
		// follow.
		Engine.Objects.Last(go => go != null && go.name == obj).SendMessage(method, arg);
		g.Player.Wait(1f);
	}

	static string Text(string name)
	{
		// The FindActive result is used directly, so a name with no active object fails with a
		// null reference.
		return Player.FindActive(name).GetComponent<UILabel>().text;
	}

	static bool Shown(GameObject go)
	{
		// Uses activeInHierarchy, so an object inside a hidden parent counts as not shown.
		return go.activeInHierarchy;
	}

	/// <summary>Asha joins Ravi's random room; the lobby's wait ends and the match loads.</summary>
	static string PlayMatch(TestGame g)
	{
		// The other player's two-over random room exists first, so the random match joins it and
		// the lobby lists that player first. Waiting 31 seconds runs out the lobby's wait: the
		// match loads and the 100-coin fee leaves 400. Two score updates then give 30/1 to the
		// signed-in player and 22/0 to the other, and SortAndRankScores ranks them.
		string ravi = Ravi(g);
		Post(g, "mp/join", "session", ravi, "type", "random", "overs", "2");
		g.Player.Tap("Multiplayer");
		g.Player.Tap("RandomMatch");
		g.Player.Tap("TwoOvers");
		Assert.Equal("RAVI", Text("LobbyPlayer_1"));
		Assert.Equal("ASHA", Text("LobbyPlayer_2"));
		g.Player.Wait(31f);
		Assert.Equal("Ground_M", Application.loadedLevelName);
		Assert.Equal(400, UserProfile.Coins);
		Send(g, "ServerManager", "UpdatePlayerScore", "{\"PlayerId\":" + UserProfile.PlayerId + ",\"Score\":\"30\",\"Wickets\":1,\"LastBallScore\":4}");
		// The other player's id is taken as the last entry in the server's players.
		Send(g, "ServerManager", "UpdatePlayerScore", "{\"PlayerId\":" + g.Server.players.Values.Last().id + ",\"Score\":\"22\",\"Wickets\":0,\"LastBallScore\":6}");
		Send(g, "Scoreboard", "SortAndRankScores");
		return ravi;
	}

	[Fact]
	public void ConnectShowsThePageAndLeavingDisconnects()
	{
		using TestGame g = SignedIn();
		g.Player.Tap("Multiplayer");
		Assert.Equal("multiplayerpage", CONTROLLER.CurrentPage);
		Assert.True(Shown(ScriptHandler.Instance.multiplayerMode.roomPanel));
		// Opening the page connects one server session. Leaving removes it, hides the banner and
		// then shows an interstitial, in that order, as the joined log checks.
		Assert.Single(g.Server.sessions);
		g.Player.Tap("MultiplayerBack");
		Assert.Equal("mainmenupage", CONTROLLER.CurrentPage);
		Assert.False(Shown(ScriptHandler.Instance.multiplayerMode.gameObject));
		Assert.Empty(g.Server.sessions);
		string log = string.Join("\n", Engine.Log);
		Assert.Contains("MoPub: banner hidden\nMoPub: interstitial shown", log);
	}

	[Fact]
	public void ConnectNeedsASignInAndTheServer()
	{
		using TestGame g = TestGame.Start();
		// With no name, the tap opens the sign-in dialog. With a name but the server stopped, it
		// shows no internet and the page stays closed.
		g.Player.Tap("Later");
		g.Player.Tap("Multiplayer");
		Assert.NotNull(Player.FindActive("OnlineSyncing(Clone)"));
		UserProfile.PlayerName = "Asha";
		g.StopServer();
		g.Player.Tap("Multiplayer");
		Assert.True(Shown(ScriptHandler.Instance.noInternetPopup));
		Assert.False(Shown(ScriptHandler.Instance.multiplayerMode.gameObject));
	}

	[Fact]
	public void MaintenanceAndAnUpdateKeepThePageClosed()
	{
		// Runs twice, once under maintenance and once with minVersion 999, each time with a fresh
		// game. Either popup is accepted, and no session may open.
		foreach (System.Action<GameServer.Options> o in new System.Action<GameServer.Options>[] { o => o.maintenance = true, o => o.minVersion = 999 })
		{
			using TestGame g = SignedIn(o);
			g.Player.Tap("Multiplayer");
			Assert.True(Shown(ScriptHandler.Instance.serverMaintenancePopup) || Shown(ScriptHandler.Instance.gameUpdatePopup));
			Assert.Empty(g.Server.sessions);
		}
	}

	[Fact]
	public void TheInfoTabsShowTheRewardsAndTheFee()
	{
		using TestGame g = SignedIn();
		g.Player.Tap("Multiplayer");
		g.Player.Tap("MultiplayerInfo");
		Assert.Equal("2 Player Multiplayer Rewards\n1st place = 300\n2nd place = 50", Text("RewardText"));
		Assert.Equal("Entry fee for each match is 100 coins.", Text("EntryFeeText"));
		// The 4p tab swaps in the four-player reward table, and closing the info returns to the
		// multiplayer page.
		g.Player.Tap("4p");
		Assert.Equal("4 Player Multiplayer Rewards\n1st place = 300\n2nd place = 150\n3rd place = 100\n4th place = 50", Text("RewardText"));
		g.Player.Tap("CloseInfo");
		Assert.Equal("multiplayerpage", CONTROLLER.CurrentPage);
	}

	[Fact]
	public void TheBoardRanksTheScoresAndMovesTheRows()
	{
		using TestGame g = SignedIn();
		PlayMatch(g);
		Scoreboard sb = Scoreboard.instance;
		// The rows keep the room's order (Ravi, Asha); AnimateBoard moves each to its place.
		Assert.Equal(new[] { "2", "1" }, sb.multiplayerRank.Take(2).Select(l => l.text));
		Assert.Equal(new[] { "RAVI", "ASHA" }, sb.multiplayerUsername.Take(2).Select(l => l.text));
		// Scores show as runs/wickets. 30 beats 22, so row 1, the signed-in player's, gets rank 1,
		// the outline effect and 1ST PLACE. The third row stays hidden in a two-player match.
		Assert.Equal(new[] { "22/0", "30/1" }, sb.multiplayerScore.Take(2).Select(l => l.text));
		Assert.Equal("4", sb.multiplayerLastScore[1].text);
		Assert.Equal("1ST PLACE", Text("PlaceNumber") + Text("Place"));
		Assert.Equal(UILabel.Effect.Outline, sb.multiplayerUsername[1].effectStyle);
		Assert.Equal(UILabel.Effect.None, sb.multiplayerUsername[0].effectStyle);
		Assert.False(Shown(sb.MultiplayerPlayerScoreBG[2]));
		// AnimateBoard moves row 1 (rank 1) to about y -59.25 and row 0 (rank 2) to about -133.25,
		// checked to 3 decimal places.
		Send(g, "Scoreboard", "AnimateBoard");
		Assert.Equal(-133.2471f, sb.tweenPos[0].transform.localPosition.y, 3);
		Assert.Equal(-59.24708f, sb.tweenPos[1].transform.localPosition.y, 3);
	}

	[Fact]
	public void TiesShareARankButNotAPosition()
	{
		using TestGame g = SignedIn();
		PlayMatch(g);
		// Rank is dense: more runs come first, then fewer wickets. So 50/0 is 1, the two 50/1
		// share 2, 40/2 is 3 and 7/0 is 4. Score is a string, yet "7" ranks last, so it is
		// compared as a number. RankPos gives every player a different place from 1 to 5; the tied
		// pair take 2 and 3 in an order the test leaves open.
		MultiplayerScore[] s = { Score("40", 2), Score("50", 1), Score("50", 0), Score("50", 1), Score("7", 0) };
		Multiplayer.playerScores = s;
		Multiplayer.playerCount = 5;
		Send(g, "Scoreboard", "SortAndRankScores");
		Assert.Equal(new[] { 3, 2, 1, 2, 4 }, s.Select(x => x.Rank));
		Assert.Equal(4, s[0].RankPos);
		Assert.Equal(1, s[2].RankPos);
		Assert.Equal(new[] { 2, 3 }, new[] { s[1].RankPos, s[3].RankPos }.OrderBy(p => p));
		Assert.Equal(5, s[4].RankPos);
	}

	static MultiplayerScore Score(string score, int wickets)
	{
		return new MultiplayerScore { Username = "P" + score, Score = score, Wickets = wickets };
	}

	[Fact]
	public void TheLastBallsAreCountedDown()
	{
		using TestGame g = SignedIn();
		PlayMatch(g);
		Scoreboard sb = Scoreboard.instance;
		// Balls left are overs × 6 minus the current ball. Two overs make 12 balls: ball 8 leaves
		// 4 and stays hidden, ball 9 shows "3 BALLS LEFT", and ball 11 shows the singular "1 BALL
		// LEFT". Five overs make 30 balls: ball 23 leaves 7 and stays hidden, and ball 24 shows 6.
		foreach ((int overs, int ball, string text) in new[] { (2, 8, null), (2, 9, "3 BALLS LEFT"), (2, 11, "1 BALL LEFT"), (5, 23, null), (5, 24, "6 BALLS LEFT") })
		{
			Multiplayer.overs = overs;
			CONTROLLER.currentMatchBalls = ball;
			Send(g, "Scoreboard", "UpdateMultiplayerBallsLeft");
			Assert.Equal(text != null, Shown(sb.multiplayerFinalBallCountdown));
			if (text != null)
			{
				Assert.Equal(text, sb.ballsLeftInMultiplayer.text);
			}
		}
	}

	[Fact]
	public void GameOverShowsThePlaceAndEarningsThenDisconnects()
	{
		using TestGame g = SignedIn();
		PlayMatch(g);
		Send(g, "Scoreboard", "SetMultiplayerGameOverTexts");
		// A 300 reward for first place shows "YOU ARE 1" with the suffix ST, and both the earned
		// and bonus lines read 300. The game then leaves its server session and resets roomType to
		// -1. Share logs an intent text naming the place and the match size.
		Send(g, "Scoreboard", "ShowMultiPlayerGameOver", 300);
		Assert.Equal("YOU ARE 1", Text("Position"));
		Assert.Equal("ST", Text("PositionSuffix"));
		Assert.Equal("YOU EARNED 300 COINS\nBONUS EARNED 300 COINS", Text("Earnings"));
		Assert.Equal(2, UserProfile.MultiplayerMatchCountInThisSession);
		Assert.Equal("ASHA", Scoreboard.instance.MultiplayerGameOverTable.GetComponentsInChildren<UILabel>()[4].text);
		Assert.Empty(g.Server.sessions.Values.Where(s => s.player.name == "Asha"));
		Assert.Equal(-1, Multiplayer.roomType);
		g.Player.Tap("Share");
		Assert.Contains(Engine.Log, l => l.Contains("putExtra") && l.Contains("Asha came 1ST") && l.Contains("2 player Multiplayer match."));
		g.Player.Tap("MainMenu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("mainmenupage", CONTROLLER.CurrentPage);
	}

	[Fact]
	public void TheReplayCountdownHasThreeStates()
	{
		using TestGame g = SignedIn();
		PlayMatch(g);
		Send(g, "Scoreboard", "SetMultiplayerGameOverTexts");
		Send(g, "Scoreboard", "ShowMultiPlayerGameOver", 50);
		Scoreboard sb = Scoreboard.instance;
		// The argument is the seconds left. At 5 the replay stays tappable; at 1 it reads REPLAY
		// DISABLED. With 99 coins, below the 100 fee, even 5 shows NOT ENOUGH COINS with the
		// collider off.
		Send(g, "Scoreboard", "ReplayCountdown", 5);
		Assert.Equal("REPLAY IN 5", sb.replayCountdown.text);
		Assert.True(sb.replayButton.GetComponent<Collider>().enabled);
		Send(g, "Scoreboard", "ReplayCountdown", 1);
		Assert.Equal("REPLAY DISABLED", sb.replayCountdown.text);
		Assert.False(sb.replayButton.GetComponent<Collider>().enabled);
		UserProfile.Coins = 99;
		Send(g, "Scoreboard", "ReplayCountdown", 5);
		Assert.Equal("NOT ENOUGH COINS FOR REPLAY", sb.replayCountdown.text);
		Assert.False(sb.replayButton.GetComponent<Collider>().enabled);
	}

	[Fact]
	public void ReplayOpensTheLobbyOfTheRematch()
	{
		using TestGame g = SignedIn();
		string ravi = PlayMatch(g);
		Send(g, "Scoreboard", "SetMultiplayerGameOverTexts");
		Send(g, "Scoreboard", "ShowMultiPlayerGameOver", 50);
		// The other player asks for the rematch before the countdown, so Replay reloads MainMenu
		// straight into the multiplayer lobby with both players listed in the same order.
		Post(g, "mp/rematch", "session", ravi);
		Send(g, "Scoreboard", "ReplayCountdown", 5);
		g.Player.Tap("Replay");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("multiplayerpage", CONTROLLER.CurrentPage);
		Assert.True(Shown(ScriptHandler.Instance.multiplayerMode.lobbyPanel));
		Assert.Equal("RAVI", Text("LobbyPlayer_1"));
		Assert.Equal("ASHA", Text("LobbyPlayer_2"));
	}

	[Fact]
	public void RefusalsShowTheirPopups()
	{
		using TestGame g = SignedIn();
		ScriptHandler sh = ScriptHandler.Instance;
		// Connecting the same player id from outside first makes the game's own connect a
		// duplicate. That outside session is dropped afterwards so the following checks can
		// connect.
		string other = (string)Post(g, "mp/connect", "id", UserProfile.PlayerId.ToString())["session"];
		g.Player.Tap("Multiplayer");
		Assert.True(Shown(sh.duplicatePlayerPopup));
		g.Player.Tap("DuplicatePlayerOK");
		Assert.Equal("mainmenupage", CONTROLLER.CurrentPage);
		Post(g, "mp/disconnect", "session", other);

		// 99 coins is below the 100 fee, so the random match is refused before any room is made.
		UserProfile.Coins = 99;
		g.Player.Tap("Multiplayer");
		g.Player.Tap("RandomMatch");
		g.Player.Tap("TwoOvers");
		Assert.True(Shown(sh.noCoinsPopup));
		g.Player.Tap("NoCoinsOK");
		Assert.False(Shown(sh.multiplayerMode.gameObject));
		Assert.Empty(g.Server.rooms);

		UserProfile.Coins = 500;
		g.Player.Tap("Multiplayer");
		g.Player.Tap("PrivateMatch");
		g.Player.Tap("JoinRoom");
		// A code that no room has gives the not-found text quoting that code, and OK keeps the
		// join panel open.
		g.Player.Type("RoomCode", "0000");
		g.Player.Tap("JoinWithCode");
		Assert.Equal("THERE IS NO ROOM WITH THE CODE 0000.", sh.roonNotFoundErrorText.text);
		g.Player.Tap("RoomNotFoundOK");
		Assert.False(Shown(sh.roomNotFoundError));
		Assert.True(Shown(sh.multiplayerMode.joinPanel));
	}

	[Fact]
	public void TheLobbyEndsInItsPopups()
	{
		using TestGame g = SignedIn();
		ScriptHandler sh = ScriptHandler.Instance;
		string ravi = Ravi(g);
		// The other player creates a private five-over room, and the returned code is typed in.
		// When that player leaves, the abandoned popup names them as host.
		string code = (string)Post(g, "mp/join", "session", ravi, "type", "create", "overs", "5")["code"];
		g.Player.Tap("Multiplayer");
		g.Player.Tap("PrivateMatch");
		g.Player.Tap("JoinRoom");
		g.Player.Type("RoomCode", code);
		g.Player.Tap("JoinWithCode");
		Assert.Equal("PRIVATE ROOM " + code + " - 5 OVERS", Text("LobbyTitle"));
		Post(g, "mp/leave", "session", ravi);
		g.Player.Wait(2f);
		Assert.Equal("The host:Ravi has abandoned the private match.", sh.gameAbandonedPopupLabel.text);
		g.Player.Tap("GameAbandonedOK");
		Assert.Equal("mainmenupage", CONTROLLER.CurrentPage);

		// Alone in a random room, the 31-second wait ends with no players found, and the session
		// is closed.
		g.Player.Tap("Multiplayer");
		g.Player.Tap("RandomMatch");
		g.Player.Tap("TwoOvers");
		g.Player.Wait(31f);
		Assert.True(Shown(sh.noPlayersFoundPopup));
		g.Player.Tap("NoPlayersOK");
		Assert.Equal("mainmenupage", CONTROLLER.CurrentPage);
		Assert.Empty(g.Server.sessions.Values.Where(s => s.player.name == "Asha"));

		g.Player.Tap("Multiplayer");
		g.Player.Tap("RandomMatch");
		g.Player.Tap("TwoOvers");
		// Stopping the server while in the lobby shows the disconnected popup; its OK leaves the
		// lobby panel showing.
		g.StopServer();
		g.Player.Wait(2f);
		Assert.True(Shown(sh.serverDisconnectedPopup));
		g.Player.Tap("ServerDisconnectedOK");
		Assert.True(Shown(sh.multiplayerMode.lobbyPanel));
	}
}
