/*
 * Shows the loading screen, then asynchronously loads one of two ground scenes for endless mode.
 */
using UnityEngine;

public class EndlessModeScript : MonoBehaviour {
	public static EndlessModeScript Instance;

	void Start ()
	{
		if (Instance == null) {
			Instance = this;
		}
	}

	public void ShoeEndlessMode()
	{
		ScriptHandler.Instance.ShowLoadingScreen();


		// A false selectedGender loads "Ground_M"; true loads "Ground_F".
		if(!SettingsPrefs.selectedGender)
		{
			Application.LoadLevelAsync("Ground_M");
		}
		else{
			Application.LoadLevelAsync("Ground_F");
		}

	}
}
