/*
 * Saves 12345 coins, restarts, and checks that the menu shows them as "12,345", with "Log In..."
 * for the missing name.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartOpensTheMainMenuWithTheSavedCoins()
	{
		using TestGame g = TestGame.Start();
		UserProfile.Coins = 12345;
		PlayerPrefsManager.SaveCoins();
		g.Restart();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("Log In...", ScriptHandler.Instance.mainMenu.Username.text);
		Assert.Equal("12,345", ScriptHandler.Instance.mainMenu.Coins.text);
	}
}
