/*
 * Holds the signed-in player's profile as static state: identity, coin balances, endless-mode
 * scores, multiplayer and environment-mission counters, and leaderboard rows. ClearUserProfile
 * resets the profile, refreshes the main menu, zeroes both characters' customisation, deletes one
 * persisted file if it exists, and then saves through PlayerPrefsManager.
 */
using System.Collections.Generic;
using UnityEngine;


public class UserProfile
{
	public static bool is_ads_removed = false;

	public static int PlayerId = 0;
	public static string PlayerName = string.Empty;
	public static string PlayerEmailId;
	public static string PlayerPasscode;

	public static bool ShowCloudSync = true;
	public static bool OnlineSyncingState = false;

	public static int Coins;
	public static int SpentCoins;
	public static int EarnedCoins;

	// Endless Mode
	public static int EndlessModeTopScore;
	public static int EndlessModeOnlineScore;
	public static LeaderboardScore myLeaderboardScore;
	public static bool isEndlessModeScoreSynced = true;

	// Multiplayer
	public static bool isInMultiplayer = false;
	public static int MultiplayerMatchCountInThisSession = 0;
	public static int MultiplayerMatchMultiplyer = 2;

	// Environment Mission
	public static int EM_Ones = 0;
	public static int EM_Twos = 0;
	public static int EM_Threes = 0;
	public static int EM_Fours = 0;
	public static int EM_Sixes = 0;
	public static int[] EM_Coins = new int[]{1,2,3,6,8};

	public static int ExtraWicketCoins = 500;
	public static int ExtraWicketCount = 0;

	public static List<LeaderboardScore> leaderboardScore = new List<LeaderboardScore>();

	/// <summary>
	/// Fields are cleared before the menu refresh, ResetToDefault and the saves run, so any of
	/// those that read these statics see the reset values. PlayerPasscode, is_ads_removed, the EM_
	/// counters, ExtraWicketCount and the session and ad counters are left unchanged.
	/// </summary>
	public static void ClearUserProfile () {
		UserProfile.PlayerId = 0;
		UserProfile.PlayerName = string.Empty;
		PlayerEmailId = string.Empty;
		UserProfile.ShowCloudSync = true;
		UserProfile.OnlineSyncingState = false;
		UserProfile.Coins = 0;
		UserProfile.SpentCoins = 0;
		UserProfile.EarnedCoins = 0;
		UserProfile.EndlessModeTopScore = 0;
		EndlessModeOnlineScore = 0;
		UserProfile.isEndlessModeScoreSynced = true;
		// A new list replaces the old one rather than Clear(), so any other reference to the
		// previous list keeps its entries.
		UserProfile.leaderboardScore = new List<LeaderboardScore> ();
		// Multiplayer
		UserProfile.isInMultiplayer = false;

		// ScriptHandler.Instance and its mainMenu must be non-null here; otherwise a
		// NullReferenceException stops the method before customisation is reset or anything is
		// saved.
		ScriptHandler.Instance.mainMenu.SetCoins ();
		ScriptHandler.Instance.mainMenu.SetUsername ();


		// Customisation Reset
		M_Character.headVal=0;
		M_Character.jerseyVal=0;
		M_Character.pantVal=0;
		M_Character.l_ForeArm=0;
		M_Character.r_ForeArm=0;
		M_Character.padsSwatch=0;
		M_Character.sPad=0;
		M_Character.nLace=0;
		M_Character.band=0;
		M_Character.bLet=0;
		M_Character.eRing=0;
		M_Character.hair=0;
		M_Character.helmet=0;
		M_Character.glass=0;
		
		F_Character.headVal=0;
		F_Character.jerseyVal=0;
		F_Character.pantVal=0;
		F_Character.l_ForeArm=0;
		F_Character.r_ForeArm=0;
		F_Character.padsSwatch=0;
		F_Character.sPad=0;
		F_Character.nLace=0;
		F_Character.band=0;
		F_Character.bLet=0;
		F_Character.eRing=0;
		F_Character.hair=0;
		F_Character.helmet=0;
		F_Character.glass=0;
		
		ScriptHandler.Instance.customisationPage.ResetToDefault();
		
		if(System.IO.File.Exists(Application.persistentDataPath+"/cl.dll"))// For Asset 
		{
			System.IO.File.Delete(Application.persistentDataPath+"/cl.dll");
		}
		
		PlayerPrefsManager.SaveCustomisedContent();// For asset update
		PlayerPrefsManager.SaveUserProfile();
	}

	public static int InGameInterstitialAdCount = 0;

	public static int assetDownloaded = 0;
	public static int assetHD = 0;
}
