/*
 * Each test starts a TestGame and drives the app through its Player: taps, typing, sends and
 * waits. The tests run against the test's GameServer and then check pages, labels, the server's
 * player records and the engine log. SignedIn and Seed prepare players on the server, and Text and
 * Row read labels from the shown screen. ContestGameOver produces a contest game over by writing
 * the match totals into CONTROLLER and ContestController and then sending ShowMe to
 * GameOverScreen. The game over screen reads those totals, so they must be set before the send.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The endless leaderboard and the contest: the panels, the contest view, contest play and its
/// game over, the contest leaderboard's days and the contest's ads. Balls are played through the
/// match play's stand-in; the other contest game overs' runs are left by the test where the match
/// would leave them.
/// </summary>
public class ContestTests
{
	static ContestController Contest
	{
		get { return ContestController.instance; }
	}

	/// <summary>
	/// Starts a game, dismisses the gender prompt and syncs a named profile. Afterwards
	/// ServerPlayer can find that player on the server by name. The options delegate lets a test
	/// change server behaviour, such as the contest state or ads, before the app's first request.
	/// </summary>
	static TestGame SignedIn(System.Action<GameServer.Options> options = null)
	{
		TestGame g = TestGame.Start(options);
		g.Player.Tap("GenderOK");
		g.Player.Type("Name", "Ann");
		g.Player.Type("Email", "ann@example.org");
		g.Player.Tap("Sync");
		return g;
	}

	static GameServer.Player ServerPlayer(TestGame g, string name)
	{
		// Single throws when no player has the name, or when more than one does. A sign-in that
		// never reached the server therefore fails here and not at a later assertion.
		return g.Server.players.Values.Single(p => p.name == name);
	}

	/// <summary>Another player, known to the server only.</summary>
	static GameServer.Player Seed(TestGame g, string name)
	{
		// Locks the server object while inserting, so the insert is serialised with any other code
		// that locks the same object. The id is fixed, so seeding twice in one game replaces the
		// first player.
		lock (g.Server)
		{
			GameServer.Player p = new GameServer.Player { id = 1000, name = name, email = string.Empty };
			g.Server.players[p.id] = p;
			return p;
		}
	}

	static string Text(string name)
	{
		// The predicate skips active objects of that name that carry no UILabel. If nothing
		// matches, the GetComponent call fails with a NullReferenceException, because FindActive
		// returns null when nothing is found.
		return Player.FindActive(name, go => go.GetComponent<UILabel>() != null).GetComponent<UILabel>().text;
	}

	static string[] Row(string name)
	{
		// Returns the texts of every label under the row in hierarchy order: rank, then name, then
		// score.
		return Player.FindActive(name).GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray();
	}

	static void ContestGameOver(TestGame g, int runs)
	{
		// All three totals are set because the game over reads CONTROLLER's totals and the
		// contest's own score. The ball count of 12 is the same for every call.
		CONTROLLER.currentMatchScores = runs;
		CONTROLLER.currentMatchBalls = 12;
		Contest.currentMatchScore = runs;
		g.Player.Send("GameOverScreen", "ShowMe", null);
	}

	[Fact]
	public void TheLeaderboardShowsTheServersRowsAndTheOwnRowOnceSignedIn()
	{
		using TestGame g = TestGame.Start();
		Seed(g, "Zed").onlineScore = 90;
		g.Player.Tap("GenderOK");
		g.Player.Tap("Later");
		// Counts the sync dialogs first, because tapping Leaderboard without a profile must add
		// exactly one more.
		int dialogs = ScriptHandler.Instance.UiRoot.GetComponentsInChildren<OnlineSyncing>().Length;
		g.Player.Tap("Leaderboard");
		Assert.Equal(dialogs + 1, ScriptHandler.Instance.UiRoot.GetComponentsInChildren<OnlineSyncing>().Length);
		g.Player.Type("Name", "Ann");
		g.Player.Type("Email", "ann@example.org");
		g.Player.Tap("Sync");
		g.Player.Tap("Leaderboard");
		Assert.Equal("leaderboardpage", CONTROLLER.CurrentPage);
		Assert.Equal(new[] { "1", "Zed", "90" }, Row("Row_1"));
		// The own rank reads "-" while only the seeded player holds a leaderboard score.
		Assert.Equal("-", Text("MyRank"));
		Assert.Equal("Ann", Text("MyName"));
		Assert.False(ScriptHandler.Instance.loadingScreen.activeSelf);
		g.Player.Tap("CloseLeaderboard");
		Assert.Equal("mainmenupage", CONTROLLER.CurrentPage);
		Assert.Null(Player.FindActive("LeaderboardPanel"));
	}

	[Fact]
	public void ANewBestIsSentAtGameOverAndAnUnsentTopScoreAtStart()
	{
		using TestGame g = SignedIn();
		g.Player.Tap("EndlessMode");
		g.Player.Wait(1f);
		// 6 + 6 + 6 + 2 = 20 runs. Two wickets end an endless game, so the sixth ball triggers the
		// game over that sends the new best.
		g.Balls("6", "6", "6", "2", "W", "W");
		Assert.Equal(20, ServerPlayer(g, "Ann").onlineScore);
		g.Player.Tap("Leaderboard");
		Assert.Equal(new[] { "1", "Ann", "20" }, Row("Row_1"));
		Assert.Equal("1", Text("MyRank"));
		g.Player.Tap("CloseLeaderboard");
		Assert.Equal("gameoverpage", CONTROLLER.CurrentPage);
		Assert.True(GameOverScreen.instance.uiCharacterCam.activeSelf);

		// Saves a higher local best without sending it. The restart must then push 55 to the
		// server at start-up.
		UserProfile.EndlessModeTopScore = 55;
		PlayerPrefsManager.SaveEndlessModeScore();
		g.Restart();
		Assert.Equal(55, ServerPlayer(g, "Ann").onlineScore);
	}

	[Fact]
	public void TheContestPanelFollowsTheContestState()
	{
		using TestGame g = TestGame.Start(o => o.contestState = 4);
		ScriptHandler sh = ScriptHandler.Instance;
		Assert.True(sh.comingSoon.activeInHierarchy);
		Assert.False(sh.contestUi.activeSelf);
		// The next request (each scene load makes one) changes the state; the menu follows it.
		g.Server.options.contestState = 3;
		Contest.StartCoroutine(PHPManager.Instance.GetContestInfo());
		// Waits so that the coroutine's request and the menu update finish before the panels are
		// checked.
		g.Player.Wait(2.5f);
		Assert.False(sh.contestMode.activeSelf);
		g.Server.options.contestState = 1;
		Contest.StartCoroutine(PHPManager.Instance.GetContestInfo());
		g.Player.Wait(2.5f);
		Assert.True(sh.contestUi.activeInHierarchy);
		Assert.False(sh.comingSoon.activeSelf);
	}

	[Fact]
	public void ContestModePlaysAContestWithItsAdsWhileItRunsAndShowsTheMessageOtherwise()
	{
		using TestGame g = SignedIn(o => o.contestAds = true);
		// A contest score from yesterday is stored on the server, so the contest screen has a
		// personal best of 70 from an earlier day.
		ServerPlayer(g, "Ann").contestScores[DateTime.Today.AddDays(-1)] = 70;
		// With contestAds on, the banner is loaded once during sign-in.
		Assert.Single(Engine.Log, l => l.StartsWith("BannerView: loaded"));
		g.Player.Tap("Contest_Mode");
		Assert.Equal("Ground_M", Application.loadedLevelName);
		Assert.Equal("endlessmode", CONTROLLER.gameMode);
		Assert.True(Contest.isPlayingContest);
		Assert.Contains("InterstitialAd: shown and closed", Engine.Log);
		Assert.False(Contest.adState);
		Assert.Equal("PERSONAL BEST: 70", Text("PersonalBest"));
		g.Player.Wait(3f);
		// Play time counts the seconds spent in the contest, so the 3-second wait yields at least
		// 3.
		Assert.True((long)Contest.playtime >= 3);
		g.Player.Tap("Pause");
		Assert.Equal("Personal Best: 70", Text("HighScore"));

		g.Player.Tap("Home");
		g.Player.Tap("OK");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(Contest.isPlayingContest);
		Assert.Contains("BannerView: destroyed", Engine.Log);
		// Returning to the menu loads a second banner, so two loads appear in the log.
		Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("BannerView: loaded")));

		// State 2 stops the contest. Tapping the mode then stays on the menu and shows the ended
		// message.
		g.Server.options.contestState = 2;
		g.Player.Tap("Contest_Mode");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("The contest is over", Text("ContestMessageTitle"));
		g.Player.Tap("CloseContestMessage");
		Assert.Equal("mainmenupage", CONTROLLER.CurrentPage);
	}

	[Fact]
	public void AContestGameOverSendsTheScoreWithThePlayTimeOrOffersToSyncAgain()
	{
		using TestGame g = SignedIn();
		g.Player.Tap("Contest_Mode");
		g.Player.Wait(2f);
		// Five sixes make 30 runs, and the two wickets end the contest game.
		g.Balls("6", "6", "6", "6", "6", "W", "W");
		GameServer.Player ann = ServerPlayer(g, "Ann");
		Assert.Equal(30, ann.contestScores[DateTime.Today]);
		// The 2-second wait before the balls shows up in the play time sent with the score.
		Assert.True(ann.contestPlaytime >= 2);
		Assert.Equal("30 RUNS", GameOverScreen.instance.newHSTxt.text);
		Assert.False(GroundScriptHandler.Instance.loadingScreen.activeSelf);
		g.Player.Tap("Share");
		Assert.Contains(Engine.Log, l => l.Contains("Game-a-thon") && l.Contains("#UGameOn"));
		g.Player.Tap("Leaderboard");
		Assert.Equal(new[] { "1", "Ann", "30" }, Row("Row_1"));
		g.Player.Tap("CloseContestLeaderboard");

		// The contest best moves on a higher or equal score only.
		ContestGameOver(g, 20);
		Assert.Equal(30, (int)Contest.allTimeHighscore);
		Assert.Contains("30", GameOverScreen.instance.alltimeHighscore.text);
		// A score equal to the best clears the all-time label rather than showing the best again.
		ContestGameOver(g, 30);
		Assert.Equal(string.Empty, GameOverScreen.instance.alltimeHighscore.text);

		// With the server stopped, the score cannot be sent, so the game over opens the sync-again
		// page. SyncAgain sends it once the server is back.
		g.StopServer();
		ContestGameOver(g, 45);
		Assert.Equal("noInternetSync", CONTROLLER.CurrentPage);
		g.StartServer();
		g.Player.Tap("SyncAgain");
		Assert.Equal(45, ann.contestScores[DateTime.Today]);
		Assert.False(GameOverScreen.instance.noInternetSync.activeSelf);

		g.StopServer();
		// A failed send can also be dropped. ExitWithoutSync leaves the contest and returns to the
		// menu.
		ContestGameOver(g, 5);
		g.Player.Tap("ExitWithoutSync");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(Contest.isPlayingContest);
		// Set up once: this menu load keeps the contest's ads.
		Assert.Single(Engine.Log, l => l.StartsWith("BannerView: loaded"));
	}

	[Fact]
	public void TheContestLeaderboardShowsADayAndTheCalendarLoadsAnother()
	{
		using TestGame g = SignedIn();
		GameServer.Player zed = Seed(g, "Zed");
		zed.contestScores[DateTime.Today] = 50;
		// The seeded player has scores on two different days, so the board can only show the
		// second one after the calendar changes the day.
		zed.contestScores[new DateTime(2026, 12, 1)] = 80;
		g.Player.Tap("Contest_Leaderboard");
		Assert.Equal(new[] { "1", "Zed", "50" }, Row("Row_1"));
		Assert.Equal("-", Text("MyRank"));
		g.Player.Tap("Calendar");
		// Tapping the calendar logs a call to the native date picker naming
		// ContestController.nativeCallBack as the target for its reply.
		Assert.Contains(Engine.Log, l => l.Contains("showDatePicker(\"ContestController\", \"nativeCallBack\""));
		g.Player.Send("ContestController", "nativeCallBack", "2026/12/1");
		Assert.Equal(new DateTime(2026, 12, 1), Contest.dailyDate);
		Assert.Equal("1 DECEMBER 2026", Text("ContestDate"));
		Assert.Equal(new[] { "1", "Zed", "80" }, Row("Row_1"));
		// The callback parses only the slash-separated year/month/day form, so a dash-separated
		// date throws FormatException.
		Assert.Throws<FormatException>(() => Contest.nativeCallBack("2026-12-01"));
	}
}
