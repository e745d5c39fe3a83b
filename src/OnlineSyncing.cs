using System.Collections;
using UnityEngine;

/// <summary>
/// The sign-in dialog (ScriptHandler.OnlineSyncingPrefab): a name and an e-mail sign the player in
/// at the server, which keeps the profile online.
/// </summary>
public class OnlineSyncing : MonoBehaviour
{
	public UIInput nameInput;
	public UIInput emailInput;
	public UILabel messageLabel;

	/// <summary>
	/// The Sync button: a name is needed; signed in, the profile is saved, the main menu shows the
	/// name and coins and the dialog closes.
	/// </summary>
	public void Sync()
	{
		if (nameInput.value.Trim() == string.Empty)
		{
			messageLabel.text = "Please enter your name.";
			return;
		}
		StartCoroutine(SignIn());
	}

	IEnumerator SignIn()
	{
		messageLabel.text = string.Empty;
		ScriptHandler.Instance.ShowLoadingScreen();
		yield return StartCoroutine(PHPManager.Instance.SignIn(nameInput.value.Trim(), emailInput.value.Trim()));
		ScriptHandler.Instance.HideLoadingScreen();
		if (PHPManager.Instance.lastError != string.Empty)
		{
			messageLabel.text = "Could not sign in. Please try again.";
			yield break;
		}
		PlayerPrefsManager.SaveUserProfile();
		ScriptHandler.Instance.mainMenu.SetUsername();
		ScriptHandler.Instance.mainMenu.SetCoins();
		Destroy(gameObject);
	}

	/// <summary>
	/// The Later button: closes the dialog, and the main menu stops offering it.
	/// </summary>
	public void Later()
	{
		UserProfile.ShowCloudSync = false;
		PlayerPrefsManager.SaveUserProfile();
		Destroy(gameObject);
	}
}
