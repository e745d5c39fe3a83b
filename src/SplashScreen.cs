using System.Collections;
using UnityEngine;

/// <summary>
/// The start scene's script: loads the saved profile, settings and outfit, shows the splash while
/// the server's status and ads come (a few seconds at most), checks the connection for the menu's
/// ads, then loads the main menu.
/// </summary>
public class SplashScreen : MonoBehaviour
{
	public float maxWait = 3f;

	IEnumerator Start()
	{
		PlayerPrefsManager.LoadUserProfile();
		PlayerPrefsManager.LoadSettings();
		PlayerPrefsManager.LoadCustomisedContent();
		float end = Time.realtimeSinceStartup + maxWait;
		while (!ServerSettings.Instance._IsAdFetched && Time.realtimeSinceStartup < end)
		{
			yield return null;
		}
		yield return base.StartCoroutine(NetworkManager.Instance.CheckInternetConnection());
		Application.LoadLevelAsync("MainMenu");
	}
}
