/*
 * Keeps mission progress as static state. MissionClass holds the current mission and the targets
 * still left. mCatData nests one MCatData per category, and each has an MRawData array of
 * per-mission star counts.
 */
using UnityEngine;

public class MissionClass
{

	public static int CurrentServerMissionCount = 2;//===BAT+Attack Missions Count ==
	
	public static string currentMID;
	public static int cLength = 20;
	public static int catVal = 0;
	public static int tierVal = 0;
	
	public static int targetScoreLeft = 0;
	public static int targetLeft_1 = 0;
	public static int targetLeft_2 = 0;
	
	public static string targetTxt = string.Empty;
	
	public static MCatData[] mCatDat;
	public static bool missionAcc = false;
}

public class MCatData
{
	public int runsPerCat;
	public int starsPerCat;
	public MRawData[] mRawDat;
}

public class MRawData
{
	public int lastAcqStars;
	public int starsPerMission;
}
