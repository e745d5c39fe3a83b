using UnityEngine;

/// <summary>
/// The settings page (ScriptHandler.SettingsPrefab).
/// </summary>
public class Settings : MonoBehaviour
{
	/// <summary>
	/// The log-out button: the main menu syncs the profile, then clears it. It runs on the main
	/// menu, so closing this page does not stop it.
	/// </summary>
	public void LogOut()
	{
		MainMenu menu = ScriptHandler.Instance.mainMenu;
		menu.StartCoroutine(menu.SyncUserDataBeforeClearing());
	}

	/// <summary>The page's close button: the page goes and the main menu is as it was.</summary>
	public void ClosePage()
	{
		NGUITools.Destroy(gameObject);
	}
}
