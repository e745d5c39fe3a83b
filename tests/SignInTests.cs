/*
 * Exercises sign-in and the server link from the menu. A first start shows the sign-in prompt, and
 * a name and email typed into the sync dialog create the server's player. The saved profile is
 * then synced at later starts and on log-out. Other tests stop the server, or start it with
 * maintenance or version options, and check which popup the online buttons open.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The server stand-in through the game: the sync prompt, sign-in, log-out, no internet and the
/// server's status.
/// </summary>
public class SignInTests
{
	/// <summary>
	/// True when any active object has that name.
	/// </summary>
	static bool Shown(string name)
	{
		return Player.FindActive(name) != null;
	}

	/// <summary>
	/// Opens the dialog from the Username label and types an email built from the name.
	/// </summary>
	static void SignIn(Player p, string name)
	{
		p.Tap("Username");
		p.Type("Name", name);
		p.Type("Email", name + "@example.org");
		p.Tap("Sync");
	}

	[Fact]
	public void ANewPlayerIsPromptedAndSignsInForGood()
	{
		using TestGame g = TestGame.Start();
		Assert.True(Shown("SignInTitle"));
		// The prompt is dismissed with Later before signing in. After a restart the name comes
		// back and the prompt does not show, while the server holds exactly one player.
		g.Player.Tap("Later");
		SignIn(g.Player, "Alice");
		Assert.Equal("Alice", ScriptHandler.Instance.mainMenu.Username.text);
		Assert.Equal("Alice", g.Server.players.Values.Single().name);
		g.Restart();
		Assert.Equal("Alice", ScriptHandler.Instance.mainMenu.Username.text);
		Assert.False(Shown("SignInTitle"));
	}

	[Fact]
	public void AnEmptyNameIsRefused()
	{
		using TestGame g = TestGame.Start();
		// A name of spaces only counts as empty: the dialog shows its message, nothing reaches the
		// server and the menu keeps "Log In...".
		g.Player.Type("Name", "  ");
		g.Player.Tap("Sync");
		Assert.Equal("Please enter your name.", Player.FindActive("OnlineSyncing(Clone)").GetComponent<OnlineSyncing>().messageLabel.text);
		Assert.Empty(g.Server.players);
		Assert.Equal("Log In...", ScriptHandler.Instance.mainMenu.Username.text);
	}

	[Fact]
	public void ASignedInProfileIsSyncedAtStart()
	{
		using TestGame g = TestGame.Start();
		g.Player.Tap("Later");
		SignIn(g.Player, "Bob");
		// Coins saved locally after sign-in are pushed to the server at the next start.
		UserProfile.Coins = 700;
		PlayerPrefsManager.SaveCoins();
		g.Restart();
		Assert.Equal(700, g.Server.players.Values.Single().coins);
	}

	[Fact]
	public void LogOutSyncsThenClearsTheProfile()
	{
		using TestGame g = TestGame.Start();
		g.Player.Tap("Later");
		SignIn(g.Player, "Carol");
		// Log-out sends the 300 coins before clearing, so the server keeps them while the menu
		// shows 0 and "Log In...".
		UserProfile.Coins = 300;
		g.Player.Tap("Settings");
		g.Player.Tap("LogOut");
		Assert.Equal(300, g.Server.players.Values.Single().coins);
		Assert.Equal("Log In...", ScriptHandler.Instance.mainMenu.Username.text);
		Assert.Equal("0", ScriptHandler.Instance.mainMenu.Coins.text);
		Assert.True(ScriptHandler.Instance.disableOnlineSyncPopup.activeSelf);
	}

	[Fact]
	public void LogOutWithTheServerDownFailsAndKeepsTheProfile()
	{
		using TestGame g = TestGame.Start();
		g.Player.Tap("Later");
		SignIn(g.Player, "Dan");
		// With the server down, log-out fails. The failed popup shows in place of the success
		// popup, and the name stays.
		g.StopServer();
		g.Player.Tap("Settings");
		g.Player.Tap("LogOut");
		Assert.Equal("Dan", ScriptHandler.Instance.mainMenu.Username.text);
		Assert.True(ScriptHandler.Instance.disableOnlineSyncFailed.activeSelf);
		Assert.False(ScriptHandler.Instance.disableOnlineSyncPopup.activeSelf);
	}

	[Fact]
	public void OnlineButtonsShowNoInternetWithTheServerDown()
	{
		using TestGame g = TestGame.Start();
		g.Player.Tap("Later");
		g.StopServer();
		// Each button is checked on its own, and closing the popup between them keeps the next tap
		// free.
		foreach (string button in new[] { "Leaderboard", "Store" })
		{
			g.Player.Tap(button);
			Assert.True(ScriptHandler.Instance.noInternetPopup.activeSelf);
			g.Player.Tap("NoInternetOK");
			Assert.False(ScriptHandler.Instance.noInternetPopup.activeSelf);
		}
	}

	[Fact]
	public void MaintenanceBlocksTheLeaderboard()
	{
		using TestGame g = TestGame.Start(o => o.maintenance = true);
		g.Player.Tap("Leaderboard");
		Assert.True(ScriptHandler.Instance.serverMaintenancePopup.activeSelf);
		g.Player.Tap("MaintenanceOK");
		Assert.False(ScriptHandler.Instance.serverMaintenancePopup.activeSelf);
	}

	[Fact]
	public void ANewerVersionOpensTheUpdatePopupWhoseButtonOpensTheAddress()
	{
		using TestGame g = TestGame.Start(o => { o.latestVersion = 99; o.minVersion = 99; o.updateUrl = "market://details?id=game"; });
		Assert.True(ScriptHandler.Instance.gameUpdatePopup.activeSelf);
		g.Player.Tap("UpdateNow");
		Assert.Contains(Engine.Log, l => l.Contains("market://details?id=game"));
		Assert.False(ScriptHandler.Instance.gameUpdatePopup.activeSelf);
		// Too old to play: the leaderboard asks for the update, and closing it returns to the menu.
		g.Player.Tap("GenderOK");
		g.Player.Tap("Leaderboard");
		g.Player.Tap("UpdateNow");
		Assert.Equal("mainmenupage", CONTROLLER.CurrentPage);
	}
}
