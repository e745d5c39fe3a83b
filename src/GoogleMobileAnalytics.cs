// Stand-in for the Google Analytics service behind this component: there is no service here, so
// each event is written to the log.
using UnityEngine;

/// <summary>
/// Sends the game's analytics events (in-house ad impressions and clicks, the contest's end).
/// </summary>
public class GoogleMobileAnalytics : MonoBehaviour
{
	public static GoogleMobileAnalytics instance;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	public void LogEvent(string category, string action, string label)
	{
		Debug.Log("Analytics: event " + category + " " + action + " " + label);
	}

	public void LogContest(string trackingId, string category, string action, string label)
	{
		Debug.Log("Analytics: " + trackingId + " event " + category + " " + action + " " + label);
	}
}
