/*
 * Holds the server-driven settings as static fields, so every value is shared across the whole app
 * and lasts for the process unless code assigns it. These cover update prompts, maintenance, ad
 * types and rewards, and in-house ad lists. AdStatus holds per-screen switches, mostly paired as
 * open and exit, that gate an ad when a screen is entered or left. Each InHouseAds entry keeps an
 * ad's descriptive strings together with a Texture2D for its image.
 */
using System.Collections.Generic;
using UnityEngine;

public class AppUpdate
{
	/// <summary>
	/// Starts at -1 rather than 0, so it stays below any non-negative version number until it is
	/// replaced.
	/// </summary>
	public static int LatestVersion = -1;
	public static string AppUpdateTitle = string.Empty;
	public static string AppUpdateContent = string.Empty;
	public static string AppUpdateUri = string.Empty;
	/// <summary>
	/// Defaults to true, so play is allowed unless something sets this to false.
	/// </summary>
	public static bool CanUserPlay = true;
	public static int AppUpdatePopupCount = 0;
}

public class ServerStatus
{
	public static bool IsMaintenance = false;// true == on
	public static int AdTypeMenu = 3;
	public static int AdTypeGround = 3;
	public static int InGameOverGroundState = 1;
	public static int EarnFreeCoinsReward = 250;

	/// <summary>
	/// The arrays have fixed sizes, two main-menu slots and three ground slots; an index past these
	/// throws IndexOutOfRangeException.
	/// </summary>
	public static string[] MainMenuAdType = new string[2];
	public static string[] GroundAdsType = new string[3];

	/// <summary>
	/// Both lists start empty rather than null, so callers can loop over them or Add to them
	/// without a null check.
	/// </summary>
	public static List<InHouseAds> InHouseAds = new List<InHouseAds>();
	public static List<InHouseAds> GroundAds = new List<InHouseAds>();

	public static bool CanShowMainMenuAds = false;

	public static bool EndlessBanner = false;
	public static bool ContestBanner = false;
	public static bool ContestFullScreen = false;
}

public class AdStatus
{
	/// <summary>
	/// Defaults differ from screen to screen: for example, Customisation open is false while its
	/// exit is true, and CStore open is true while its exit is false.
	/// </summary>
	public static bool mainMenu_Exit = true;
	public static bool mainMenu_Leaderboard_Open = true;
	public static bool mainMenu_Leaderboard_Exit = true;
	public static bool mainMenu_Store_Open = true;
	public static bool mainMenu_Store_Exit = true;
	public static bool mainMenu_RandS_Open = true;
	public static bool mainMenu_RandS_Exit = true;
	public static bool mainMenu_Settings_Open = true;
	public static bool mainMenu_Settings_Exit = true;
	public static bool mainMenu_Help_Open = true;
	public static bool mainMenu_Help_Exit = true;
	public static bool mainMenu_About_Open = true;
	public static bool mainMenu_About_Exit = true;
	public static bool mainMenu_MCat_Open = true;
	public static bool mainMenu_MCat_Exit = true;
	public static bool mainMenu_MSel_Open = true;
	public static bool mainMenu_MSel_Exit = true;
	public static bool mainMenu_Customisation_Open = false;
	public static bool mainMenu_Customisation_Exit = true;
	public static bool mainMenu_CStore_Open = true;
	public static bool mainMenu_CStore_Exit = false;
	public static bool mainMenu_Multiplayer_Open = true;
	public static bool mainMenu_Multiplayer_Exit = true;
	public static bool mainMenu_Multi_Room_Open = true;
	public static bool mainMenu_Multi_Room_Exit = false;
	public static bool mainMenu_Multi_Overs_Open = true;
	public static bool mainMenu_Multi_Overs_Exit = false;
	public static bool mainMenu_Multi_CorJ_Open = true;
	public static bool mainMenu_Multi_CorJ_Exit = false;
	public static bool mainMenu_Multi_Join_Open = true;
	public static bool mainMenu_Multi_Join_Exit = false;
	public static bool mainMenu_Multi_Lobby_Open = false;
	public static bool mainMenu_Multi_Lobby_Exit = false;
	
	/// <summary>
	/// The mission and endless groups use the same start, pause and game-over pattern. In these two
	/// groups only missions_GameOver and the two pause-exit flags default to true.
	/// </summary>
	public static bool missions_Start = false;
	public static bool missions_Pause = false;
	public static bool missions_Pause_Restart = false;
	public static bool missions_Pause_Exit = true;
	public static bool missions_GameOver = true;
	public static bool missions_GameOver_Restart = false;
	public static bool missions_GameOver_Exit = false;
	public static bool missions_GameOver_NM = false;
	
	public static bool endless_Start = false;
	public static bool endless_Pause = false;
	public static bool endless_Pause_Restart = false;
	public static bool endless_Pause_Exit = true;
	public static bool endless_GameOver = false;
	public static bool endless_GameOver_Restart = false;
	public static bool endless_GameOver_Exit = false;
	/// <summary>
	/// This is an int count, unlike the bool switches around it, and defaults to 2.
	/// </summary>
	public static int endless_adOnOvers = 2;

	public static string pageFrom = string.Empty;

	public static bool isInterstitialLoaded = false;
}

public class InHouseAds
{
	public string IMG;
	public string URL;
	public string NAME;
	public string CODE;
	/// <summary>
	/// VERSION is the only int descriptor; IMAGE holds a Texture2D, separate from the IMG string.
	/// </summary>
	public int VERSION;
	public Texture2D IMAGE;
}
