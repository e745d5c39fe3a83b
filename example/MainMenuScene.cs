using UnityEngine;

/// <summary>
/// The main menu's popups and ads: the gender popup, the sign-in warning, the earn-free-coins
/// button with the rewarded popup and the reward popup, the exit and update popups, the other
/// popups that ScriptHandler shows (each with the buttons that close it), HowTo, and the two ad
/// banners in the menu's table (in-house texture, native, GreedyGame) that ToggleMainMenuAds fills.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// A prefab as a scene refers to it: active itself (so that AddChild gives an active copy, as
	/// in Unity) but kept under an inactive holder, so that it never wakes or shows.
	/// </summary>
	public static GameObject ActiveTemplate(GameObject template)
	{
		GameObject holder = Prefab("Prefabs");
		template.transform.parent = holder.transform;
		template.SetActive(true);
		return template;
	}

	/// <summary>A popup's text: a child label, as the popup's artwork would say it.</summary>
	static void Text(GameObject popup, string text)
	{
		Label(popup, "Message", text);
	}

	static void Under(Component c, GameObject parent)
	{
		c.transform.parent = parent.transform;
	}

	static partial void BuildMainMenuPopups(ScriptHandler sh)
	{
		GameObject menu = sh.mainMenu.gameObject;

		// The pages that the menu's buttons add open as pages, shown.
		Label(ActiveTemplate(sh.AboutPrefab), "AboutTitle", "ABOUT");
		Button(sh.AboutPrefab, "CloseAbout", sh.AboutPrefab.GetComponent<About>(), "ClosePage");
		Label(ActiveTemplate(sh.HelpPrefab), "HelpTitle", "HELP");
		Button(sh.HelpPrefab, "CloseHelp", sh.HelpPrefab.GetComponent<Help>(), "ClosePage");
		Label(ActiveTemplate(sh.RateReviewPrefab), "RateAndReviewTitle", "RATE AND SHARE");
		Button(sh.RateReviewPrefab, "CloseRateAndShare", sh.RateReviewPrefab.GetComponent<RateAndReview>(), "ClosePage");
		Label(ActiveTemplate(sh.StorePrefab), "StoreTitle", "STORE");
		Button(sh.StorePrefab, "CloseStore", sh.StorePrefab.GetComponent<Store>(), "ClosePage");
		Button(ActiveTemplate(sh.SettingsPrefab), "CloseSettings", sh.SettingsPrefab.GetComponent<Settings>(), "ClosePage");
		Button(menu, "Exit", sh, "ShowGameExitPopup");

		// First start: the gender popup, its two toggles a radio group (male by default).
		Text(sh.leaguePopUp, "CHOOSE YOUR PLAYER");
		Under(sh.genderMToggle, sh.leaguePopUp);
		Under(sh.genderFToggle, sh.leaguePopUp);
		sh.genderMToggle.gameObject.name = "Male";
		sh.genderFToggle.gameObject.name = "Female";
		sh.genderMToggle.group = 1;
		sh.genderFToggle.group = 1;
		sh.genderMToggle.value = true;
		Label(sh.genderMToggle.gameObject, "MaleText", "MALE");
		Label(sh.genderFToggle.gameObject, "FemaleText", "FEMALE");
		Button(sh.leaguePopUp, "GenderOK", sh, "HideLeaguePopUp");

		Text(sh.signInWarningPopUp, "YOU ARE NOT SIGNED IN. SIGN IN TO KEEP YOUR PROGRESS ONLINE.");
		Button(sh.signInWarningPopUp, "ContinueWithoutSignIn", sh, "ContinueWithoutSigningIn");
		Button(sh.signInWarningPopUp, "SignIn", sh, "SignFromWarning");
		Button(sh.signInWarningPopUp, "CloseSignInWarning", sh, "CloseSignInWarning");

		// Earn free coins: the menu's top buttons hold the button (or its disabled look); it opens
		// the rewarded popup, whose EarnCoins plays the video; the reward popup says what came.
		Under(sh.MainMenuTopButtons, menu);
		sh.EarnFreeCoins.transform.parent = sh.MainMenuTopButtons.transform;
		sh.EarnFreeCoinsDisabled.transform.parent = sh.MainMenuTopButtons.transform;
		Wire(sh.EarnFreeCoins, sh.sRPop, "ShowPage");
		Label(sh.EarnFreeCoins, "EarnFreeCoinsText", "FREE COINS");
		Label(sh.EarnFreeCoinsDisabled, "EarnFreeCoinsDisabledText", "NO VIDEO");
		GameObject rewarded = sh.sRPop.gameObject;
		rewarded.SetActive(false);
		Text(rewarded, "WATCH A VIDEO TO EARN FREE COINS");
		Button(rewarded, "EarnCoins", sh, "ButtonClicked");
		Button(rewarded, "CloseRewardedPopUp", sh.sRPop, "ClosePage");
		Under(sh.EarnFreeCoinsValue, sh.EarnFreeCoinsPopup);
		Button(sh.EarnFreeCoinsPopup, "EarnFreeCoinsOK", sh, "HideEarnFreeCoins");

		Text(sh.gameExitPopup, "DO YOU WANT TO QUIT?");
		Button(sh.gameExitPopup, "ExitYes", sh, "GameExit");
		Button(sh.gameExitPopup, "ExitNo", sh, "HideGameExitPopup");

		Under(sh.gameUpdateTitle, sh.gameUpdatePopup);
		Under(sh.gameUpdateContent, sh.gameUpdatePopup);
		Button(sh.gameUpdatePopup, "UpdateNow", sh, "ShowStoreGameUpdate");
		Button(sh.gameUpdatePopup, "UpdateLater", sh, "HideGameUpdatePopup");

		Text(sh.randomDropHowTo, "HOW TO PLAY: TAP TO HIT THE BALL.");
		Button(sh.randomDropHowTo, "CloseHowTo", sh, "HideRandomDropHowTo");

		Text(sh.serverMaintenancePopup, "THE SERVER IS UNDER MAINTENANCE. PLEASE TRY LATER.");
		Button(sh.serverMaintenancePopup, "MaintenanceOK", sh, "HideServerMaintenancePopup");
		Text(sh.noInternetPopup, "NO INTERNET CONNECTION.");
		Button(sh.noInternetPopup, "NoInternetOK", sh, "HideNoInternetPopup");
		Text(sh.noPlayersFoundPopup, "NO PLAYERS FOUND.");
		Button(sh.noPlayersFoundPopup, "NoPlayersOK", sh, "HideNoPlayersFoundPopup");
		Under(sh.roonNotFoundErrorText, sh.roomNotFoundError);
		Button(sh.roomNotFoundError, "RoomNotFoundOK", sh, "HideRoomNotFoundPopup");
		Under(sh.gameAbandonedPopupLabel, sh.gameAbandonedPopup);
		Button(sh.gameAbandonedPopup, "GameAbandonedOK", sh, "HideGameAbandonedPopup");
		Text(sh.noCoinsPopup, "NOT ENOUGH COINS.");
		Button(sh.noCoinsPopup, "NoCoinsOK", sh, "HideNoCoinsPopup");
		Text(sh.duplicatePlayerPopup, "YOU ARE ALREADY PLAYING ON ANOTHER DEVICE.");
		Button(sh.duplicatePlayerPopup, "DuplicatePlayerOK", sh, "HideDuplicatePlayerPopup");
		Text(sh.serverDisconnectedPopup, "DISCONNECTED FROM THE SERVER.");
		Button(sh.serverDisconnectedPopup, "ServerDisconnectedOK", sh, "HideServerDisconnectedPopup");
		Text(sh.disableOnlineSyncPopup, "YOU HAVE LOGGED OUT.");
		Button(sh.disableOnlineSyncPopup, "LoggedOutOK", sh, "HideDisableOnlineSyncPopup");
		Text(sh.disableOnlineSyncFailed, "LOG OUT FAILED: NO INTERNET CONNECTION.");
		Button(sh.disableOnlineSyncFailed, "LogOutFailedOK", sh, "HideDisableOnlineSyncFailedPopup");
		Text(sh.infoPopUp, "PLAY ONLINE AGAINST OTHER PLAYERS.");
		Button(sh.infoPopUp, "CloseInfo", sh, "HideInfoPopUp");

		Text(sh.downloadPopUp, "DOWNLOAD THE CUSTOMISATION ITEMS");
		Button(sh.downloadPopUp, "DownloadHD", sh, "DownloadHD");
		Button(sh.downloadPopUp, "DownloadSD", sh, "DownloadSD");
		Button(sh.downloadPopUp, "CloseDownload", sh, "HideDownloadPopUp");

		BuildMainMenuAds(sh);
	}

	/// <summary>
	/// The menu's table holds the two ad elements; each holds its banner's variants, all hidden
	/// until ToggleMainMenuAds picks one: the in-house texture (with the ADBanner button and the
	/// built-in ad1/ad2 art when ads are removed), the native ad, the GreedyGame unit.
	/// </summary>
	static void BuildMainMenuAds(ScriptHandler sh)
	{
		sh.Table.transform.parent = sh.mainMenu.transform;
		sh.Table.AddComponent<UITable>();
		sh.ad1 = new Texture2D(320, 100) { name = "ad1" };
		sh.ad2 = new Texture2D(320, 100) { name = "ad2" };
		GameObject[] elements = { sh.Ele1, sh.Ele2 };
		for (int i = 0; i < 2; i++)
		{
			string n = "_0" + (i + 1);
			GameObject ele = elements[i];
			ele.transform.parent = sh.Table.transform;
			ele.SetActive(false);
			UIWidget widget = i == 0 ? sh.LandingPageAdBannerWidget_01 : sh.LandingPageAdBannerWidget_02;
			Under(widget, ele);
			// The texture banner draws a texture: a UITexture in the widget field's place.
			UIWidget filled = i == 0 ? sh.LandingPageAdBannerTexture_01 : sh.LandingPageAdBannerTexture_02;
			Object.DestroyImmediate(filled.gameObject);
			UITexture texture = Child<UITexture>(widget.gameObject, "LandingPageAdBannerTexture" + n, false);
			UILabel label = i == 0 ? sh.LandingPageAdBannerLabel_01 : sh.LandingPageAdBannerLabel_02;
			Under(label, texture.gameObject);
			label.text = "LOADING AD...";
			Find<UIButton>(sh.mainMenu.gameObject, "ADBanner" + n).transform.parent = texture.transform;
			UIWidget fb = i == 0 ? sh.LandingPageAdBannerFb_01 : sh.LandingPageAdBannerFb_02;
			Under(fb, widget.gameObject);
			fb.gameObject.SetActive(false);
			Label(fb.gameObject, "NativeAdText" + n, "SPONSORED");
			UITexture grGO = i == 0 ? sh.LandingPageAdBannerGrGO_01 : sh.LandingPageAdBannerGrGO_02;
			Under(grGO, widget.gameObject);
			grGO.gameObject.SetActive(false);
			Under(i == 0 ? sh.LandingPageAdBannerGr_01 : sh.LandingPageAdBannerGr_02, grGO.gameObject);
			if (i == 0)
			{
				sh.LandingPageAdBannerTexture_01 = texture;
				Find<UIButton>(sh.mainMenu.gameObject, "Greedy_01").transform.parent = grGO.transform;
			}
			else
			{
				sh.LandingPageAdBannerTexture_02 = texture;
				Button(grGO.gameObject, "Greedy_02", sh, "ButtonClicked");
			}
			(i == 0 ? sh.LandingPageAd_01 : sh.LandingPageAd_02).transform.parent = ele.transform;
		}
	}
}
