/*
 * Runs the main-menu scene: it keeps one static instance, routes menu button presses by the
 * clicked object's name, and opens and closes pages and popups. Navigation state lives in
 * CONTROLLER's static fields. Most Show…Popup methods save CurrentPage into tempCurrentPage and
 * the matching Hide restores it, and ShowLoadingScreen/HideLoadingScreen save and restore
 * canPressBackBtn in the same way. Online features first run NetworkManager's connectivity
 * coroutine, then branch on IsNetworkConnected and fall back to the no-internet popup. While the
 * menu is shown, two self-restarting coroutines refresh the contest card and the free-coins video
 * button, and HideMainMenu stops both by name.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GreedyGame.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScriptHandler : MonoBehaviour
{
	/// <summary>
	/// Assigned only inside the first Start that finds it null. Later ScriptHandler objects never
	/// replace it, so it stays null until that first Start has run.
	/// </summary>
	public static ScriptHandler Instance
	{
		get
		{
			return ScriptHandler._instance;
		}
	}

	private void Start()
	{
		// Only the first ScriptHandler runs this one-time block: show the menu, sync the user,
		// upload a changed top score and maybe show the update popup. Any later Start still runs
		// the rematch and customisation checks below.
		if (ScriptHandler._instance == null)
		{
			ScriptHandler._instance = this;
			this.ShowMainMenu();
			base.StartCoroutine(PHPManager.Instance.UserSync());
			// The top score is uploaded only when the player has an id, the local best is nonzero
			// and the online copy differs. Example: PlayerId 7, online 120, local 150 → 150 is
			// sent.
			if (UserProfile.EndlessModeOnlineScore != UserProfile.EndlessModeTopScore && UserProfile.PlayerId != 0 && UserProfile.EndlessModeTopScore != 0)
			{
				base.StartCoroutine(PHPManager.Instance.SetLeaderboardScore(UserProfile.EndlessModeTopScore));
			}
			// The popup appears only while the counter is even, and showing it increments the
			// counter. Example: count 0 and a newer LatestVersion → popup shown and count becomes
			// 1, so this check stays false until the count is even again.
			if (AppUpdate.LatestVersion > AppInfo.VersionCode && AppUpdate.AppUpdatePopupCount % 2 == 0)
			{
				this.ShowGameUpdatePopup();
				AppUpdate.AppUpdatePopupCount++;
			}
		}
		// When roomType is 2, the menu is replaced by the multiplayer page and its rematch lobby.
		// LoadGroundScene resets roomType to -1, so this branch does not fire again on the next
		// Start.
		if (Multiplayer.roomType == 2)
		{
			this.HideMainMenu();
			this.ShowMultiplayerMode();
			this.multiplayerMode.OpenLobbyForRematch();
		}
		// Customisation stays locked while downloaded assets (assetDownloaded == 1) are not yet
		// ready. In every other case it is unlocked.
		if (UserProfile.assetDownloaded == 1 && !AssetManager.instance.assetReady)
		{
			this.BlockCustomisation(true);
		}
		else
		{
			this.BlockCustomisation(false);
		}
		// The device's own screen-sleep setting applies.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	/// <summary>
	/// Offers the online-sync prompt only to a nameless player with ShowCloudSync set, and only
	/// after the connectivity coroutine has finished and reported a connection. Otherwise it ends
	/// without showing anything.
	/// </summary>
	public IEnumerator CheckOnlineSyncing()
	{
		if (UserProfile.PlayerName == string.Empty && UserProfile.ShowCloudSync)
		{
			yield return base.StartCoroutine(NetworkManager.Instance.CheckInternetConnection());
			if (NetworkManager.Instance.IsNetworkConnected)
			{
				this.ShowOnelineSync();
			}
		}
		yield break;
	}

	/// <summary>
	/// Dispatches on UICamera.selectedObject's name, so the names of the scene's button GameObjects
	/// are the contract here. A renamed object silently stops matching its branch, and unmatched
	/// names do nothing.
	/// </summary>
	public void ButtonClicked()
	{
		string name = UICamera.selectedObject.name;
		this.pageString = string.Empty;
		// Every button except EarnCoins empties the back-navigation list and sets listCleared.
		// EarnCoins keeps the list because it only closes the rewarded popup.
		if (name != "EarnCoins")
		{
			NavigationBack.instance.pageList.RemoveRange(0, NavigationBack.instance.pageList.Count);
			NavigationBack.instance.listCleared = true;
		}
		if (name == "MissionsMode")
		{
			// A nameless player gets the sign-in warning instead of the mode. pageString records
			// which mode was asked for, so ContinueWithoutSigningIn can resume it.
			if (UserProfile.PlayerName == string.Empty)
			{
				this.pageString = "missions";
				CONTROLLER.CurrentPage = "SignInWarning";
				NGUITools.SetActive(this.signInWarningPopUp, true);
			}
			else
			{
				this.ShowMissionsMode();
			}
		}
		else if (name == "Multiplayer")
		{
			if (UserProfile.PlayerName == string.Empty)
			{
				this.pageString = "multiplayer";
			}
			// Multiplayer and Leaderboard check their gates in the same order: a required update
			// first, then server maintenance, then the connectivity coroutine.
			if (!AppUpdate.CanUserPlay)
			{
				this.ShowGameUpdatePopup();
				return;
			}
			if (ServerStatus.IsMaintenance)
			{
				this.ShowServerMaintenancePopup();
				return;
			}
			base.StartCoroutine(this.ConnectToMultiplayer());
		}
		else if (name == "EndlessMode")
		{
			if (UserProfile.PlayerName == string.Empty)
			{
				this.pageString = "endless";
				CONTROLLER.CurrentPage = "SignInWarning";
				NGUITools.SetActive(this.signInWarningPopUp, true);
			}
			else
			{
				PlayerPrefsManager.LoadEndlessModeScore();
				this.StartEndlessMode();
			}
		}
		else if (name == "Leaderboard")
		{
			if (!AppUpdate.CanUserPlay)
			{
				this.ShowGameUpdatePopup();
				return;
			}
			if (ServerStatus.IsMaintenance)
			{
				this.ShowServerMaintenancePopup();
				return;
			}
			base.StartCoroutine(this.ConnectToLeaderboard());
		}
		else if (name == "Store")
		{
			base.StartCoroutine(this.ConnectToStore());
		}
		else if (name == "RateAndShare")
		{
			// Each info panel is a fresh instance of its prefab under UiRoot, and back is enabled
			// before it appears. The component is kept in the matching script field.
			CONTROLLER.canPressBackBtn = true;
			this.randRScript = NGUITools.AddChild(this.UiRoot, this.RateReviewPrefab).GetComponent<RateAndReview>();
		}
		else if (name == "About")
		{
			CONTROLLER.canPressBackBtn = true;
			this.aboutScript = NGUITools.AddChild(this.UiRoot, this.AboutPrefab).GetComponent<About>();
		}
		else if (name == "Settings")
		{
			CONTROLLER.canPressBackBtn = true;
			this.settingScript = NGUITools.AddChild(this.UiRoot, this.SettingsPrefab).GetComponent<Settings>();
		}
		else if (name == "Help")
		{
			CONTROLLER.canPressBackBtn = true;
			this.helpScript = NGUITools.AddChild(this.UiRoot, this.HelpPrefab).GetComponent<Help>();
		}
		else if (name == "fblike")
		{
			AnalyticsController.LogEvent("Menu", "Facebook");
			Application.OpenURL("https://www.facebook.com/BatAttackCricket/");
		}
		else if (name == "EarnCoins")
		{
			// Prefers the listener's rewarded video when one is ready and otherwise asks
			// WatchVideoScript. The rewarded popup closes in either case.
			if (MoPubAndEventListener.Instance.isRewardedReadyToPlay())
			{
				MoPubAndEventListener.Instance.showTheRewardedVideo();
			}
			else
			{
				WatchVideoScript.Instance.ShowRewardedAd();
			}
			this.sRPop.ClosePage();
		}
		else if (name == "ADBanner_01")
		{
			// Banner slots 0 and 1 read InHouseAds[0] and [1]. With too few entries for the slot,
			// a fixed store page opens; an entry with an empty URL does nothing. A click is logged
			// with the "Click_" prefix when analytics exists.
			if (ServerStatus.InHouseAds.Count < 1)
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.solvira.realcarrom");
			}
			else if (ServerStatus.InHouseAds[0].URL != string.Empty)
			{
				Application.OpenURL(ServerStatus.InHouseAds[0].URL);
				if (GoogleMobileAnalytics.instance != null)
				{
					GoogleMobileAnalytics.instance.LogEvent(ServerStatus.InHouseAds[0].CODE, "Click_", ServerStatus.InHouseAds[0].NAME);
				}
			}
		}
		else if (name == "ADBanner_02")
		{
			if (ServerStatus.InHouseAds.Count < 2)
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.solvira.wcc2");
			}
			else if (ServerStatus.InHouseAds[1].URL != string.Empty)
			{
				Application.OpenURL(ServerStatus.InHouseAds[1].URL);
				if (GoogleMobileAnalytics.instance != null)
				{
					GoogleMobileAnalytics.instance.LogEvent(ServerStatus.InHouseAds[1].CODE, "Click_", ServerStatus.InHouseAds[1].NAME);
				}
			}
		}
		else if (name == "Greedy_01")
		{
			Debug.Log("Greedy_01 Clicked");
			GreedyGameAgent.Instance.showEngagementWindow("YOUR_GREEDY_FLOAT_UNIT_ID");
		}
		else if (name != "Greedy_02")
		{
			if (name == "Customisation")
			{
				this.ShowCustomisation();
			}
			else if (name == "CustomStore")
			{
				base.StartCoroutine(this.OpenCustomisationStore());
			}
			else if (name == "HowTo")
			{
				this.ShowRandomDropHowTo();
			}
			else if (name == "Contest_Mode")
			{
				// Both contest buttons only show the loading screen here and then hand over to
				// ContestInterface.
				this.ShowLoadingScreen();
				ContestInterface.instance.ShowContest();
			}
			else if (name == "Contest_Leaderboard")
			{
				this.ShowLoadingScreen();
				ContestInterface.instance.ShowLeaderboard();
			}
		}
	}

	/// <summary>
	/// ShowLoadingScreen saves canPressBackBtn before it is forced to false, so HideLoadingScreen
	/// restores the value from before this coroutine, not false. Online, the store prefab is
	/// instantiated under UiRoot; offline, the no-internet popup appears.
	/// </summary>
	private IEnumerator ConnectToStore()
	{
		this.ShowLoadingScreen();
		CONTROLLER.canPressBackBtn = false;
		yield return base.StartCoroutine(NetworkManager.Instance.CheckInternetConnection());
		if (NetworkManager.Instance.IsNetworkConnected)
		{
			this.HideLoadingScreen();
			this.storeScript = NGUITools.AddChild(this.UiRoot, this.StorePrefab).GetComponent<Store>();
		}
		else
		{
			this.HideLoadingScreen();
			this.ShowNoInternetPopup();
		}
		yield break;
	}

	private IEnumerator ConnectToLeaderboard()
	{
		this.ShowLoadingScreen();
		// Setting true here comes after ShowLoadingScreen has already saved the older value, so
		// both Hide calls below restore that saved value rather than true.
		CONTROLLER.canPressBackBtn = true;
		yield return base.StartCoroutine(NetworkManager.Instance.CheckInternetConnection());
		if (NetworkManager.Instance.IsNetworkConnected)
		{
			if (UserProfile.PlayerName == string.Empty)
			{
				this.HideLoadingScreen();
				this.ShowOnelineSync();
			}
			else
			{
				LeaderboardScript.Instance.Show();
			}
		}
		else
		{
			this.HideLoadingScreen();
			this.ShowNoInternetPopup();
		}
		yield break;
	}

	/// <summary>
	/// Connected, named players go straight to ServerManager.Connect with the loading screen still
	/// shown. Nameless players get the sync prompt instead.
	/// </summary>
	private IEnumerator ConnectToMultiplayer()
	{
		this.ShowLoadingScreen();
		yield return base.StartCoroutine(NetworkManager.Instance.CheckInternetConnection());
		if (NetworkManager.Instance.IsNetworkConnected)
		{
			if (UserProfile.PlayerName == string.Empty)
			{
				this.HideLoadingScreen();
				this.ShowOnelineSync();
			}
			else
			{
				ServerManager.Instance.Connect();
			}
		}
		else
		{
			this.HideLoadingScreen();
			this.ShowNoInternetPopup();
		}
		yield break;
	}

	/// <summary>
	/// Passes the same update and maintenance gates as the menu buttons, then adds a new sync
	/// prefab instance under UiRoot on each call.
	/// </summary>
	public void ShowOnelineSync()
	{
		if (!AppUpdate.CanUserPlay)
		{
			this.ShowGameUpdatePopup();
			return;
		}
		if (ServerStatus.IsMaintenance)
		{
			this.ShowServerMaintenancePopup();
			return;
		}
		Debug.Log("OnlineLogin");
		NGUITools.AddChild(this.UiRoot, this.OnlineSyncingPrefab);
	}

	/// <summary>
	/// Acts only while the main menu is the current page. contestState 3 hides the contest card, 4
	/// shows it with "coming soon", and any other value shows the live contest UI. Either way the
	/// table repositions and the scroll view resets so the list reflows around the card.
	/// </summary>
	public void UpdateContestView()
	{
		Debug.Log("ContestController.instance.contestState" + ContestController.instance.contestState);
		if (CONTROLLER.CurrentPage == "mainmenupage")
		{
			if (ContestController.instance.contestState != 3)
			{
				NGUITools.SetActive(this.contestMode, true);
				if (ContestController.instance.contestState == 4)
				{
					NGUITools.SetActive(this.comingSoon, true);
					NGUITools.SetActive(this.contestUi, false);
				}
				else
				{
					Debug.Log("Log");
					NGUITools.SetActive(this.comingSoon, false);
					NGUITools.SetActive(this.contestUi, true);
				}
				this.scrollerTable.repositionNow = true;
				this.scroller.ResetPosition();
			}
			else
			{
				NGUITools.SetActive(this.contestMode, false);
				this.scrollerTable.repositionNow = true;
				this.scroller.ResetPosition();
			}
		}
	}

	public void ShowMainMenu()
	{
		this.mainMenu.ShowMe(true);
		// Started by string name so HideMainMenu can stop it by name; StopCoroutine(string) only
		// stops coroutines started with the string overload.
		base.StartCoroutine("CheckForEarnFreeCoinsVideo");
		// Ele1/Ele2 hold the two main-menu ad slots. The table is repositioned in both branches so
		// the remaining rows close up.
		if (ServerStatus.CanShowMainMenuAds)
		{
			NGUITools.SetActive(this.Ele1, true);
			NGUITools.SetActive(this.Ele2, true);
			this.ToggleMainMenuAds();
			this.Table.GetComponent<UITable>().Reposition();
		}
		else
		{
			NGUITools.SetActive(this.Ele1, false);
			NGUITools.SetActive(this.Ele2, false);
			this.Table.GetComponent<UITable>().Reposition();
		}
		CONTROLLER.canPressBackBtn = true;
		CONTROLLER.CurrentPage = "mainmenupage";
		this.UpdateContestView();
		base.StartCoroutine("UpdateContest");
		// A missing "selectedGender" key means no choice has been saved yet, so the league/gender
		// popup is shown.
		if (!ObscuredPrefs.HasKey("selectedGender"))
		{
			this.ShowLeaguePopUp();
		}
	}

	/// <summary>
	/// Polls every 2 real seconds (unaffected by timeScale) and then starts a fresh copy of itself
	/// instead of looping. StopCoroutine("UpdateContest") ends whichever copy is pending.
	/// </summary>
	private IEnumerator UpdateContest()
	{
		yield return new WaitForSecondsRealtime(2f);
		if (CONTROLLER.CurrentPage == "mainmenupage")
		{
			this.UpdateContestView();
		}
		base.StartCoroutine("UpdateContest");
		yield break;
	}

	public void HideMainMenu()
	{
		// Both polling coroutines are stopped before the menu hides, so they no longer touch
		// main-menu widgets.
		base.StopCoroutine("UpdateContest");
		base.StopCoroutine("CheckForEarnFreeCoinsVideo");
		this.mainMenu.ShowMe(false);
	}

	public void ShowLeaguePopUp()
	{
		NGUITools.SetActive(this.leaguePopUp, true);
		// Pushing "LeaguePopUp" onto the navigation list ties the popup to the back-button stack.
		NavigationBack.instance.pageList.Add("LeaguePopUp");
	}

	public void HideLeaguePopUp()
	{
		NGUITools.SetActive(this.leaguePopUp, false);
		// The male toggle on gives selectedGender false and anything else gives true.
		// LoadGroundScene then maps false → Ground_M and true → Ground_F.
		if (this.genderMToggle.value)
		{
			SettingsPrefs.selectedGender = false;
		}
		else
		{
			SettingsPrefs.selectedGender = true;
		}
		PlayerPrefsManager.SaveSettings();
		CONTROLLER.CurrentPage = "mainmenupage";
	}

	/// <summary>
	/// Asks WatchVideoScript to check for a video, waits a second, and then reads availability from
	/// either source to swap the enabled/disabled button. It also shows the banner ad and restarts
	/// itself, so one cycle takes about 2 scaled seconds.
	/// </summary>
	private IEnumerator CheckForEarnFreeCoinsVideo()
	{
		yield return new WaitForSeconds(1f);
		WatchVideoScript.Instance.CheckForVideo();
		yield return new WaitForSeconds(1f);
		if (WatchVideoScript.Instance.IsVideoAvailable || MoPubAndEventListener.Instance.isRewardedReadyToPlay())
		{
			NGUITools.SetActive(this.EarnFreeCoins, true);
			NGUITools.SetActive(this.EarnFreeCoinsDisabled, false);
		}
		else
		{
			NGUITools.SetActive(this.EarnFreeCoins, false);
			NGUITools.SetActive(this.EarnFreeCoinsDisabled, true);
		}
		this.MainMenuTopButtons.repositionNow = true;
		MoPubAndEventListener.Instance.showTheBannerAd();
		base.StartCoroutine("CheckForEarnFreeCoinsVideo");
		yield break;
	}

	public void ShowMissionsMode()
	{
		CONTROLLER.canPressBackBtn = true;
		CONTROLLER.CurrentPage = "missionspage";
		this.missionsMode.ShowMe(true);
		this.HideMainMenu();
	}

	public void HideMissionsMode()
	{
		this.missionsMode.ShowMe(false);
	}

	public void BlockCustomisation(bool isTrue)
	{
		// The locked and unlocked objects are always set opposite each other. _ShowCustomisation
		// treats an active locked object as "busy".
		NGUITools.SetActive(this.mainMenu.lockedCustomisation, isTrue);
		NGUITools.SetActive(this.mainMenu.unlockedCustomisation, !isTrue);
	}

	/// <summary>
	/// The loading screen goes up before the name check. Nameless players get it hidden again and
	/// see the sync prompt.
	/// </summary>
	public void ShowCustomisation()
	{
		this.ShowLoadingScreen();
		if (UserProfile.PlayerName == string.Empty)
		{
			this.HideLoadingScreen();
			this.ShowOnelineSync();
		}
		else
		{
			this._ShowCustomisation();
		}
	}

	private void _ShowCustomisation()
	{
		// A press while customisation is locked, during a download or an opening, returns at once
		// and is ignored.
		if (this.mainMenu.lockedCustomisation.activeInHierarchy)
		{
			return;
		}
		this.BlockCustomisation(true);
		if (UserProfile.assetDownloaded == 1)
		{
			if (AssetManager.instance.assetReady)
			{
				// This second ShowLoadingScreen saves canPressBackBtn while it is already false
				// from the first call. The saved value becomes false, so a later HideLoadingScreen
				// restores false until the next line sets true.
				this.ShowLoadingScreen();
				CONTROLLER.canPressBackBtn = true;
				CONTROLLER.CurrentPage = string.Empty;
				this.BlockCustomisation(false);
				base.StartCoroutine(this.customisationPage.ShowMenu(true));
				this.HideMainMenu();
			}
		}
		else
		{
			// Assets never downloaded: customisation stays locked while the download flow starts.
			base.StartCoroutine(this.OpenCustomisationDownload());
		}
	}

	private IEnumerator OpenCustomisationDownload()
	{
		// A leftover "iVal" key moves the stored "hdCheck" flag into wasHD, and then both keys are
		// deleted so this happens only once.
		if (PlayerPrefs.HasKey("iVal"))
		{
			AssetManager.instance.wasHD = (PlayerPrefs.GetInt("hdCheck") == 1);
			PlayerPrefs.DeleteKey("iVal");
			PlayerPrefs.DeleteKey("hdCheck");
		}
		yield return base.StartCoroutine(NetworkManager.Instance.CheckInternetConnection());
		this.HideLoadingScreen();
		if (NetworkManager.Instance.IsNetworkConnected)
		{
			// interruptVal 0 opens the quality-choice popup. Any other value resumes directly in
			// HD or SD, depending on wasHD.
			if (AssetManager.instance.interruptVal == 0)
			{
				CONTROLLER.CurrentPage = "customisationdownloadpage";
				NGUITools.SetActive(this.downloadPopUp, true);
			}
			else if (AssetManager.instance.wasHD)
			{
				this.DownloadHD();
			}
			else
			{
				this.DownloadSD();
			}
			this.HideMainMenu();
		}
		else
		{
			// Offline, customisation is unlocked again so the button works on the next try.
			this.BlockCustomisation(false);
			this.ShowNoInternetPopup();
		}
		yield break;
	}

	/// <summary>
	/// Backing out of the download choice unlocks customisation and returns to the main menu.
	/// </summary>
	public void HideDownloadPopUp()
	{
		this.BlockCustomisation(false);
		this.ShowMainMenu();
		NGUITools.SetActive(this.downloadPopUp, false);
	}

	public void DownloadHD()
	{
		base.StartCoroutine(this._DownloadHD());
	}

	/// <summary>
	/// Connectivity is checked again before downloading. StartDownloading(true) is the HD path and
	/// _DownloadSD passes false. Offline, this falls back to the menu and then shows the
	/// no-internet popup.
	/// </summary>
	private IEnumerator _DownloadHD()
	{
		yield return base.StartCoroutine(NetworkManager.Instance.CheckInternetConnection());
		if (NetworkManager.Instance.IsNetworkConnected)
		{
			CONTROLLER.CurrentPage = "dPopUp";
			base.StartCoroutine(AssetManager.instance.StartDownloading(true));
		}
		else
		{
			this.HideDownloadPopUp();
			this.ShowNoInternetPopup();
		}
		yield break;
	}

	public void DownloadSD()
	{
		base.StartCoroutine(this._DownloadSD());
	}

	private IEnumerator _DownloadSD()
	{
		yield return base.StartCoroutine(NetworkManager.Instance.CheckInternetConnection());
		if (NetworkManager.Instance.IsNetworkConnected)
		{
			CONTROLLER.CurrentPage = "dPopUp";
			base.StartCoroutine(AssetManager.instance.StartDownloading(false));
		}
		else
		{
			this.HideDownloadPopUp();
			this.ShowNoInternetPopup();
		}
		yield break;
	}

	public void ShowDownloadProgress()
	{
		CONTROLLER.CurrentPage = "dProgress";
		NGUITools.SetActive(this.downloadPopUp, false);
		// The choice popup is swapped for the progress popup. dP then receives the progress values
		// forwarded by SetDPDesc and SetDPProgress.
		NGUITools.SetActive(this.downloadProgressPopUp, true);
	}

	public void HideDownloadProgress(bool isError)
	{
		NGUITools.SetActive(this.downloadProgressPopUp, false);
		// Success runs ShowCustomisation again, which rechecks the name and asset readiness. An
		// error returns to the main menu.
		if (!isError)
		{
			this.ShowCustomisation();
		}
		else
		{
			this.ShowMainMenu();
		}
	}

	public void SetDPDesc(int current, int count, float size, float currentSize)
	{
		this.dP.SetDesc(current, count, size, currentSize);
	}

	public void SetDPProgress(float val)
	{
		this.dP.SetProgress(val);
	}

	private IEnumerator OpenCustomisationStore()
	{
		this.ShowLoadingScreen();
		// The character camera is turned off while the store loads. Offline, CurrentPage becomes
		// "customisation", which ShowNoInternetPopup saves, so HideNoInternetPopup turns the
		// camera back on.
		NGUITools.SetActive(this.customisationPage.uiCharCam, false);
		yield return base.StartCoroutine(NetworkManager.Instance.CheckInternetConnection());
		if (NetworkManager.Instance.IsNetworkConnected)
		{
			this.HideLoadingScreen();
			CONTROLLER.CurrentPage = "customisationstorepage";
			this.custiomisationStoreGO = NGUITools.AddChild(this.UiRoot, this.csGO);
		}
		else
		{
			this.HideLoadingScreen();
			CONTROLLER.CurrentPage = "customisation";
			this.ShowNoInternetPopup();
		}
		yield break;
	}

	public void ShowMultiplayerMode()
	{
		CONTROLLER.canPressBackBtn = true;
		CONTROLLER.CurrentPage = "multiplayerpage";
		this.multiplayerMode.ShowMe(true);
		this.HideMainMenu();
	}

	public void HideMultiplayerMode()
	{
		// Leaving multiplayer disconnects from the server, hides the banner, and shows an
		// interstitial only when AdStatus.mainMenu_Multiplayer_Exit is set.
		this.ShowMainMenu();
		this.multiplayerMode.ShowMe(false);
		ServerManager.Instance.Disconnect();
		MoPubAndEventListener.Instance.hideTheBannerAd();
		if (AdStatus.mainMenu_Multiplayer_Exit)
		{
			MoPubAndEventListener.Instance.showTheInterestialAd();
		}
	}

	public void StartEndlessMode()
	{
		this.HideMainMenu();
		this.LoadGroundScene("endlessmode");
	}

	/// <summary>
	/// Uses one saved slot, so nested calls overwrite it. Example: back true → Show saves true →
	/// Show again saves false → Hide restores false.
	/// </summary>
	public void ShowLoadingScreen()
	{
		CONTROLLER.tempCanPressBackBtn = CONTROLLER.canPressBackBtn;
		CONTROLLER.canPressBackBtn = false;
		NGUITools.SetActive(this.loadingScreen, true);
	}

	public void HideLoadingScreen()
	{
		CONTROLLER.canPressBackBtn = CONTROLLER.tempCanPressBackBtn;
		NGUITools.SetActive(this.loadingScreen, false);
	}

	public void ShowNoInternetPopup()
	{
		// Many popups share the single tempCurrentPage slot. Opening one over another overwrites
		// the page saved by the first.
		CONTROLLER.tempCurrentPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = "NoInternetPopUp";
		NGUITools.SetActive(this.noInternetPopup, true);
	}

	public void HideNoInternetPopup()
	{
		// The saved page decides the cleanup: a customisation page gets its character camera back,
		// and the customisation store is closed.
		if (CONTROLLER.tempCurrentPage == "customisation")
		{
			NGUITools.SetActive(this.customisationPage.uiCharCam, true);
		}
		if (CONTROLLER.tempCurrentPage == "customisationstorepage")
		{
			CustomisationStore.instance.CloseStore();
		}
		CONTROLLER.CurrentPage = CONTROLLER.tempCurrentPage;
		NGUITools.SetActive(this.noInternetPopup, false);
	}

	public void ShowRandomDropHowTo()
	{
		CONTROLLER.tempCurrentPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = "HowTo";
		NGUITools.SetActive(this.randomDropHowTo, true);
	}

	public void HideRandomDropHowTo()
	{
		CONTROLLER.CurrentPage = CONTROLLER.tempCurrentPage;
		NGUITools.SetActive(this.randomDropHowTo, false);
	}

	public void ShowNoPlayersFoundPopup()
	{
		// The info popup is closed first so its restore runs before saving. tempCurrentPage then
		// holds the page beneath it, not "InfoPopUp".
		if (CONTROLLER.CurrentPage == "InfoPopUp")
		{
			this.HideInfoPopUp();
		}
		CONTROLLER.tempCurrentPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = "NoPlayers";
		CONTROLLER.canPressBackBtn = true;
		NGUITools.SetActive(this.noPlayersFoundPopup, true);
	}

	public void HideNoPlayersFoundPopup()
	{
		CONTROLLER.CurrentPage = CONTROLLER.tempCurrentPage;
		NGUITools.SetActive(this.noPlayersFoundPopup, false);
		this.HideMultiplayerMode();
	}

	public void ShowRoomNotFoundPopup(string errorText)
	{
		this.roonNotFoundErrorText.text = errorText;
		// The page is saved but CurrentPage is left unchanged. The Hide method writes the saved
		// value back.
		CONTROLLER.tempCurrentPage = CONTROLLER.CurrentPage;
		NGUITools.SetActive(this.roomNotFoundError, true);
	}

	public void HideRoomNotFoundPopup()
	{
		CONTROLLER.CurrentPage = CONTROLLER.tempCurrentPage;
		NGUITools.SetActive(this.roomNotFoundError, false);
	}

	public void ShowNoCoinsPopup()
	{
		CONTROLLER.tempCurrentPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = "NoCoins";
		NGUITools.SetActive(this.noCoinsPopup, true);
	}

	public void HideNoCoinsPopup()
	{
		CONTROLLER.CurrentPage = CONTROLLER.tempCurrentPage;
		NGUITools.SetActive(this.noCoinsPopup, false);
		// The restored page decides the follow-up: "multiplayerpage" leaves multiplayer, and
		// "subbuymenupage" closes the store's sub-buy menu.
		if (CONTROLLER.CurrentPage == "multiplayerpage")
		{
			this.HideMultiplayerMode();
		}
		if (CONTROLLER.CurrentPage == "subbuymenupage")
		{
			CustomisationStore.instance.CloseSubBuyMenu();
		}
	}

	public void ShowGameAbandonedPopup(string hostName)
	{
		CONTROLLER.tempCurrentPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = string.Empty;
		// Can also be called from the ground scenes. The loaded scene's name selects which
		// handler's loading screen is hidden.
		if (Application.loadedLevelName == "MainMenu")
		{
			ScriptHandler.Instance.HideLoadingScreen();
		}
		else if (Application.loadedLevelName == "Ground_M" || Application.loadedLevelName == "Ground_F")
		{
			GroundScriptHandler.Instance.HideLoadingScreen();
		}
		// Example: hostName "Sam" gives "The host:Sam has abandoned the private match."
		this.gameAbandonedPopupLabel.text = "The host:" + hostName + " has abandoned the private match.";
		NGUITools.SetActive(this.gameAbandonedPopup, true);
	}

	public void HideGameAbandonedPopup()
	{
		CONTROLLER.CurrentPage = CONTROLLER.tempCurrentPage;
		NGUITools.SetActive(this.gameAbandonedPopup, false);
		this.HideMultiplayerMode();
	}

	public void ShowDuplicatePlayerPopup()
	{
		CONTROLLER.tempCurrentPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = "DuplicatePlayer";
		NGUITools.SetActive(this.duplicatePlayerPopup, true);
	}

	public void HideDuplicatePlayerPopup()
	{
		CONTROLLER.CurrentPage = CONTROLLER.tempCurrentPage;
		NGUITools.SetActive(this.duplicatePlayerPopup, false);
		this.HideMultiplayerMode();
	}

	public void ShowServerDisconnectedPopup()
	{
		CONTROLLER.tempCurrentPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = string.Empty;
		NGUITools.SetActive(this.serverDisconnectedPopup, true);
	}

	public void HideServerDisconnectedPopup()
	{
		CONTROLLER.CurrentPage = CONTROLLER.tempCurrentPage;
		NGUITools.SetActive(this.serverDisconnectedPopup, false);
	}

	public void ShowDisableOnlineSyncPopup()
	{
		// These two popups save into pageFrom, not tempCurrentPage, so they leave the shared slot
		// untouched.
		this.pageFrom = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = "LogOutPage";
		NGUITools.SetActive(this.disableOnlineSyncPopup, true);
	}

	public void HideDisableOnlineSyncPopup()
	{
		CONTROLLER.CurrentPage = this.pageFrom;
		NGUITools.SetActive(this.disableOnlineSyncPopup, false);
	}

	public void ShowDisableOnlineSyncFailedPopup()
	{
		this.pageFrom = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = "OnlineSyncFailedPop";
		NGUITools.SetActive(this.disableOnlineSyncFailed, true);
	}

	public void HideDisableOnlineSyncFailedPopup()
	{
		CONTROLLER.CurrentPage = this.pageFrom;
		NGUITools.SetActive(this.disableOnlineSyncFailed, false);
	}

	public void ShowInfoPopUp()
	{
		CONTROLLER.tempCurrentPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = "InfoPopUp";
		NGUITools.SetActive(this.infoPopUp, true);
	}

	public void HideInfoPopUp()
	{
		CONTROLLER.CurrentPage = CONTROLLER.tempCurrentPage;
		NGUITools.SetActive(this.infoPopUp, false);
	}

	public void ShowServerMaintenancePopup()
	{
		CONTROLLER.tempCurrentPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = string.Empty;
		NGUITools.SetActive(this.serverMaintenancePopup, true);
	}

	public void HideServerMaintenancePopup()
	{
		CONTROLLER.CurrentPage = CONTROLLER.tempCurrentPage;
		NGUITools.SetActive(this.serverMaintenancePopup, false);
	}

	public void ShowGameUpdatePopup()
	{
		CONTROLLER.tempCurrentPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = string.Empty;
		// The title is upper-cased and the body shown as received from AppUpdate.
		this.gameUpdateTitle.text = AppUpdate.AppUpdateTitle.ToUpper();
		this.gameUpdateContent.text = AppUpdate.AppUpdateContent;
		NGUITools.SetActive(this.gameUpdatePopup, true);
	}

	public void ShowStoreGameUpdate()
	{
		CONTROLLER.CurrentPage = string.Empty;
		// Opens the update link, then HideGameUpdatePopup restores the page saved by
		// ShowGameUpdatePopup, which overwrites the empty page set just above.
		Application.OpenURL(AppUpdate.AppUpdateUri);
		this.HideGameUpdatePopup();
	}

	public void HideGameUpdatePopup()
	{
		CONTROLLER.CurrentPage = CONTROLLER.tempCurrentPage;
		NGUITools.SetActive(this.gameUpdatePopup, false);
	}

	public void ShowGameExitPopup()
	{
		CONTROLLER.tempCurrentPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = "exitgame";
		NGUITools.SetActive(this.gameExitPopup, true);
	}

	public void HideGameExitPopup()
	{
		CONTROLLER.CurrentPage = CONTROLLER.tempCurrentPage;
		NGUITools.SetActive(this.gameExitPopup, false);
	}

	public void GameExit()
	{
		// Application.Quit has no effect in the Unity editor.
		Application.Quit();
	}

	public void CloseSignInWarning()
	{
		NGUITools.SetActive(this.signInWarningPopUp, false);
		CONTROLLER.CurrentPage = "mainmenupage";
	}

	public void ContinueWithoutSigningIn()
	{
		NGUITools.SetActive(this.signInWarningPopUp, false);
		// Only "missions" and "endless" resume a mode. Any other pageString just closes the
		// warning before it is cleared.
		if (this.pageString == "missions")
		{
			CONTROLLER.CurrentPage = "missionspage";
			this.ShowMissionsMode();
		}
		if (this.pageString == "endless")
		{
			PlayerPrefsManager.LoadEndlessModeScore();
			this.StartEndlessMode();
		}
		this.pageString = string.Empty;
	}

	public void SignFromWarning()
	{
		NGUITools.SetActive(this.signInWarningPopUp, false);
		CONTROLLER.CurrentPage = "mainmenupage";
		// Hands the sign-in over to the main menu's network-check-and-sync coroutine.
		base.StartCoroutine(this.mainMenu.CheckNetworkAndInvokeOnlineSyncing());
	}

	public void LoadGroundScene(string GameMode)
	{
		MoPubAndEventListener.Instance.hideTheBannerAd();
		ScriptHandler.Instance.ShowLoadingScreen();
		CONTROLLER.gameMode = GameMode;
		// Gender picks the scene: false → Ground_M, true → Ground_F. It loads at once when no
		// downloaded assets are in use or they are ready. Otherwise only waitinForGame is set and
		// nothing is loaded here.
		if (UserProfile.assetDownloaded == 0)
		{
			if (!SettingsPrefs.selectedGender)
			{
				Application.LoadLevelAsync("Ground_M");
			}
			else
			{
				Application.LoadLevelAsync("Ground_F");
			}
		}
		else if (AssetManager.instance.assetReady)
		{
			if (!SettingsPrefs.selectedGender)
			{
				Application.LoadLevelAsync("Ground_M");
			}
			else
			{
				Application.LoadLevelAsync("Ground_F");
			}
		}
		else
		{
			AssetManager.instance.waitinForGame = true;
		}
		// The rematch marker is cleared so the next main-menu Start does not reopen the lobby.
		if (Multiplayer.roomType == 2)
		{
			Multiplayer.roomType = -1;
		}
	}

	public void ToggleBackground(bool value)
	{
		// The stadium camera and background are on together, and the flat UI background is always
		// the opposite.
		this.stadiumCamera.SetActive(value);
		this.stadiumBackground.SetActive(value);
		NGUITools.SetActive(this.uiBackground, !value);
	}

	public void ShowEarnFreeCoins(int value)
	{
		// Example: value 50 gives "YOU HAVE EARNED 50 COINS."
		this.EarnFreeCoinsValue.text = "YOU HAVE EARNED " + value + " COINS.";
		CONTROLLER.tempCurrentPage = CONTROLLER.CurrentPage;
		// With an empty back list the popup becomes the current page. Otherwise it is inserted at
		// the front of the list and CurrentPage keeps its value.
		if (NavigationBack.instance.pageList.Count == 0)
		{
			CONTROLLER.CurrentPage = "EarnFreeCoins";
		}
		else
		{
			NavigationBack.instance.pageList.Insert(0, "EarnFreeCoins");
		}
		NGUITools.SetActive(this.EarnFreeCoinsPopup, true);
	}

	public void HideEarnFreeCoins()
	{
		CONTROLLER.CurrentPage = CONTROLLER.tempCurrentPage;
		NGUITools.SetActive(this.EarnFreeCoinsPopup, false);
	}

	public void ToggleMainMenuAds()
	{
		// All banner visuals are switched off first, then slots 0 and 1 are filled in order.
		NGUITools.SetActive(this.LandingPageAdBannerTexture_01.gameObject, false);
		NGUITools.SetActive(this.LandingPageAdBannerTexture_02.gameObject, false);
		this.LandingPageAdBannerFb_01.gameObject.SetActive(false);
		this.LandingPageAdBannerFb_02.gameObject.SetActive(false);
		for (int i = 0; i < 2; i++)
		{
			// With ads removed, fetched in-house ads are used, otherwise the fallback textures,
			// and the LandingPageAd objects are hidden.
			if (UserProfile.is_ads_removed)
			{
				if (ServerSettings.Instance._IsAdFetched)
				{
					this.DisplayInHouseAds(i);
				}
				else
				{
					NGUITools.SetActive(this.LandingPageAdBannerTexture_01.gameObject, true);
					NGUITools.SetActive(this.LandingPageAdBannerTexture_02.gameObject, true);
				}
				NGUITools.SetActive(this.LandingPageAd_01, false);
				NGUITools.SetActive(this.LandingPageAd_02, false);
			}
			else
			{
				// Offline with type "1" or "2" in a slot shows both fallback textures and returns,
				// so any later slot is skipped. Example: types ["0","1"] offline → slot 0
				// in-house, then slot 1 triggers the fallback and return.
				if (!NetworkManager.Instance.IsNetworkConnected && (ServerStatus.MainMenuAdType[i] == "1" || ServerStatus.MainMenuAdType[i] == "2"))
				{
					NGUITools.SetActive(this.LandingPageAdBannerTexture_01.gameObject, true);
					NGUITools.SetActive(this.LandingPageAdBannerTexture_02.gameObject, true);
					return;
				}
				// "0" is in-house, "1" native, "2" DisplayGreedyAds, and any other value the
				// fallback textures.
				switch (ServerStatus.MainMenuAdType[i])
				{
				case "0":
					this.DisplayInHouseAds(i);
					break;
				case "1":
					this.DisplayNativeAds(i);
					break;
				case "2":
					this.DisplayGreedyAds(i);
					break;
				default:
					NGUITools.SetActive(this.LandingPageAdBannerTexture_01.gameObject, true);
					NGUITools.SetActive(this.LandingPageAdBannerTexture_02.gameObject, true);
					break;
				}
			}
		}
	}

	public void DisplayInHouseAds(int value)
	{
		// The slot index selects both the texture widget and the InHouseAds entry. An impression
		// is logged with "Imp_".
		if (value == 0)
		{
			NGUITools.SetActive(this.LandingPageAdBannerTexture_01.gameObject, true);
			this.LandingPageAdBannerTexture_01.mainTexture = ServerStatus.InHouseAds[0].IMAGE;
			this.LandingPageAdBannerLabel_01.text = string.Empty;
			if (GoogleMobileAnalytics.instance != null)
			{
				GoogleMobileAnalytics.instance.LogEvent(ServerStatus.InHouseAds[0].CODE, "Imp_", ServerStatus.InHouseAds[0].NAME);
			}
		}
		else if (value == 1)
		{
			NGUITools.SetActive(this.LandingPageAdBannerTexture_02.gameObject, true);
			this.LandingPageAdBannerTexture_02.mainTexture = ServerStatus.InHouseAds[1].IMAGE;
			this.LandingPageAdBannerLabel_02.text = string.Empty;
			if (GoogleMobileAnalytics.instance != null)
			{
				GoogleMobileAnalytics.instance.LogEvent(ServerStatus.InHouseAds[1].CODE, "Imp_", ServerStatus.InHouseAds[1].NAME);
			}
		}
		// With ads removed, both slots are overridden with ad1/ad2 and the other ad widgets are
		// hidden, whatever the slot branch above set.
		if (UserProfile.is_ads_removed)
		{
			this.LandingPageAdBannerTexture_01.gameObject.SetActive(true);
			this.LandingPageAdBannerTexture_02.gameObject.SetActive(true);
			this.LandingPageAdBannerTexture_01.mainTexture = this.ad1;
			this.LandingPageAdBannerTexture_02.mainTexture = this.ad2;
			this.LandingPageAdBannerFb_01.gameObject.SetActive(false);
			this.LandingPageAdBannerFb_02.gameObject.SetActive(false);
			this.LandingPageAdBannerGrGO_01.gameObject.SetActive(false);
		}
	}

	public void DisplayNativeAds(int value)
	{
		// Only activates the native widget for the slot. Both the NGUI and the plain SetActive
		// calls are made on the same object.
		if (value == 0)
		{
			Debug.Log("FB NATIVE 1");
			NGUITools.SetActive(this.LandingPageAdBannerFb_01.gameObject, true);
			this.LandingPageAdBannerFb_01.gameObject.SetActive(true);
			Debug.Log("FB NATIVE 1 OVER");
		}
		else if (value == 1)
		{
			Debug.Log("FB NATIVE 2");
			NGUITools.SetActive(this.LandingPageAdBannerFb_02.gameObject, true);
			this.LandingPageAdBannerFb_02.gameObject.SetActive(true);
			Debug.Log("FB NATIVE 2 OVER");
		}
	}

	public void DisplayGreedyAds(int value)
	{
		// Slot 0 fetches the float unit, removes the current one, shows its holder and requests
		// the texture. Slot 1 only shows its holder.
		if (value == 0)
		{
			GreedyGameAgent.Instance.fetchFloatUnit("YOUR_GREEDY_FLOAT_UNIT_ID");
			GreedyGameAgent.Instance.removeCurrentFloatUnit();
			this.LandingPageAdBannerGrGO_01.gameObject.SetActive(true);
			this.SetTextureForGreedy(value);
		}
		else if (value == 1)
		{
			this.LandingPageAdBannerGrGO_02.gameObject.SetActive(true);
		}
	}

	private void SetTextureForGreedy(int value)
	{
		if (value == 0)
		{
			GreedyGameAgent.Instance.getFloatUnitTexture("YOUR_GREEDY_FLOAT_UNIT_ID", delegate(Texture2D texture)
			{
				// A null texture from the callback leaves the current texture in place.
				if (texture != null)
				{
					this.LandingPageAdBannerGr_01.mainTexture = texture;
				}
			});
		}
	}

	/// <summary>
	/// Parent for every prefab that NGUITools.AddChild instantiates here.
	/// </summary>
	public GameObject UiRoot;

	public GameObject OnlineSyncingPrefab;

	public GameObject SettingsPrefab;

	public GameObject HelpPrefab;

	public GameObject AboutPrefab;

	public GameObject StorePrefab;

	public GameObject RateReviewPrefab;

	public GameObject csGO;

	/// <summary>
	/// UITable holding Ele1/Ele2; ShowMainMenu repositions it after toggling them.
	/// </summary>
	public GameObject Table;

	public GameObject Ele1;

	public GameObject Ele2;

	public MainMenu mainMenu;

	public MissionsMode missionsMode;

	public MultiplayerPage multiplayerMode;

	public CustomisationUI customisationPage;

	public GameObject loadingScreen;

	public GameObject noInternetPopup;

	public GameObject noPlayersFoundPopup;

	public GameObject randomDropHowTo;

	public GameObject roomNotFoundError;

	public GameObject gameAbandonedPopup;

	public GameObject noCoinsPopup;

	public GameObject duplicatePlayerPopup;

	public GameObject serverDisconnectedPopup;

	public GameObject disableOnlineSyncPopup;

	public GameObject disableOnlineSyncFailed;

	public GameObject infoPopUp;

	public GameObject leaguePopUp;

	public GameObject signInWarningPopUp;

	public GameObject downloadPopUp;

	public GameObject downloadProgressPopUp;

	public GameObject serverMaintenancePopup;

	public GameObject gameUpdatePopup;

	public UILabel gameUpdateTitle;

	public UILabel gameUpdateContent;

	public UILabel gameAbandonedPopupLabel;

	public UILabel roonNotFoundErrorText;

	/// <summary>
	/// Read by HideLeaguePopUp: on means selectedGender false.
	/// </summary>
	public UIToggle genderMToggle;

	public UIToggle genderFToggle;

	public Settings settingScript;

	public About aboutScript;

	public Help helpScript;

	public RateAndReview randRScript;

	public Store storeScript;

	public DownloadProgress dP;

	/// <summary>
	/// Closed after an EarnCoins press.
	/// </summary>
	public ShowRewardedPopUp sRPop;

	public GameObject gameExitPopup;

	public GameObject stadiumCamera;

	public GameObject stadiumBackground;

	public GameObject uiBackground;

	public UILabel EarnFreeCoinsValue;

	public GameObject EarnFreeCoins;

	public GameObject EarnFreeCoinsDisabled;

	public UITable MainMenuTopButtons;

	public GameObject EarnFreeCoinsPopup;

	[Header("Landing Page Ad Banner Widgets")]
	public UIWidget LandingPageAdBannerWidget_01;

	public UIWidget LandingPageAdBannerWidget_02;

	[Header("Landing Page Ad Banner Textures")]
	public UIWidget LandingPageAdBannerTexture_01;

	public UIWidget LandingPageAdBannerTexture_02;

	[Header("Landing Page Ad Banner Labels")]
	public UILabel LandingPageAdBannerLabel_01;

	public UILabel LandingPageAdBannerLabel_02;

	[Header("Landing Page Ad Banner Fb Native")]
	public UIWidget LandingPageAdBannerFb_01;

	public UIWidget LandingPageAdBannerFb_02;

	[Header("Landing Page Ad Banner Greedy")]
	public UITexture LandingPageAdBannerGr_01;

	public UITexture LandingPageAdBannerGr_02;

	[Header("Landing Page Ad Banner GO Greedy")]
	public UITexture LandingPageAdBannerGrGO_01;

	public UITexture LandingPageAdBannerGrGO_02;

	[Header("AD Banner Game Object")]
	public GameObject LandingPageAd_01;

	public GameObject LandingPageAd_02;

	public UILabel debugForUnityAD;

	public bool isDebug;

	/// <summary>
	/// Textures used for both banners when ads are removed.
	/// </summary>
	public UnityEngine.Texture ad1;

	public UnityEngine.Texture ad2;

	[Header("Galrotro U Contest Mode")]
	public GameObject contestMode;

	[Header("MainMenu Scroller Objects")]
	public UIScrollView scroller;

	public UITable scrollerTable;

	public GameObject comingSoon;

	public GameObject contestUi;

	/// <summary>
	/// Holds "missions", "endless", "multiplayer" or empty; ContinueWithoutSigningIn reads it and
	/// then clears it.
	/// </summary>
	public string pageString = string.Empty;

	public GameObject custiomisationStoreGO;

	/// <summary>
	/// Page to restore when the disable-sync popups close; kept apart from
	/// CONTROLLER.tempCurrentPage.
	/// </summary>
	private string pageFrom = string.Empty;

	private static ScriptHandler _instance = null;
}
