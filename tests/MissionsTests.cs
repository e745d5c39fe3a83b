/*
 * Covers the missions page: the category cards with their names, stars, runs and locks, the level
 * grid inside a category, and what tapping a level starts. Saved progress is set by writing
 * MissionClass.mCatDat and calling PlayerPrefsManager.SaveMissionBlock, and then the page is
 * reopened, or the game restarted, so the cards are rebuilt from that data. Category indexes here
 * start at 0, while the Element_n and Level_n buttons start at 1.
 */
using UnityEngine;
using Xunit;

public class MissionsTests
{
	/// <summary>
	/// A player name set after start is enough for Missions to open without the sign-in warning.
	/// </summary>
	static TestGame SignedIn()
	{
		TestGame g = TestGame.Start();
		UserProfile.PlayerName = "Ann";
		return g;
	}

	static MMCategoryElement Category(int i)
	{
		return ScriptHandler.Instance.missionsMode.mmCatScript[i];
	}

	/// <summary>
	/// n starts at 1, so Level(1) is mmBtn[0].
	/// </summary>
	static MMButtons Level(int n)
	{
		return ScriptHandler.Instance.missionsMode.missionTable.GetComponent<MMMissionBlocks>().mmBtn[n - 1];
	}

	/// <summary>Stars saved for a level, as a played mission leaves them.</summary>
	static void Stars(int cat, int level, int stars)
	{
		// level starts at 1, so level 15 writes mRawDat[14]. Saving at once lets the next page
		// open or restart read the change.
		MissionClass.mCatDat[cat].mRawDat[level - 1].starsPerMission = stars;
		PlayerPrefsManager.SaveMissionBlock();
	}

	[Fact]
	public void CategoriesShowTheirNamesStarsAndLocks()
	{
		using TestGame g = SignedIn();
		g.Player.Tap("MissionsMode");
		// There is one card for each server mission. A category has 15 levels of 3 stars each,
		// hence "0/45", and only the first card is open at the start.
		Assert.Equal(MissionClass.CurrentServerMissionCount, ScriptHandler.Instance.missionsMode.mmCatScript.Length);
		Assert.Equal("BREAK A LEG!", Category(1).title.text);
		Assert.Equal("0/45", Category(1).starsTxt.text);
		Assert.Equal("play", Category(0).buttonIcon.spriteName);
		Assert.Equal("LOCK", Category(1).buttonIcon.spriteName);
		// Element_2 is still locked, so tapping it leaves the level table closed.
		g.Player.Tap("Element_2");
		Assert.False(ScriptHandler.Instance.missionsMode.missionTable.activeSelf);
	}

	[Fact]
	public void SavedStarsComeBackAfterARestartAndOpenTheNextCategory()
	{
		using TestGame g = SignedIn();
		// LoadMissionBlock fills mCatDat first, so the writes that follow have arrays to land in.
		// The last category, index 19, holds only 5 levels.
		PlayerPrefsManager.LoadMissionBlock();
		Assert.Equal(5, MissionClass.mCatDat[19].mRawDat.Length);
		// Three stars on all 15 levels give 45. That turns card 0 into replay on the yellow block
		// and opens card 1.
		for (int level = 1; level <= 15; level++)
		{
			Stars(0, level, 3);
		}
		MissionClass.mCatDat[0].runsPerCat = 321;
		PlayerPrefsManager.SaveMissionBlock();
		g.Restart();
		UserProfile.PlayerName = "Ann";
		g.Player.Tap("MissionsMode");
		Assert.Equal(45, MissionClass.mCatDat[0].starsPerCat);
		Assert.Equal("321", Category(0).runsTxt.text);
		Assert.Equal("replay", Category(0).buttonIcon.spriteName);
		Assert.Equal("m_yellowblock", Category(0).bgSprite.spriteName);
		Assert.Equal("play", Category(1).buttonIcon.spriteName);
	}

	[Fact]
	public void TheLastCategoryOpensByTheLastLevelBeforeIt()
	{
		using TestGame g = SignedIn();
		// A category opens once the previous category's level 15 has a star. Here card 17's level
		// 15 is starred, so card 18 plays. Card 17 stays locked because card 16 has no stars. Card
		// 19 waits until card 18's level 15, not its level 5, is starred.
		MissionClass.CurrentServerMissionCount = 20;
		PlayerPrefsManager.LoadMissionBlock();
		Stars(18, 5, 1);
		Stars(17, 15, 1);
		g.Player.Tap("MissionsMode");
		Assert.Equal("LOCK", Category(19).buttonIcon.spriteName);
		Assert.Equal("play", Category(18).buttonIcon.spriteName);
		Assert.Equal("LOCK", Category(17).buttonIcon.spriteName);
		// Leaving and reopening the page rebuilds the cards from the saved stars.
		g.Player.Tap("MissionsBack");
		Stars(18, 15, 1);
		g.Player.Tap("MissionsMode");
		Assert.Equal("play", Category(19).buttonIcon.spriteName);
	}

