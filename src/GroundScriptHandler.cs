using UnityEngine;

/// <summary>
/// The ground scene's loading screen and popups, as ScriptHandler keeps the main menu's.
/// </summary>
public class GroundScriptHandler : MonoBehaviour
{
	public static GroundScriptHandler Instance;

	public GameObject loadingScreen;

	public GameObject greedyAd;

	public GameObject noInternetPopup;

	public GameObject notSignedInPopup;

	public GameObject serverDisconnectedPopup;

	void Awake()
	{
		Instance = this;
	}

	public void ShowLoadingScreen()
	{
		// One saved slot, as in ScriptHandler: Show and Hide go in pairs.
		CONTROLLER.tempCanPressBackBtn = CONTROLLER.canPressBackBtn;
		CONTROLLER.canPressBackBtn = false;
		NGUITools.SetActive(loadingScreen, true);
	}

	public void HideLoadingScreen()
	{
		CONTROLLER.canPressBackBtn = CONTROLLER.tempCanPressBackBtn;
		NGUITools.SetActive(loadingScreen, false);
	}

	public void ShowNoInternetPopup()
	{
		CONTROLLER.tempCurrentPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = "NoInternetPopUp";
		NGUITools.SetActive(noInternetPopup, true);
	}

	/// <summary>
	/// The game over hid its player for the popup; closing brings it back with its buttons.
	/// </summary>
	public void HideNoInternetPopup()
	{
		CONTROLLER.CurrentPage = CONTROLLER.tempCurrentPage;
		NGUITools.SetActive(noInternetPopup, false);
		if (CONTROLLER.CurrentPage == "gameoverpage")
		{
			GameOverScreen.instance.EnableCamera();
		}
	}

	public void ShowNotSignedIn()
	{
		CONTROLLER.tempCurrentPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = "NotSignedIn";
		NGUITools.SetActive(notSignedInPopup, true);
	}

	public void HideNotSignedIn()
	{
		CONTROLLER.CurrentPage = CONTROLLER.tempCurrentPage;
		NGUITools.SetActive(notSignedInPopup, false);
		if (CONTROLLER.CurrentPage == "gameoverpage")
		{
			GameOverScreen.instance.EnableCamera();
		}
	}

	public void ShowServerDisconnectedPopup()
	{
		CONTROLLER.tempCurrentPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = string.Empty;
		NGUITools.SetActive(serverDisconnectedPopup, true);
	}

	public void HideServerDisconnectedPopup()
	{
		CONTROLLER.CurrentPage = CONTROLLER.tempCurrentPage;
		NGUITools.SetActive(serverDisconnectedPopup, false);
	}
}
