/*
 * Tests the customisation page and the download of its assets. OpenPage creates a server player
 * with coins and piece counts and writes a matching profile and the male setting to the prefs. It
 * then restarts the app so that start-up loads that profile, and by default downloads the SD
 * assets until the page is open. Own fills a category's piece array, and Item finds an item's
 * CustomisationItem. The tests cover the download's progress and resumption, loading the asset
 * dock at start, item labels and locks, dressing the model, offline behaviour, switching gender,
 * reset, saving, and dressing the batsman on the ground.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CustomisationTests
{
	/// <summary>
	/// A signed-in player (id 1 at the server) with these coins and pieces, the app restarted on
	/// that profile (male), the SD assets downloaded and the customisation page open.
	/// </summary>
	internal static TestGame OpenPage(int coins = 0, Action<GameServer.Player> pieces = null, Action<GameServer.Options> options = null, bool download = true)
	{
		TestGame g = TestGame.Start(options);
		// Id 1 matches the UserProfile.PlayerId saved below, so the app and the server refer to
		// the same player.
		GameServer.Player p = new GameServer.Player { id = 1, name = "Tester", email = "t@x", coins = coins };
		// The pieces are filled in before the player is added, so the counts already exist when
		// the restarted app first asks for them.
		pieces?.Invoke(p);
		g.Server.players[1] = p;
		UserProfile.PlayerId = 1;
		UserProfile.PlayerName = "Tester";
		UserProfile.Coins = coins;
		PlayerPrefsManager.SaveUserProfile();
		SettingsPrefs.selectedGender = false;
		PlayerPrefsManager.SaveSettings();
		// Restarting makes the app read the saved profile and settings at start-up, as it would on
		// a real launch.
		g.Restart();
		if (download)
		{
			g.Player.Tap("Customisation");
			g.Player.Tap("DownloadSD");
			// The download test reaches the page after 24 seconds, so 25 seconds covers the whole
			// SD download.
			g.Player.Wait(25);
		}
		return g;
	}

	/// <summary>The player owns n pieces of item of cat ("hm", 1: the second hair).</summary>
	internal static void Own(GameServer.Player p, string cat, int item, int n)
	{
		if (!p.pieces.ContainsKey(cat))
		{
			// Slot 0 of the array is item 1, because item 0 is the default and needs no pieces.
			// The array is therefore one shorter than the category's item count, and item must be
			// at least 1. For example, Own(p, "hm", 1, 25) sets pieces["hm"][0] to 25.
			p.pieces[cat] = new int[GameServer.CategoryItems[Array.IndexOf(GameServer.Categories, cat)] - 1];
		}
		p.pieces[cat][item - 1] = n;
	}

	internal static CustomisationItem Item(string name)
	{
		return Player.FindActive(name).GetComponent<CustomisationItem>();
	}

	static CustomisationUI Page
	{
		get { return ScriptHandler.Instance.customisationPage; }
	}

	[Fact]
	public void DownloadAsksTheQualityShowsProgressThenOpensThePage()
	{
		using TestGame g = OpenPage(download: false);
		g.Player.Tap("Customisation");
		Assert.Equal("customisationdownloadpage", CONTROLLER.CurrentPage);
		Assert.True(ScriptHandler.Instance.downloadPopUp.activeSelf);
		g.Player.Tap("DownloadSD");
		Assert.True(ScriptHandler.Instance.downloadProgressPopUp.activeSelf);
		// The label reports files done out of 207 and megabytes done out of the 0.03 MB total,
		// with two decimals.
		var progress = System.Text.RegularExpressions.Regex.Match(ScriptHandler.Instance.dP.descLabel.text, @"^Downloading (\d+) of 207 \(\d+\.\d\d MB of 0\.03 MB\)$");
		Assert.True(progress.Success);
		// The bar's width is 500 scaled by the files done, using integer division. For example, 10
		// files done gives 500 * 10 / 207 = 24.
		Assert.Equal(500 * int.Parse(progress.Groups[1].Value) / 207, ScriptHandler.Instance.dP.bar.width);
		g.Player.Wait(24);
		Assert.Equal("customisation", CONTROLLER.CurrentPage);
		Assert.True(Page.gameObject.activeInHierarchy);
		Assert.False(ScriptHandler.Instance.downloadProgressPopUp.activeSelf);
		Assert.Equal(1, UserProfile.assetDownloaded);
		Assert.Equal(0, UserProfile.assetHD);
		Assert.True(File.Exists(g.DataPath + "/nameindex.dll"));
	}

	[Fact]
	public void AnInterruptedDownloadGoesOnWithTheChosenQuality()
	{
		using TestGame g = OpenPage(download: false);
		g.Player.Tap("Customisation");
		g.Player.Tap("DownloadHD");
		// Stopping the server during an HD download makes the next request fail within a second.
		// That shows the no-internet popup and closes the progress popup.
		g.StopServer();
		g.Player.Wait(1);
		Assert.Equal("NoInternetPopUp", CONTROLLER.CurrentPage);
		Assert.False(ScriptHandler.Instance.downloadProgressPopUp.activeSelf);
		// iVal keeps the number of files already downloaded and hdCheck keeps the HD choice, so a
		// restart can resume the download without asking again.
		int done = PlayerPrefs.GetInt("iVal");
		Assert.InRange(done, 10, 30);
		Assert.Equal(1, PlayerPrefs.GetInt("hdCheck"));
		g.StartServer();
		g.Restart();
		// After the restart, the saved count becomes the asset manager's resume point.
		Assert.Equal(done, AssetManager.instance.interruptVal);
		g.Player.Tap("Customisation");
		Assert.False(ScriptHandler.Instance.downloadPopUp.activeSelf);
		Assert.True(ScriptHandler.Instance.downloadProgressPopUp.activeSelf);
		g.Player.Wait(24);
		Assert.Equal("customisation", CONTROLLER.CurrentPage);
		Assert.Equal(1, UserProfile.assetHD);
		// Finishing the download deletes the resume key, so a later start does not resume again.
		Assert.False(PlayerPrefs.HasKey("iVal"));
	}

	[Fact]
	public void AtStartTheAssetsLoadIntoTheDockAndCustomisationWaitsForThem()
	{
		using TestGame g = OpenPage();
		g.Restart();
		// After a restart, the downloaded assets are loaded into the dock asynchronously. Until
		// they are ready, the customisation button is locked and Tap reports that nothing was
		// tapped.
		Assert.False(AssetManager.instance.assetReady);
		Assert.True(ScriptHandler.Instance.mainMenu.lockedCustomisation.activeSelf);
		Assert.False(g.Player.Tap("Customisation"));
		g.Player.Wait(10);
		Assert.True(AssetManager.instance.assetReady);
		// The dock's lists are filled per category and gender; these counts are what the
		// downloaded assets provide.
		Assert.Equal(15, AssetManager.assetDock.hair_M.Count);
		Assert.Equal(2, AssetManager.assetDock.shoulder_F.Count);
		Assert.Equal(17, AssetManager.assetDock.h_Gear.Count);
		Assert.True(g.Player.Tap("Customisation"));
		Assert.Equal("customisation", CONTROLLER.CurrentPage);
	}

	[Fact]
	public void ItemsShowTheirNamesCountsLocksAndTheSavedChoice()
	{
		using TestGame g = OpenPage(pieces: p =>
		{
			// Hair 1 has all 25 of its 25 pieces and hair 2 has 24 of them. Hair 1 therefore shows
			// as open with no count, and hair 2 shows as locked with "24/25".
			Own(p, "hm", 1, 25);
			Own(p, "hm", 2, 24);
		});
		// The saved hair is hm_1; hm_0 is the default, open without pieces.
		Page.m_hair = 1;
		g.Player.Tap("Back");
		g.Player.Tap("Customisation");
		Assert.Equal("Hair 2", Item("hm_1").nameLabel.text);
		Assert.Equal("", Item("hm_1").countLabel.text);
		Assert.False(Item("hm_1").lockObject.activeSelf);
		Assert.True(Item("hm_1").thisToggle.value);
		Assert.Equal("24/25", Item("hm_2").countLabel.text);
		Assert.True(Item("hm_2").lockObject.activeSelf);
		Assert.False(Item("hm_2").thisToggle.enabled);
		// The item names count from 1, so hm_0 is "Hair 1".
		Assert.Equal("Hair 1", Item("hm_0").nameLabel.text);
		Assert.False(Item("hm_0").lockObject.activeSelf);
		Assert.False(Item("hm_0").thisToggle.value);
		g.Player.Tap("Button-LowerBody");
		g.Player.Tap("Pads");
		// The pads colours are open without any pieces, and padm_0 is selected while no other
		// swatch is saved.
		Assert.Equal("Red", Item("padm_3").nameLabel.text);
		Assert.False(Item("padm_3").lockObject.activeSelf);
		Assert.True(Item("padm_0").thisToggle.value);
	}

	[Fact]
	public void AnOpenItemDressesTheModelAndALockedOneOpensTheLockPage()
	{
		using TestGame g = OpenPage(pieces: p => Own(p, "hm", 3, 25));
		// An owned item is applied at once: its dock texture goes onto the model's material and a
		// single hair renderer sits under the head bone.
		g.Player.Tap("hm_3");
		Assert.Equal(3, Page.m_hair);
		Assert.Same(AssetManager.assetDock.hair_M[3], Page.maleMat[3].mainTexture);
		Assert.Single(Page.mHeadBone.GetComponentsInChildren<Renderer>());
		// A locked item leaves the choice unchanged and opens the lock page. The character camera
		// is hidden while the lock page shows.
		g.Player.Tap("hm_5");
		Assert.Equal(3, Page.m_hair);
		Assert.Equal("LockWarning", CONTROLLER.CurrentPage);
		Assert.False(Page.uiCharCam.activeSelf);
		// The description counts from 1, so item hm_5 is described as "Hair 6".
		Assert.StartsWith("You have 0 out of 25 pieces of Hair 6.\nYou need 25 more pieces", Page.lockDesc.text);
		g.Player.Tap("CloseLock");
		Assert.Equal("customisation", CONTROLLER.CurrentPage);
		Assert.False(Page.lockPage.activeSelf);
		Assert.True(Page.uiCharCam.activeSelf);
		g.Player.Tap("Button-LowerBody");
		g.Player.Tap("Pads");
		g.Player.Tap("padm_3");
		// Choosing pads colour 3 tints the model's pads material, slot 6 of maleMat, red.
		Assert.Equal(Color.red, Page.maleMat[6].color);
	}

	[Fact]
	public void OfflineTheItemsKeepTheLastPiecesOrShowLocked()
	{
		using TestGame g = OpenPage(pieces: p => Own(p, "hm", 3, 25));
		// Reopening the page offline keeps the piece counts fetched earlier in the same run.
		g.StopServer();
		g.Player.Tap("Back");
		g.Player.Tap("Customisation");
		Assert.False(Item("hm_3").lockObject.activeSelf);
		g.Restart();
		// After an offline restart no pieces are known, so every item counts 0 of 25 and is
		// locked. The log must show no exception from the missing data.
		g.Player.Wait(10);
		g.Player.Tap("Customisation");
		Assert.Equal("0/25", Item("hm_2").countLabel.text);
		g.Player.Tap("hm_3");
		Assert.StartsWith("You have 0 out of 25 pieces of Hair 4.", Page.lockDesc.text);
		Assert.DoesNotContain(Engine.Log, l => l.Contains("Exception"));
	}

	[Fact]
	public void GenderSwitchesTheModelAndListsAndWarnsOnce()
	{
		using TestGame g = OpenPage();
		// The first switch shows the female model and list, the label offers male, and the
		// one-time warning pops up.
		g.Player.Tap("Gender");
		Assert.True(Page.femaleModel.activeSelf);
		Assert.False(Page.maleModel.activeSelf);
		Assert.Equal("SELECT MALE", Page.genderLabel.text);
		Assert.Equal("GenderWarningPopUp", CONTROLLER.CurrentPage);
		Assert.NotNull(Player.FindActive("hf_0"));
		Assert.Null(Player.FindActive("hm_0"));
		g.Player.Tap("WarningOk");
		g.Player.Tap("Gender");
		Assert.True(Page.maleModel.activeSelf);
		Assert.False(Page.warningPopUp.activeSelf);
		// The warning's flag is saved, so later switches, including this one back to male, show no
		// popup.
		Assert.Equal(1, PlayerPrefs.GetInt("warning"));
	}

	[Fact]
	public void TabsLoadTheirItemImages()
	{
		using TestGame g = OpenPage();
		// Each tab indexes its own icon list by category and then by slot. Hair item 4 uses slot
		// 4, but glasses item 2 uses slot 1 and armour item 2 uses slot 1, so the slot is checked
		// for each tab.
		Assert.Same(AssetManager.assetDock.icons_M[0][4], Player.FindActive("hm_4").GetComponentInChildren<UITexture>().mainTexture);
		g.Player.Tap("Glasses");
		Assert.Same(AssetManager.assetDock.icons_M[3][1], Player.FindActive("gm_2").GetComponentInChildren<UITexture>().mainTexture);
		g.Player.Tap("WarPaint");
		Assert.Same(AssetManager.assetDock.icons_M[2][0], Player.FindActive("fm_0").GetComponentInChildren<UITexture>().mainTexture);
		g.Player.Tap("Button-UpperBody");
		Assert.Same(AssetManager.assetDock.icons_M[5][2], Player.FindActive("jm_2").GetComponentInChildren<UITexture>().mainTexture);
		g.Player.Tap("Armour");
		Assert.Same(AssetManager.assetDock.icons_M[4][1], Player.FindActive("sm_2").GetComponentInChildren<UITexture>().mainTexture);
	}

	[Fact]
	public void ResetRestoresOnlyTheShownGendersSavedOutfit()
	{
		using TestGame g = OpenPage(pieces: p => Own(p, "hm", 1, 25));
		// Chooses a male hair first, then changes the female pads, so it can show that the reset
		// leaves the other gender alone.
		g.Player.Tap("hm_1");
		g.Player.Tap("Gender");
		g.Player.Tap("WarningOk");
		g.Player.Tap("Button-LowerBody");
		g.Player.Tap("Pads");
		g.Player.Tap("padf_4");
		Assert.Equal(4, Page.f_padsSwatch);
		g.Player.Tap("Reset");
		Assert.Equal("resetcustomisationpage", CONTROLLER.CurrentPage);
		g.Player.Tap("ResetYes");
		// After the reset the female pads are back at 0 while the male hair stays at 1.
		Assert.Equal(0, Page.f_padsSwatch);
		Assert.Equal(1, Page.m_hair);
		Assert.Equal("customisation", CONTROLLER.CurrentPage);
	}

	[Fact]
	public void BackSavesTheOutfitAndARestartKeepsIt()
	{
		using TestGame g = OpenPage(pieces: p => Own(p, "hm", 1, 25));
		g.Player.Tap("hm_1");
		g.Player.Tap("Button-LowerBody");
		g.Player.Tap("Pads");
		g.Player.Tap("padm_5");
		g.Player.Tap("Back");
		Assert.Equal("mainmenupage", CONTROLLER.CurrentPage);
		// Back saves the male outfit as 14 comma-separated values. The pads swatch 5 is at
		// position 6 and the hair 1 is at position 12.
		Assert.Equal("0,0,0,0,0,5,0,0,0,0,0,1,0,0", PlayerPrefs.GetString("M_Character"));
		// Clearing the hair in memory before the restart proves that the 1 afterwards comes from
		// the saved prefs.
		M_Character.hair = 0;
		g.Restart();
		Assert.Equal(1, M_Character.hair);
		Assert.Equal(5, M_Character.padsSwatch);
	}

	[Fact]
	public void TheGroundDressesTheBatsmanFromTheSavedOutfitWithAndWithoutAssets()
	{
		using TestGame g = OpenPage(download: false);
		g.Player.Tap("EndlessMode");
		g.Player.Wait(2);
		Assert.Equal("Ground_M", Application.loadedLevelName);
		// Without downloaded assets the ground uses its built-in default textures, whose names
		// begin with "diff_".
		Assert.Equal("diff_M_Jersey_0", Customisation.instance.jersey_Mat.mainTexture.name);
		Assert.Equal("diff_M_Hair_0", GroundController.instance.BatsmanHeadBone.GetComponentInChildren<Renderer>().material.mainTexture.name);

		g.Restart();
		g.Player.Tap("Customisation");
		g.Player.Tap("DownloadSD");
		g.Player.Wait(25);
		g.Player.Tap("Back");
		M_Character.jerseyVal = 2;
		M_Character.hair = 4;
		PlayerPrefsManager.SaveCustomisedContent();
		// Started before the assets are loaded, the game waits for them.
		g.Restart();
		g.Player.Tap("EndlessMode");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(AssetManager.instance.waitinForGame);
		g.Player.Wait(10);
		Assert.Equal("Ground_M", Application.loadedLevelName);
		Customisation c = Customisation.instance;
		// Once loaded, the ground dresses the batsman in the saved jersey 2 and hair 4 from the
		// downloaded textures.
		Assert.Equal("jersey_M_2.png", c.jersey_Mat.mainTexture.name);
		Assert.Equal("hair_M_4.png", GroundController.instance.BatsmanHeadBone.GetComponentInChildren<Renderer>().material.mainTexture.name);
		Assert.All(c.o_jersey, r => Assert.StartsWith("jersey_M_", r.material.mainTexture.name));
		// The fielders' jerseys share one texture, so entries 2 and 12 refer to the same object.
		Assert.Same(c.o_jersey[2].material.mainTexture, c.o_jersey[12].material.mainTexture);
		Assert.All(GroundController.instance.FielderHaedBone, b => Assert.NotEmpty(b.GetComponentsInChildren<Renderer>()));
	}
}