	[Fact]
	public void LevelsLockUntilTheLevelBeforeHasAStar()
	{
		using TestGame g = SignedIn();
		PlayerPrefsManager.LoadMissionBlock();
		// Two stars on level 1 light its second star and open level 2, which has no stars and
		// shows ORANGER. Level 3 stays LOCK with its collider off, so tapping it loads nothing.
		Stars(0, 1, 2);
		g.Player.Tap("MissionsMode");
		g.Player.Tap("Element_1");
		Assert.True(Level(2).starGO[1].activeSelf == false && Level(1).starGO[1].activeSelf);
		Assert.Equal("ORANGER", Level(2).logo.spriteName);
		Assert.Equal("LOCK", Level(3).logo.spriteName);
		Assert.False(Level(3).GetComponent<Collider>().enabled);
		g.Player.Tap("Level_3");
		Assert.Equal("MainMenu", Application.loadedLevelName);

		// The first Back goes from the level table to the category scroll. The second leaves the
		// page for the main menu, where an interstitial is shown.
		g.Player.Tap("MissionsBack");
		Assert.True(ScriptHandler.Instance.missionsMode.catScroll.gameObject.activeSelf);
		Assert.Equal("missionspage", CONTROLLER.CurrentPage);
		g.Player.Tap("MissionsBack");
		Assert.False(ScriptHandler.Instance.missionsMode.gameObject.activeSelf);
		Assert.Equal("mainmenupage", CONTROLLER.CurrentPage);
		Assert.Contains("MoPub: interstitial shown", Engine.Log);
	}

	[Fact]
	public void ALevelStartsItsMissionOnTheGroundOfTheGender()
	{
		using TestGame g = SignedIn();
		PlayerPrefsManager.LoadMissionBlock();
		// A star on level 15 of category 0 opens category 1, and a star on category 1's level 1
		// opens its level 2. With selectedGender true, that level loads Ground_F and sets catVal
		// and tierVal to 2 (both counted from 1), along with the level's target, overs and
		// wickets. It also counts one started round.
		Stars(0, 15, 1);
		Stars(1, 1, 1);
		SettingsPrefs.selectedGender = true;
		g.Player.Tap("MissionsMode");
		g.Player.Tap("Element_2");
		g.Player.Tap("Level_2");
		Assert.Equal("Ground_F", Application.loadedLevelName);
		Assert.Equal("missionsmode", CONTROLLER.gameMode);
		Assert.Equal(2, MissionClass.catVal);
		Assert.Equal(2, MissionClass.tierVal);
		Assert.Equal(17, MissionClass.targetScoreLeft);
		Assert.Equal(2, CONTROLLER.totalOvers);
		Assert.Equal(3, CONTROLLER.totalWickets);
		Assert.Equal(1, FrustrationSystem.instance.roundsStarted);
	}

	[Fact]
	public void ALevelWaitsForDownloadedAssets()
	{
		using TestGame g = SignedIn();
		// When assetDownloaded is 1 and the asset manager is not ready, the game stays in MainMenu
		// and sets waitinForGame instead of loading the level.
		UserProfile.assetDownloaded = 1;
		AssetManager.instance.assetReady = false;
		g.Player.Tap("MissionsMode");
		g.Player.Tap("Element_1");
		g.Player.Tap("Level_1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(AssetManager.instance.waitinForGame);
	}

	[Fact]
	public void EndlessLoadsTheSavedScoreAndTheGround()
	{
		using TestGame g = SignedIn();
		// Endless reads its top score from the EndlessModeTopScore key when it starts.
		PlayerPrefs.SetInt("EndlessModeTopScore", 77);
		g.Player.Tap("EndlessMode");
		Assert.Equal(77, UserProfile.EndlessModeTopScore);
		Assert.Equal("endlessmode", CONTROLLER.gameMode);
		Assert.Equal("Ground_M", Application.loadedLevelName);
	}
}
