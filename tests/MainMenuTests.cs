/*
 * Drives the main menu through TestGame and its Player, which tap buttons by object name, and then
 * checks ScriptHandler's popups, CONTROLLER's current page, the loaded level and the lines in
 * Engine.Log. Each test starts its own game inside a using block. g.Restart() inside a test keeps
 * what was saved, so a gender chosen before the restart is still set after it. Several tests tap
 * GenderOK first so that the first-start gender popup is not in the way of the buttons they need.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	/// <summary>
	/// The instance is looked up again on every access, so no test keeps a handler from before a
	/// g.Restart().
	/// </summary>
	static ScriptHandler Sh
	{
		get { return ScriptHandler.Instance; }
	}

	[Fact]
	public void FirstStartAsksTheGenderAndKeepsIt()
	{
		using TestGame g = TestGame.Start();
		// A first start shows the gender popup. Tapping Female clears the male toggle, and after a
		// restart the popup stays closed while selectedGender reads true, so true stands for
		// female in these tests.
		Assert.True(Sh.leaguePopUp.activeSelf);
		g.Player.Tap("Female");
		Assert.False(Sh.genderMToggle.value);
		g.Player.Tap("GenderOK");
		Assert.False(Sh.leaguePopUp.activeSelf);
		g.Restart();
		Assert.False(Sh.leaguePopUp.activeSelf);
		Assert.True(SettingsPrefs.selectedGender);
	}

	[Fact]
	public void SignInWarningClosesContinuesOrSignsIn()
	{
		using TestGame g = TestGame.Start();
		// With no player name set, Missions first goes to the sign-in warning. Its three exits are
		// checked in turn: closing back to the menu, continuing into the mode, and signing in.
		g.Player.Tap("MissionsMode");
		Assert.Equal("SignInWarning", CONTROLLER.CurrentPage);
		g.Player.Tap("CloseSignInWarning");
		Assert.False(Sh.signInWarningPopUp.activeSelf);
		Assert.Equal("mainmenupage", CONTROLLER.CurrentPage);

		g.Player.Tap("MissionsMode");
		g.Player.Tap("ContinueWithoutSignIn");
		Assert.True(Sh.missionsMode.gameObject.activeSelf);
		Assert.Equal("missionspage", CONTROLLER.CurrentPage);
		g.Player.Tap("MissionsBack");

		// Inactive OnlineSyncing components are counted too, so the later check shows that SignIn
		// added exactly one sign-in dialog, not merely that one exists.
		int dialogs = Sh.UiRoot.GetComponentsInChildren<OnlineSyncing>(true).Length;
		g.Player.Tap("EndlessMode");
		g.Player.Tap("SignIn");
		Assert.False(Sh.signInWarningPopUp.activeSelf);
		Assert.Equal(dialogs + 1, Sh.UiRoot.GetComponentsInChildren<OnlineSyncing>(true).Length);

		// Continuing without sign-in from Endless sets the mode and loads the ground. The gender
		// was never chosen in this test, and the male ground loads.
		g.Player.Tap("EndlessMode");
		g.Player.Tap("ContinueWithoutSignIn");
		Assert.Equal("endlessmode", CONTROLLER.gameMode);
		Assert.Equal("Ground_M", Application.loadedLevelName);
	}

	[Fact]
	public void SignedInPlayersGetNoWarning()
	{
		using TestGame g = TestGame.Start();
		// Setting a player name is enough to skip the warning and open the missions page directly.
		UserProfile.PlayerName = "Ann";
		g.Player.Tap("MissionsMode");
		Assert.False(Sh.signInWarningPopUp.activeSelf);
		Assert.Equal("missionspage", CONTROLLER.CurrentPage);
	}

	[Fact]
	public void EarnFreeCoinsPlaysTheVideoAndPays()
	{
		using TestGame g = TestGame.Start();
		// GenderOK and a restart clear the first-start popup so the EarnFreeCoins button can be
		// reached; the Tap result is asserted true.
		g.Player.Tap("GenderOK");
		g.Restart();
		Assert.True(g.Player.Tap("EarnFreeCoins"));
		// The reward is paid at once: 250 coins, starting from zero, reach both PlayerPrefs and
		// the menu label. The reward popup becomes the current page without adding anything to
		// NavigationBack's page list.
		g.Player.Tap("EarnCoins");
		Assert.False(Sh.sRPop.gameObject.activeSelf);
		Assert.True(Sh.EarnFreeCoinsPopup.activeSelf);
		Assert.Equal("EarnFreeCoins", CONTROLLER.CurrentPage);
		Assert.Empty(NavigationBack.instance.pageList);
		Assert.Equal("YOU HAVE EARNED 250 COINS.", Sh.EarnFreeCoinsValue.text);
		Assert.Equal(250, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("250", Sh.mainMenu.Coins.text);
		g.Player.Tap("EarnFreeCoinsOK");
		Assert.False(Sh.EarnFreeCoinsPopup.activeSelf);
		Assert.Equal("mainmenupage", CONTROLLER.CurrentPage);
	}

	[Fact]
	public void MenuPagesAndPopupsOpenAndClose()
	{
		using TestGame g = TestGame.Start();
		g.Player.Tap("GenderOK");
		// Each page is found again through its close button, named "Close" plus the page name
		// (Store has CloseStore). The loop therefore depends on these matching names, and every
		// close must return to mainmenupage.
		foreach (string page in new string[] { "RateAndShare", "About", "Settings", "Help", "Store" })
		{
			g.Player.Tap(page);
			Assert.NotNull(Player.FindActive("Close" + page));
			g.Player.Tap("Close" + page);
			Assert.Null(Player.FindActive("Close" + page));
			Assert.Equal("mainmenupage", CONTROLLER.CurrentPage);
		}

		// How-to has its own page name, and closing it hides randomDropHowTo.
		g.Player.Tap("HowTo");
		Assert.Equal("HowTo", CONTROLLER.CurrentPage);
		g.Player.Tap("CloseHowTo");
		Assert.False(Sh.randomDropHowTo.activeSelf);

		// With the server stopped, Store shows the no-internet popup instead of opening.
		g.StopServer();
		g.Player.Tap("Store");
		Assert.True(Sh.noInternetPopup.activeSelf);
		g.Player.Tap("NoInternetOK");
		Assert.False(Sh.noInternetPopup.activeSelf);

		// A confirmed exit can only be seen through the Quit line that the engine logs.
		g.Player.Tap("Exit");
		g.Player.Tap("ExitYes");
		Assert.Contains("Quit", Engine.Log);
	}

	[Fact]
	public void InHouseBannersShowTheServersAdsAndOpenTheirLinks()
	{
		using TestGame g = TestGame.Start();
		// At start the banners carry the server's in-house ads. Slot 2 shows the very texture
		// object held in InHouseAds[1], and tapping it opens that ad's route under the server's
		// base URL.
		Assert.True(Sh.LandingPageAdBannerTexture_01.gameObject.activeInHierarchy);
		Assert.Same(ServerStatus.InHouseAds[1].IMAGE, Sh.LandingPageAdBannerTexture_02.mainTexture);
		Assert.NotNull(Sh.LandingPageAdBannerTexture_02.mainTexture);
		g.Player.Tap("ADBanner_02");
		Assert.Contains("OpenURL: " + g.Server.baseUrl + "ads/ad2", Engine.Log);
		g.Player.Tap("fblike");
		Assert.Contains(Engine.Log, l => l.StartsWith("OpenURL: https://www.facebook.com/"));

		// Once the ad list is empty, banner 1 falls back to opening a store-page URL.
		ServerStatus.InHouseAds.Clear();
		g.Player.Tap("ADBanner_01");
		Assert.Contains(Engine.Log, l => l.StartsWith("OpenURL: https://play.google.com/store/apps/details?id="));
	}

	[Fact]
	public void ToggleMainMenuAdsFollowsTheAdTypes()
	{
		using TestGame g = TestGame.Start(o => o.menuAdTypes = new string[] { "2", "1" });
		Assert.True(Sh.LandingPageAdBannerGrGO_01.gameObject.activeInHierarchy);
		Assert.True(Sh.LandingPageAdBannerFb_02.gameObject.activeInHierarchy);
		Assert.False(Sh.LandingPageAdBannerTexture_01.gameObject.activeSelf);
		g.Player.Tap("Greedy_01");
		Assert.Contains("GreedyGameAgent: showEngagementWindow YOUR_GREEDY_FLOAT_UNIT_ID", Engine.Log);

		// Offline, a native or GreedyGame slot gives both texture banners.
		NetworkManager.Instance.IsNetworkConnected = false;
		Sh.ToggleMainMenuAds();
		Assert.True(Sh.LandingPageAdBannerTexture_01.gameObject.activeSelf && Sh.LandingPageAdBannerTexture_02.gameObject.activeSelf);
		Assert.False(Sh.LandingPageAdBannerFb_02.gameObject.activeSelf);

		// Ads removed: the built-in art, no ad objects.
		UserProfile.is_ads_removed = true;
		Sh.ToggleMainMenuAds();
		Assert.Same(Sh.ad1, Sh.LandingPageAdBannerTexture_01.mainTexture);
		Assert.Same(Sh.ad2, Sh.LandingPageAdBannerTexture_02.mainTexture);
		Assert.False(Sh.LandingPageAd_01.activeSelf || Sh.LandingPageAd_02.activeSelf);
	}

	[Fact]
	public void ClosedInterstitialRestartsOrQuitsAsPageFromAsks()
	{
		using TestGame g = TestGame.Start();
		UserProfile.PlayerName = "Ann";
		g.Player.Tap("EndlessMode");
		Assert.Equal("Ground_M", Application.loadedLevelName);

		// pageFrom decides what a closed interstitial does. The game-over restart reloads the
		// ground for the chosen gender (true gives Ground_F), clears pageFrom and leaves a new
		// interstitial loaded.
		AdStatus.pageFrom = "From_GameOver_Restart";
		SettingsPrefs.selectedGender = true;
		MoPubAndEventListener.Instance.showTheInterestialAd();
		g.Player.Wait(1f);
		Assert.Equal("Ground_F", Application.loadedLevelName);
		Assert.Equal(string.Empty, AdStatus.pageFrom);
		Assert.True(AdStatus.isInterstitialLoaded);

		// Quit from pause returns to MainMenu. Over the whole test the log then holds exactly two
		// "interstitial shown" lines, one for each call.
		AdStatus.pageFrom = "From_Pause_Quit";
		MoPubAndEventListener.Instance.showTheInterestialAd();
		g.Player.Wait(2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(2, Engine.Log.Count(l => l == "MoPub: interstitial shown"));
	}
}
