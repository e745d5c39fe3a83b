/*
 * Static methods that copy the static fields of UserProfile, SettingsPrefs, M_Character,
 * F_Character and MissionClass to PlayerPrefs keys and back. Loading reads with defaults, so a
 * first run gets zeros, or 1 for the sound settings and the sign-in offer. The save methods call
 * PlayerPrefs.Save to write to disk; the load methods only read. List values are comma-joined and
 * read back through ReadInts, which gives a fixed-length array, so missing or short entries load
 * as zeros.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Saves and loads the player's profile, settings, outfit, endless score and mission progress.
/// </summary>
public class PlayerPrefsManager
{
	public static void SaveUserProfile()
	{
		PlayerPrefs.SetInt("PlayerId", UserProfile.PlayerId);
		PlayerPrefs.SetString("PlayerName", UserProfile.PlayerName);
		// A null e-mail is stored as empty, so LoadUserProfile reads back an empty string either
		// way.
		PlayerPrefs.SetString("PlayerEmailId", UserProfile.PlayerEmailId ?? string.Empty);
		PlayerPrefs.SetInt("ShowCloudSync", UserProfile.ShowCloudSync ? 1 : 0);
		PlayerPrefs.SetInt("assetDownloaded", UserProfile.assetDownloaded);
		PlayerPrefs.SetInt("assetHD", UserProfile.assetHD);
		// SaveCoins and SaveEndlessModeScore each call PlayerPrefs.Save, which also writes the
		// profile keys set above to disk; this method has no Save of its own.
		SaveCoins();
		SaveEndlessModeScore();
	}

	public static void LoadUserProfile()
	{
		UserProfile.PlayerId = PlayerPrefs.GetInt("PlayerId", 0);
		UserProfile.PlayerName = PlayerPrefs.GetString("PlayerName", string.Empty);
		UserProfile.PlayerEmailId = PlayerPrefs.GetString("PlayerEmailId", string.Empty);
		// Defaults to 1, so the sign-in dialog is offered until OnlineSyncing.Later stores 0.
		UserProfile.ShowCloudSync = PlayerPrefs.GetInt("ShowCloudSync", 1) == 1;
		UserProfile.assetDownloaded = PlayerPrefs.GetInt("assetDownloaded", 0);
		UserProfile.assetHD = PlayerPrefs.GetInt("assetHD", 0);
		// The coin keys are read here directly, using the same names that SaveCoins writes.
		UserProfile.Coins = PlayerPrefs.GetInt("Coins", 0);
		UserProfile.SpentCoins = PlayerPrefs.GetInt("SpentCoins", 0);
		UserProfile.EarnedCoins = PlayerPrefs.GetInt("EarnedCoins", 0);
		LoadEndlessModeScore();
	}

	public static void SaveCoins()
	{
		PlayerPrefs.SetInt("Coins", UserProfile.Coins);
		PlayerPrefs.SetInt("SpentCoins", UserProfile.SpentCoins);
		PlayerPrefs.SetInt("EarnedCoins", UserProfile.EarnedCoins);
		PlayerPrefs.Save();
	}

	public static void SaveSettings()
	{
		PlayerPrefs.SetInt("sfxState", SettingsPrefs.sfxState ? 1 : 0);
		PlayerPrefs.SetInt("musicState", SettingsPrefs.musicState ? 1 : 0);
		// The gender goes through ObscuredPrefs, not PlayerPrefs, so it must be read back with
		// ObscuredPrefs, as LoadSettings does.
		ObscuredPrefs.SetInt("selectedGender", SettingsPrefs.selectedGender ? 1 : 0);
		PlayerPrefs.Save();
	}

	public static void LoadSettings()
	{
		SettingsPrefs.sfxState = PlayerPrefs.GetInt("sfxState", 1) == 1;
		SettingsPrefs.musicState = PlayerPrefs.GetInt("musicState", 1) == 1;
		SettingsPrefs.selectedGender = ObscuredPrefs.GetInt("selectedGender", 0) == 1;
	}

	public static void SaveEndlessModeScore()
	{
		PlayerPrefs.SetInt("EndlessModeTopScore", UserProfile.EndlessModeTopScore);
		PlayerPrefs.SetInt("EndlessModeOnlineScore", UserProfile.EndlessModeOnlineScore);
		PlayerPrefs.Save();
	}

	public static void LoadEndlessModeScore()
	{
		UserProfile.EndlessModeTopScore = PlayerPrefs.GetInt("EndlessModeTopScore", 0);
		UserProfile.EndlessModeOnlineScore = PlayerPrefs.GetInt("EndlessModeOnlineScore", 0);
	}

	public static void SaveMultiplayerCount()
	{
		PlayerPrefs.SetInt("MultiplayerCount", UserProfile.MultiplayerMatchCountInThisSession);
		PlayerPrefs.Save();
	}

	public static void SaveCustomisedContent()
	{
		// The fourteen parts are saved in a fixed order, and LoadCustomisedContent reads them back
		// by position, so both lists must keep the same order.
		PlayerPrefs.SetString("M_Character", string.Join(",", new int[] { M_Character.headVal, M_Character.jerseyVal, M_Character.pantVal,
			M_Character.l_ForeArm, M_Character.r_ForeArm, M_Character.padsSwatch, M_Character.sPad, M_Character.nLace,
			M_Character.band, M_Character.bLet, M_Character.eRing, M_Character.hair, M_Character.helmet, M_Character.glass }));
		PlayerPrefs.SetString("F_Character", string.Join(",", new int[] { F_Character.headVal, F_Character.jerseyVal, F_Character.pantVal,
			F_Character.l_ForeArm, F_Character.r_ForeArm, F_Character.padsSwatch, F_Character.sPad, F_Character.nLace,
			F_Character.band, F_Character.bLet, F_Character.eRing, F_Character.hair, F_Character.helmet, F_Character.glass }));
		PlayerPrefs.Save();
	}

	public static void LoadCustomisedContent()
	{
		// A missing key gives an empty string, which ReadInts turns into fourteen zeros.
		int[] m = ReadInts(PlayerPrefs.GetString("M_Character", string.Empty), 14);
		M_Character.headVal = m[0]; M_Character.jerseyVal = m[1]; M_Character.pantVal = m[2];
		M_Character.l_ForeArm = m[3]; M_Character.r_ForeArm = m[4]; M_Character.padsSwatch = m[5];
		M_Character.sPad = m[6]; M_Character.nLace = m[7]; M_Character.band = m[8]; M_Character.bLet = m[9];
		M_Character.eRing = m[10]; M_Character.hair = m[11]; M_Character.helmet = m[12]; M_Character.glass = m[13];
		int[] f = ReadInts(PlayerPrefs.GetString("F_Character", string.Empty), 14);
		F_Character.headVal = f[0]; F_Character.jerseyVal = f[1]; F_Character.pantVal = f[2];
		F_Character.l_ForeArm = f[3]; F_Character.r_ForeArm = f[4]; F_Character.padsSwatch = f[5];
		F_Character.sPad = f[6]; F_Character.nLace = f[7]; F_Character.band = f[8]; F_Character.bLet = f[9];
		F_Character.eRing = f[10]; F_Character.hair = f[11]; F_Character.helmet = f[12]; F_Character.glass = f[13];
	}

	/// <summary>
	/// Each category is saved as "runs|stars,stars,..." under "MissionBlock" and its number.
	/// </summary>
	public static void SaveMissionBlock()
	{
		for (int i = 0; i < MissionClass.mCatDat.Length; i++)
		{
			MCatData cat = MissionClass.mCatDat[i];
			string[] stars = new string[cat.mRawDat.Length];
			for (int j = 0; j < stars.Length; j++)
			{
				stars[j] = string.Empty + cat.mRawDat[j].starsPerMission;
			}
			// For example, 42 runs with missions of 3, 2 and 0 stars are saved as "42|3,2,0".
			PlayerPrefs.SetString("MissionBlock" + i, cat.runsPerCat + "|" + string.Join(",", stars));
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Builds MissionClass.mCatDat: cLength categories of 15 missions, the last of 5, each
	/// category's stars summed.
	/// </summary>
	public static void LoadMissionBlock()
	{
		MissionClass.mCatDat = new MCatData[MissionClass.cLength];
		for (int i = 0; i < MissionClass.cLength; i++)
		{
			int count = (i == MissionClass.cLength - 1) ? 5 : 15;
			// The default "0|" splits into "0" and "", so a category that was never saved loads
			// with 0 runs and all stars at 0.
			string[] saved = PlayerPrefs.GetString("MissionBlock" + i, "0|").Split('|');
			// Extra saved stars beyond count are dropped, and missing ones load as 0.
			int[] stars = ReadInts(saved[1], count);
			MCatData cat = new MCatData();
			cat.runsPerCat = ReadInts(saved[0], 1)[0];
			cat.mRawDat = new MRawData[count];
			for (int j = 0; j < count; j++)
			{
				cat.mRawDat[j] = new MRawData();
				cat.mRawDat[j].starsPerMission = stars[j];
				// lastAcqStars starts equal to the saved stars.
				cat.mRawDat[j].lastAcqStars = stars[j];
				cat.starsPerCat += stars[j];
			}
			MissionClass.mCatDat[i] = cat;
		}
	}

	private static int[] ReadInts(string text, int count)
	{
		// Positions that the text does not fill stay 0.
		int[] values = new int[count];
		string[] parts = text.Split(',');
		for (int i = 0; i < count && i < parts.Length; i++)
		{
			// A failed parse sets the value to 0, so "5,x" with a count of 3 gives [5, 0, 0].
			int.TryParse(parts[i], out values[i]);
		}
		return values;
	}
}
