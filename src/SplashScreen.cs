using UnityEngine;

/// <summary>
/// The start scene's script: loads the saved profile, settings and outfit, then the main menu.
/// </summary>
public class SplashScreen : MonoBehaviour
{
	void Start()
	{
		PlayerPrefsManager.LoadUserProfile();
		PlayerPrefsManager.LoadSettings();
		PlayerPrefsManager.LoadCustomisedContent();
		Application.LoadLevelAsync("MainMenu");
	}
}
