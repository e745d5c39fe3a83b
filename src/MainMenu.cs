/*
 * Main menu header: shows the player name or a log-in prompt, shows the coin total, and handles a
 * tap on the name. A tap clears the navigation history and, when no player name is stored, checks
 * the network before opening the online syncing screen or a no-internet popup. ShowMe toggles the
 * menu and refreshes both labels each time, and starts the online-sync check when shown.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{
    public UILabel Username;
    public UILabel Coins;
    public GameObject lockedCustomisation;
    public GameObject unlockedCustomisation;

    public void SetUsername()
    {
        if (UserProfile.PlayerName == string.Empty)
        {
			Username.text = "Log In...";
        }
        else
        {
            Username.text = UserProfile.PlayerName;
        }

    }

    public void SetCoins()
    {
        Coins.text = CONTROLLER.NumberSystem(UserProfile.Coins);
    }

    public void UsernameOnClick()
    {
		// Empties the back-navigation list and flags it as cleared, whether or not a login
		// follows.
		NavigationBack.instance.pageList.RemoveRange(0,NavigationBack.instance.pageList.Count);
		NavigationBack.instance.listCleared=true;
        if (UserProfile.PlayerName == string.Empty)
        {
			StartCoroutine(CheckNetworkAndInvokeOnlineSyncing());
        }
    }

    public IEnumerator CheckNetworkAndInvokeOnlineSyncing()
    {
        ScriptHandler.Instance.ShowLoadingScreen();
        yield return StartCoroutine(NetworkManager.Instance.CheckInternetConnection());
		ScriptHandler.Instance.HideLoadingScreen ();
        if (NetworkManager.Instance.IsNetworkConnected)
        {
            NGUITools.AddChild(ScriptHandler.Instance.UiRoot, ScriptHandler.Instance.OnlineSyncingPrefab);
        }
        else
        {
			ScriptHandler.Instance.ShowNoInternetPopup();
        }
    }

	/// <summary>
	/// Syncs to the server before clearing the local profile. Without a connection nothing is
	/// cleared and a failure popup is shown.
	/// </summary>
	public IEnumerator SyncUserDataBeforeClearing()
	{
		ScriptHandler.Instance.ShowLoadingScreen();
		yield return StartCoroutine(NetworkManager.Instance.CheckInternetConnection());
		if (NetworkManager.Instance.IsNetworkConnected)
		{
			yield return StartCoroutine(PHPManager.Instance.UserSync());
			UserProfile.ClearUserProfile();
			ScriptHandler.Instance.ShowDisableOnlineSyncPopup();
		}
		else
		{
			ScriptHandler.Instance.ShowDisableOnlineSyncFailedPopup();
		}
		ScriptHandler.Instance.HideLoadingScreen ();
	}



    #region ShowAndHide

    public void ShowMe(bool isTrue)
    {
        NGUITools.SetActive(this.gameObject, isTrue);
        if (isTrue == true)
        {

            // Restores the system sleep timeout while the menu is open.
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            StartCoroutine(ScriptHandler.Instance.CheckOnlineSyncing());
        }
        SetUsername();
        SetCoins();
    }
    #endregion
}
