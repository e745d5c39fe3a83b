/*
 * Plays the ground scenes through TestGame and checks the HUD, the pause flow, score animations,
 * the game over screens and their buttons. Ground takes a fresh game to the pitch in endless or in
 * the first mission, optionally signed in. GameOver and Mission write a match's end state into
 * CONTROLLER and MissionClass and then call GameOverScreen's ShowMe. This reaches branches that a
 * few balls cannot, such as a given tier, category or extra-wicket count. Most results are read
 * from GameOverScreen.instance, UserProfile, PlayerPrefs and the server's player records.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The ground scenes: the HUD, pause, score animations, the game over and its buttons. Balls are
/// played through the match play's stand-in; where a branch needs a state that a few balls don't
/// reach, a test leaves the match's state in CONTROLLER and MissionClass and sends the screens'
/// calls, as the match would.
/// </summary>
public class GroundTests
{
	static GameOverScreen Go
	{
		get { return GameOverScreen.instance; }
	}

	/// <summary>A fresh game played to the ground: endless, or the first mission.</summary>
	static TestGame Ground(bool missions = false, bool signIn = false)
	{
		TestGame g = TestGame.Start();
		Player p = g.Player;
		p.Tap("GenderOK");
		if (signIn)
		{
			p.Type("Name", "Ann");
			p.Type("Email", "ann@example.org");
			p.Tap("Sync");
		}
		p.Tap(missions ? "MissionsMode" : "EndlessMode");
		if (!signIn)
		{
			p.Tap("ContinueWithoutSignIn");
		}
		if (missions)
		{
			// Missions open the first element and its first level. The final wait lets the ground
			// scene load before the caller plays.
			p.Tap("Element_1");
			p.Tap("Level_1");
		}
		p.Wait(1f);
		return g;
	}

	static string Text(string name)
	{
		// The null-conditional returns null when no active label has the name, so tests can check
		// that a label is absent.
		return Player.FindActive(name, go => go.GetComponent<UILabel>() != null)?.GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Defaults to 10 balls and 2 wickets, which is a finished endless game because endless allows
	/// 2 wickets.
	/// </summary>
	static void GameOver(TestGame g, int runs, int balls = 10, int wickets = 2)
	{
		CONTROLLER.currentMatchScores = runs;
		CONTROLLER.currentMatchBalls = balls;
		CONTROLLER.currentMatchWickets = wickets;
		g.Player.Send("GameOverScreen", "ShowMe", null);
	}

	[Fact]
	public void EndlessStartShowsItsHudAndTheMuteToggleSavesBoth()
	{
		using TestGame g = Ground();
		Assert.Equal("Ground_M", Application.loadedLevelName);
		Assert.False(GroundScriptHandler.Instance.loadingScreen.activeSelf);
		// Endless allows two wickets, and the HUD starts at 0/0 after 0.0 overs.
		Assert.Equal(2, CONTROLLER.totalWickets);
		Assert.Equal("0/0", Text("Score"));
		Assert.Equal("0.0", Text("Overs"));
		Assert.Equal("PERSONAL BEST: 0", Text("PersonalBest"));

		// One mute button turns off both music and sound effects. It mutes the BGM source and
		// every sfx source and saves both states as 0.
		g.Player.Tap("MuteBtn");
		Assert.False(SettingsPrefs.musicState || SettingsPrefs.sfxState);
		Assert.True(SoundManager.Instance.uiBaseBGM.mute && SoundController.Instance.sfx.All(s => s.mute));
		Assert.Equal(0, PlayerPrefs.GetInt("musicState") + PlayerPrefs.GetInt("sfxState"));
	}

	[Fact]
	public void MissionPauseShowsItsValuesResumesAfterACountdownAndRestartsOnConfirmation()
	{
		using TestGame g = Ground(missions: true);
		// Mission 1 gives 12 balls (2 overs), 3 wickets and a target of 10.
		Assert.Equal("12", Text("BallsLeft"));
		Assert.Equal("3", Text("WicketsLeft"));
		Assert.Equal("TARGET: 10", Text("Target"));
		Assert.Equal("SCORE 10 RUNS IN 2 OVERS.", Text("MissionDesc"));

		g.Player.Tap("Pause");
		Assert.Equal(0f, Time.timeScale);
		// The pause screen shows the mission description in sentence case, while the HUD shows it
		// in capitals.
		Assert.Equal("Score 10 runs in 2 overs.", Text("MissionDesc"));
		g.Player.Tap("Resume");
		// Resume starts a countdown and keeps time stopped until it ends, so the game runs again
		// only after about 2 seconds.
		Assert.Equal("2", Text("CountdownText"));
		Assert.Equal(0f, Time.timeScale);
		g.Player.Wait(2.1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Scoreboard.instance._ScoreHandler_Missions.activeSelf);

		g.Balls("W");
		g.Player.Tap("Pause");
		g.Player.Tap("Restart");
		Assert.Equal("QuitRestartConfirm", CONTROLLER.CurrentPage);
		g.Player.Tap("Cancel");
		Assert.Equal("gamepausepage", CONTROLLER.CurrentPage);
		Assert.Equal(1, CONTROLLER.currentMatchWickets);
		GameModel before = GameModel.instance;
		// Runs are set to 7 before the restart so that the new game can be seen to start again
		// from 0.
		CONTROLLER.currentMatchScores = 7;
		g.Player.Tap("Restart");
		g.Player.Tap("OK");
		Assert.NotSame(before, GameModel.instance);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("0", Text("Runs"));
		Assert.Equal("TARGET: 10", Text("Target"));
	}

	[Fact]
	public void PauseOkWithAnInterstitialLeavesTheRestartOrTheQuitToTheAdsClose()
	{
		using TestGame g = Ground();
		// With this flag set, OK shows an interstitial first, and the restart happens once the ad
		// closes. Home does the same, so two ads are shown in total.
		AdStatus.endless_Pause_Restart = true;
		GameModel before = GameModel.instance;
		g.Player.Tap("Pause");
		g.Player.Tap("Restart");
		g.Player.Tap("OK");
		Assert.Contains("MoPub: interstitial shown", Engine.Log);
		Assert.NotSame(before, GameModel.instance);

		g.Player.Tap("Pause");
		g.Player.Tap("Home");
		g.Player.Tap("OK");
		Assert.Equal(2, Engine.Log.Count(l => l == "MoPub: interstitial shown"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ScoreAnimationsPlayTheirClipsAndHandBackToTheGame()
	{
		using TestGame g = Ground();
		string[] clips = { "1", "2", "3", "4", "6", "out" };
		// Animation types 0 to 5 map in order to the clips for 1, 2, 3, 4 and 6 runs and for a
		// wicket.
		for (int type = 0; type < clips.Length; type++)
		{
			AnimationScreen.instance.StartAnimation(type);
			Assert.True(ScoreAnimation.Instance.scoreAnim.IsPlaying(clips[type]));
		}
		CONTROLLER.currentMatchScores = 6;
		// StopAnimation moves the animation screen off to HIDEPOS and redraws the score from
		// CONTROLLER's runs.
		g.Player.Send("AnimationScreen", "StopAnimation", null);
		Assert.Equal(CONTROLLER.HIDEPOS, AnimationScreen.instance.transform.localPosition);
		Assert.Equal("6/0", Text("Score"));
	}

	[Fact]
	public void EndlessPlayedToItsWicketsOffersTheContinueAndSkippingSettlesTheNewBest()
	{
		using TestGame g = Ground(signIn: true);
		// 6 + 4 + 6 + 6 + 4 = 26 runs for one wicket, and each ball plays its own clip.
		string[] balls = { "6", "4", "6", "6", "4", "W" };
		string[] clips = { "6", "4", "6", "6", "4", "out" };
		for (int i = 0; i < balls.Length; i++)
		{
			g.Balls(balls[i]);
			Assert.True(ScoreAnimation.Instance.scoreAnim.IsPlaying(clips[i]));
		}
		Assert.Equal("26/1", Text("Score"));
		// With 600 coins the first continue (500) is affordable when the second wicket falls.
		UserProfile.Coins = 600;
		g.Balls("W");
		Assert.Equal("26/2", Scoreboard.instance.CurrentScore[0].text);
		Assert.True(Go.continueScreen.activeSelf);
		// No ball while the game over shows or the countdown runs.
		g.Balls("6");
		g.Player.Tap("SpendCoins");
		// Continuing costs 500, so 600 leaves 100. The second continue costs 1000, which 100
		// cannot pay, so the no-coins label is shown.
		Assert.Equal(100, UserProfile.Coins);
		g.Balls("6");
		g.Player.Wait(3f);
		g.Balls("1", "W");
		Assert.True(Go.continueScreen.activeSelf);
		Assert.Equal("SPEND 1000", Go.NoCoinsSpendLabel.text);
		g.Player.Tap("Skip");
		// Nine balls were counted and 27 runs scored. The two ignored balls do not count.
		Assert.Equal("You have scored 27 runs\nfrom 9 balls.", Go.score.text);
		Assert.Equal("27 RUNS", Go.newHSTxt.text);
		Assert.Equal("Coins Earned: 37", Go.coinsEarned.text);
		Assert.Equal(27, PlayerPrefs.GetInt("EndlessModeTopScore"));
		Assert.Equal(27, g.Server.players.Values.Single().onlineScore);
	}

	[Fact]
	public void EndlessGameOverOffersTheContinueOrSettlesTheResult()
	{
		using TestGame g = Ground(signIn: true);
		UserProfile.ExtraWicketCount = 4;
		// With an extra-wicket count of 4 the continue still shows. Its price grows by 500 for
		// each one taken: 500 × (4 + 1) = 2500.
		GameOver(g, 25);
		Assert.True(Go.continueScreen.activeSelf);
		Assert.Equal("SPEND 2500", Go.CoinsSpendLabel.text);

		// At a count of 5 no continue is offered. The result is settled: a new best of 25 is saved
		// locally and on the server, and the count is reset to 0.
		UserProfile.ExtraWicketCount = 5;
		UserProfile.EM_Ones = 10;
		UserProfile.EM_Sixes = 2;
		GameOver(g, 25);
		Assert.False(Go.continueScreen.activeSelf);
		Assert.True(Go.highScoreAnim.activeSelf);
		Assert.Equal("25 RUNS", Go.newHSTxt.text);
		Assert.Equal("Coins Earned: 26", Go.coinsEarned.text);
		Assert.Equal(0, UserProfile.ExtraWicketCount);
		Assert.Equal(25, PlayerPrefs.GetInt("EndlessModeTopScore"));
		Assert.Equal(25, g.Server.players.Values.Single().onlineScore);

		Go.highScoreAnim.SetActive(false);
		// A lower score shows the saved best without the new-best animation. An equal score plays
		// the animation again.
		GameOver(g, 24);
		Assert.False(Go.continueScreen.activeSelf);
		Assert.False(Go.highScoreAnim.activeSelf);
		Assert.Equal("YOUR PERSONAL BEST: 25 RUNS", Go.personalBest.text);
		UserProfile.ExtraWicketCount = 5;
		GameOver(g, 25);
		Assert.True(Go.highScoreAnim.activeSelf);
	}

	/// <summary>
	/// Puts MissionClass in the state a mission ends in, including the stars already stored for
	/// that mission, then calls ShowMe directly.
	/// </summary>
	static void Mission(int cat, int tier, bool accomplished, int wickets, int balls, int stars = 0)
	{
		MissionClass.catVal = cat;
		MissionClass.tierVal = tier;
		MissionClass.missionAcc = accomplished;
		MissionClass.mCatDat[cat - 1].mRawDat[tier - 1].starsPerMission = stars;
		CONTROLLER.currentMatchWickets = wickets;
		CONTROLLER.currentMatchBalls = balls;
		Go.SendMessage("ShowMe");
	}

	[Fact]
	public void MissionPlayedToItsTargetWinsStarsAndTheNextLevelOrEndsOnWicketsOrBalls()
	{
		using TestGame g = Ground(missions: true);
		// Losing all three mission wickets offers the continue; Skip and Replay start the same
		// mission again.
		g.Balls("W", "W", "W");
		Assert.True(Go.continueScreen.activeSelf);
		g.Player.Tap("Skip");
		g.Player.Tap("Replay");
		g.Player.Wait(1f);

		// A wicket down: two stars and their coins.
		g.Balls("W", "6", "4");
		Assert.True(Go.missionGOScreen_Victory.activeSelf);
		Assert.Equal("mission-complete-star-02", Go.starSprite.spriteName);
		Assert.Equal("1000", Go.coinsForMission.text);
		g.Player.Tap("NextMission");
		g.Player.Wait(1f);
		Assert.Equal("TARGET: 12", Text("Target"));

		// Twelve dot balls use up the second mission's balls without reaching its target of 12, so
		// the defeat screen shows.
		g.Balls(Enumerable.Repeat("0", 12).ToArray());
		Assert.True(Go.missionGOScreen_Defeat.activeSelf);
		// The first mission's two stars are saved in MissionBlock0 and then shown on element 1.
		Assert.StartsWith("0|2,0,", PlayerPrefs.GetString("MissionBlock0"));
		g.Player.Tap("Home");
		g.Player.Wait(1f);
		g.Player.Tap("MissionsMode");
		g.Player.Tap("ContinueWithoutSignIn");
		g.Player.Tap("Element_1");
		Assert.Equal("2 STARS", Text("StarsText"));
	}

	[Fact]
	public void EndlessShotsAndAMissionsNewStarsCreditTheirCoins()
	{
		using TestGame g = Ground();
		// An endless game of 26 runs with these shots credits 36 coins.
		g.Balls("6", "4", "6", "6", "4", "W", "W");
		g.Player.Tap("Skip");
		Assert.Equal("Coins Earned: 36", Go.coinsEarned.text);
		g.Player.Tap("Home");
		g.Player.Wait(1f);
		Assert.Equal("36", ScriptHandler.Instance.mainMenu.Coins.text);

		// Three new stars the first time; none on a one-star replay, nor on three stars after it.
		string[][] plays = { new[] { "6", "4" }, new[] { "W", "W", "6", "4" }, new[] { "6", "4" } };
		// The first three-star win credits 1500 coins, making 1536. The one-star replay and the
		// later three-star win add none, so the total stays the same after each play.
		foreach (string[] balls in plays)
		{
			g.Player.Tap("MissionsMode");
			g.Player.Tap("ContinueWithoutSignIn");
			g.Player.Tap("Element_1");
			g.Player.Tap("Level_1");
			g.Player.Wait(1f);
			g.Balls(balls);
			g.Player.Tap("Home");
			g.Player.Wait(1f);
			Assert.Equal("1,536", ScriptHandler.Instance.mainMenu.Coins.text);
			Assert.Equal(1536, PlayerPrefs.GetInt("EarnedCoins"));
		}
		// The best stays saved.
		g.Restart();
		g.Player.Tap("MissionsMode");
		g.Player.Tap("ContinueWithoutSignIn");
		// After the restart the category shows the saved three stars out of 45.
		Assert.Equal("3/45", ScriptHandler.Instance.missionsMode.mmCatScript[0].starsTxt.text);
	}

	[Fact]
	public void TheNextMissionButtonFollowsTheTierAndTheCategory()
	{
		using TestGame g = Ground(missions: true);
		// The next-mission button shows for tier 5 of categories 1 and 2. It is hidden for tier 15
		// of category 1 and for category 19.
		Mission(1, 5, true, 3, 12, stars: 2);
		Assert.True(Go.nextMissionBtn.activeSelf);
		Mission(1, 15, true, 0, 12, stars: 1);
		Assert.False(Go.nextMissionBtn.activeSelf);
		Mission(2, 5, true, 0, 12, stars: 1);
		Assert.True(Go.nextMissionBtn.activeSelf);
		Mission(19, 5, true, 0, 12, stars: 1);
		Assert.False(Go.nextMissionBtn.activeSelf);
	}

	[Fact]
	public void ContinueChargesMoreEachTimeAndResumesThroughThePauseCountdown()
	{
		using TestGame g = Ground(missions: true);
		UserProfile.Coins = 5000;
		// Continue prices rise by 500 each time: 500, 1000, then 1500. From 5000 that leaves 2000,
		// which is also saved to the prefs.
		int[] prices = { 500, 1000, 1500 };
		g.Balls("W", "W");
		foreach (int price in prices)
		{
			g.Balls("W");
			Assert.Equal("SPEND " + price, Go.CoinsSpendLabel.text);
			int coins = UserProfile.Coins;
			g.Player.Tap("SpendCoins");
			Assert.Equal(coins - price, UserProfile.Coins);
			// Each continue brings the wickets back to 2 of 3 and resumes through a 3-second
			// countdown.
			Assert.Equal(2, CONTROLLER.currentMatchWickets);
			Assert.Equal("3", Text("CountdownText"));
			g.Player.Wait(3f);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal("1", Text("WicketsLeft"));
		}
		Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));

		g.Balls("W");
		// Watching a video continues the game without spending coins.
		g.Player.Tap("WatchVideo");
		g.Player.Wait(3f);
		Assert.Equal(2000, UserProfile.Coins);
		Assert.Equal(2, CONTROLLER.currentMatchWickets);

		g.Balls("W");
		// Skipping the continue goes straight to the mission's defeat screen.
		g.Player.Tap("Skip");
		Assert.False(Go.continueScreen.activeSelf);
		Assert.True(Go.missionGOScreen_Defeat.activeSelf);
	}

	[Fact]
	public void GameOverButtonsReplayGoHomeShareAndOpenTheLeaderboardOrTheStore()
	{
		using TestGame g = Ground();
		g.Balls("6", "6", "6", "6", "6", "W", "W");
		g.StopServer();
		// Offline, the no-coins button opens the no-internet popup; online, it opens the store and
		// hides the character camera.
		g.Player.Tap("NoSpendCoins");
		Assert.True(GroundScriptHandler.Instance.noInternetPopup.activeSelf);
		g.Player.Tap("CloseNoInternet");
		g.StartServer();
		g.Player.Tap("NoSpendCoins");
		Assert.NotNull(Player.FindActive("StorePage(Clone)"));
		Assert.False(Go.uiCharacterCam.activeSelf);
		// Giving 500 coins before the store closes makes the spend button appear in place of the
		// no-coins button.
		UserProfile.Coins = 500;
		g.Player.Tap("CloseStore");
		Assert.Null(Player.FindActive("StorePage(Clone)"));
		Assert.True(Go.uiCharacterCam.activeSelf);
		Assert.True(Go.SpendCoinsBtn.activeSelf);

		g.Player.Tap("Skip");
		g.Player.Tap("Share");
		Assert.Contains(Engine.Log, l => l.Contains("I have scored 30 Runs in Endless mode."));
		g.Player.Tap("Leaderboard");
		// The leaderboard needs a profile name, needs the server, and otherwise opens the panel.
		Assert.Equal("NotSignedIn", CONTROLLER.CurrentPage);
		g.Player.Tap("CloseNotSignedIn");
		UserProfile.PlayerName = "Ann";
		g.Player.Tap("Leaderboard");
		Assert.NotNull(Player.FindActive("LeaderboardPanel"));
		LeaderboardScript.Instance.leaderboardPanel.SetActive(false);
		g.StopServer();
		g.Player.Tap("Leaderboard");
		Assert.Equal("NoInternetPopUp", CONTROLLER.CurrentPage);
		g.Player.Tap("CloseNoInternet");
		g.StartServer();

		// An extra-wicket count of 5 skips the continue. Replay starts a new GameModel and clears
		// the count.
		UserProfile.ExtraWicketCount = 5;
		GameOver(g, 3);
		GameModel before = GameModel.instance;
		g.Player.Tap("Replay");
		Assert.NotSame(before, GameModel.instance);
		Assert.Equal(0, UserProfile.ExtraWicketCount);
		GameOver(g, 3);
		g.Player.Tap("Home");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void NextMissionAfterTheLastTierIsTheNextCategorysFirst()
	{
		using TestGame g = Ground(missions: true);
		MissionClass.catVal = 1;
		MissionClass.tierVal = 15;
		// From tier 15 of category 1, the next mission is tier 1 of category 2, whose target is
		// 15.
		Go.PressedNextMission();
		g.Player.Wait(1f);
		Assert.Equal(2, MissionClass.catVal);
		Assert.Equal(1, MissionClass.tierVal);
		Assert.Equal("TARGET: 15", Text("Target"));
	}

	[Fact]
	public void EffectStopsAndGameOverPlayerDummyAndPopUpDoTheirParts()
	{
		using TestGame g = Ground();
		ParticleSystem particles = Player.FindActive("CFX_BallHit").GetComponent<ParticleSystem>();
		Assert.True(particles.isPlaying);
		// The ball-hit particles stop within a second of the scene starting.
		g.Player.Wait(1f);
		Assert.False(particles.isPlaying);
		// The ground dummy shows the first ground ad's image from ServerStatus.
		Assert.Same(ServerStatus.GroundAds[0].IMAGE, Player.FindActive("Dummy").GetComponent<Dummy>().dummy.mainTexture);

		GameObject character = Go.uiCharacter[0];
		character.SetActive(true);
		// The two loop messages switch the character between its lost clips, and the character
		// camera plays its animation.
		character.SendMessage("StartLoopLost");
		Assert.True(character.GetComponent<Animation>().IsPlaying("UI_Lost1Loop"));
		character.SendMessage("StartLoopLostAgain");
		Assert.True(character.GetComponent<Animation>().IsPlaying("UI_Lost1"));
		Assert.True(Go.uiCharCamAnim.IsPlaying("CamAnimation"));

		// The pop-up is found by name among all engine objects rather than through FindActive.
		PopUp popUp = Engine.Objects.First(o => o.name == "PopUp").GetComponent<PopUp>();
		popUp.SetText("TITLE", "TEXT");
		// The second flag is false, so the second button is hidden and the button table is flagged
		// to reposition.
		popUp.SetButtons(true, false, true, false);
		Assert.Equal("TEXT", popUp.descTxt.text);
		Assert.False(popUp.btn2.gameObject.activeSelf);
		Assert.True(popUp.tab.repositionNow);
	}
}
