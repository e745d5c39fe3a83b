using UnityEngine;

/// <summary>
/// Shared state of the current page and the current match.
/// </summary>
public class CONTROLLER
{
	public static string CurrentPage = string.Empty;
	public static string tempCurrentPage = string.Empty;
	public static bool canPressBackBtn = true;
	public static bool tempCanPressBackBtn = true;

	public static string gameMode = string.Empty;
	public static int currentMatchScores = 0;
	public static int currentMatchBalls = 0;
	public static int currentMatchWickets = 0;
	public static int totalOvers = 2;
	public static int totalWickets = 3;
	public static int TargetToChase = 0;
	public static string[] ballUpdate = new string[6];

	public static float xOffSet = 0f;
	public static string BatsmanHand = "right";
	public static string networkConnectedTo = string.Empty;
	public static string DebugStr = string.Empty;

	// A screen at SHOWPOS is shown; HIDEPOS lies off screen.
	public static Vector3 HIDEPOS = new Vector3(5000f, 0f, 0f);
	public static Vector3 SHOWPOS = new Vector3(0f, 0f, 0f);

	/// <summary>
	/// Groups the digits in threes for display, e.g. 12345 gives "12,345".
	/// </summary>
	public static string NumberSystem(int value)
	{
		return value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
	}
}
