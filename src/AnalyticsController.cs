// Stand-in for the analytics service behind these calls: there is no service here, so each event
// and screen is written to the log.
using UnityEngine;

/// <summary>
/// The game's events (menu links, mission and endless results) and screens.
/// </summary>
public class AnalyticsController
{
	public static void LogEvent(string category, string action)
	{
		Debug.Log("Analytics: event " + category + " " + action);
	}

	public static void LogScreen(string screen)
	{
		Debug.Log("Analytics: screen " + screen);
	}
}
