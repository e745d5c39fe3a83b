using UnityEngine;

/// <summary>
/// The sign-in dialog (its inputs and the Sync and Later buttons) and the settings page's log-out
/// button.
/// </summary>
public static partial class Scenes
{
	static partial void BuildSignIn(ScriptHandler sh)
	{
		sh.OnlineSyncingPrefab = ActiveTemplate(Prefab("OnlineSyncing"));
		OnlineSyncing dialog = sh.OnlineSyncingPrefab.AddComponent<OnlineSyncing>();
		Fill(dialog);
		dialog.nameInput.gameObject.name = "Name";
		dialog.emailInput.gameObject.name = "Email";
		Label(sh.OnlineSyncingPrefab, "SignInTitle", "SIGN IN");
		Button(sh.OnlineSyncingPrefab, "Sync", dialog, "Sync");
		Button(sh.OnlineSyncingPrefab, "Later", dialog, "Later");
		Label(sh.SettingsPrefab, "SettingsTitle", "SETTINGS");
		Button(sh.SettingsPrefab, "LogOut", sh.SettingsPrefab.GetComponent<Settings>(), "LogOut");
	}
}
