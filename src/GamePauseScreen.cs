/*
 * Drives the in-match pause overlay and its restart or quit confirmation. ShowPauseMenu calls
 * Hide(false), which pauses GameModel, hides the scoreboard and loft button, and fills the endless
 * or missions panel through SetValues. HidePauseMenu calls Hide(true) to close those panels and
 * decide again whether to show the banner ad. RestartPressed and HomePressed store okButtonVal
 * before opening the popup, and OkButtonPressed branches on that value, so it depends on one of
 * them having run first. Resuming waits for the countdown coroutine before unpausing.
 */
using System.Collections;
using UnityEngine;

public class GamePauseScreen : MonoBehaviour
{
	/// <summary>
	/// Sets the static instance, so the last GamePauseScreen to wake wins. If no object named
	/// BowlingSpot exists, GetComponent is called on a null result and throws.
	/// </summary>
	protected void Awake()
	{
		GamePauseScreen.instance = this;
		this.bowlingSpotScript = GameObject.Find("BowlingSpot").GetComponent<BowlingSpot>();
	}

	private void Update()
	{
	}

	/// <summary>
	/// Checks Escape only on the frame the coroutine starts; if it was pressed, it appends to the
	/// debug string and clears canPressBackBtn one frame later.
	/// </summary>
	private IEnumerator Delay()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			CONTROLLER.DebugStr += ":";
			CONTROLLER.DebugStr += "GamePause Screen:";
			yield return null;
			CONTROLLER.canPressBackBtn = false;
		}
		yield break;
	}

	/// <summary>
	/// caseType 0 fills the endless labels, 1 fills the mission labels, and 2 fills the contest
	/// labels; any other value changes nothing.
	/// </summary>
	private void SetValues(int caseType)
	{
		if (caseType == 0)
		{
			// With no stored top score, the current match score is shown as the best; for example,
			// a top score of 0 and 45 runs so far display "Personal best: 45".
			if (UserProfile.EndlessModeTopScore == 0)
			{
				this._HighScore.text = "Personal best: " + CONTROLLER.currentMatchScores;
			}
			else
			{
				this._HighScore.text = "Personal best: " + UserProfile.EndlessModeTopScore;
			}
			this._RunsScored.text = "Runs scored: " + CONTROLLER.currentMatchScores;
			this._BallsFaced.text = "Balls Faced: " + CONTROLLER.currentMatchBalls;
		}
		else if (caseType == 1)
		{
			this._missionDesc.text = string.Empty + Missions.instance.GetMissionDescText();
			this._missionTitle.text = "GAME PAUSED";
			this._targetTxt.text = string.Empty + Missions.instance.targetTxt;
			this._starsTxt.text = string.Empty;
		}
		else if (caseType == 2)
		{
			this._HighScore.text = "Personal Best: " + ContestController.instance.allTimeHighscore;
			this._RunsScored.text = "Runs scored: " + ContestController.instance.currentMatchScore;
			this._BallsFaced.text = "Balls Faced: " + CONTROLLER.currentMatchBalls;
		}
	}

	private void Hide(bool boolean)
	{
		// Closing hides the banner first, then shows it again only in endless mode when the server
		// flag for contest or non-contest play allows it. The two checks test opposite values of
		// isPlayingContest, so at most one of them shows it. In missions mode the banner stays
		// hidden.
		if (boolean)
		{
			MoPubAndEventListener.Instance.hideTheBannerAd();
			NGUITools.SetActive(GroundScriptHandler.Instance.greedyAd, true);
			if (CONTROLLER.gameMode == "endlessmode")
			{
				if (ServerStatus.EndlessBanner && !ContestController.instance.isPlayingContest)
				{
					MoPubAndEventListener.Instance.showTheBannerAd();
				}
				if (ServerStatus.ContestBanner && ContestController.instance.isPlayingContest)
				{
					MoPubAndEventListener.Instance.showTheBannerAd();
				}
			}
			NGUITools.SetActive(this.endless, false);
			NGUITools.SetActive(this.missions, false);
		}
		else
		{
			MoPubAndEventListener.Instance.showTheBannerAd();
			NGUITools.SetActive(GroundScriptHandler.Instance.greedyAd, false);
			CONTROLLER.CurrentPage = "gamepausepage";
			GameModel.instance.GamePaused(true);
			Scoreboard.instance.Hide(true);
			NGUITools.SetActive(GameModel.instance.loftButton.gameObject, false);
			if (CONTROLLER.gameMode == "endlessmode")
			{
				NGUITools.SetActive(this.endless, true);
				NGUITools.SetActive(this.missions, false);
				// The endless values are written first; in contest play, SetValues(2) then
				// overwrites the same three labels with contest scores.
				this.SetValues(0);
				if (ContestController.instance.isPlayingContest)
				{
					this.mode_logo.spriteName = "contest_logo";
					this.mode_logo.MakePixelPerfect();
					this.mode_desc.text = "Try to score the maximum runs possible every day and top the leaderboard to earn rewards.";
					this.SetValues(2);
				}
			}
			else
			{
				NGUITools.SetActive(this.missions, true);
				NGUITools.SetActive(this.endless, false);
				this.SetValues(1);
			}
			NGUITools.SetActive(this.pauseContainer, true);
		}
	}

	private void ShowConfirmationPopUp()
	{
		NGUITools.SetActive(this.confirmationPopUp, true);
		// A value of 0 gives the restart text; any other value, including the initial -1, gives
		// the quit text.
		if (this.okButtonVal == 0)
		{
			this.confirmationTxt.text = "Are you sure that you want to restart the match?\nYour progress will be lost if you restart.";
		}
		else
		{
			this.confirmationTxt.text = "Are you sure that you want to quit the match?\nYour progress will be lost if you quit.";
		}
	}

	public void ShowPauseMenu()
	{
		// The device may sleep while paused.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		CONTROLLER.CurrentPage = "gamepausepage";
		this.Hide(false);
	}

	public void HidePauseMenu()
	{
		this.Hide(true);
	}

	public void RestartPressed()
	{
		// Hiding the panels does not unpause GameModel, so play stays paused while the popup is
		// up.
		this.HidePauseMenu();
		this.okButtonVal = 0;
		this.ShowConfirmationPopUp();
		CONTROLLER.CurrentPage = "QuitRestartConfirm";
	}

	public void HomePressed()
	{
		if (ContestController.instance.isPlayingContest)
		{
			MoPubAndEventListener.Instance.hideTheBannerAd();
		}
		this.HidePauseMenu();
		this.okButtonVal = 1;
		this.ShowConfirmationPopUp();
		CONTROLLER.CurrentPage = "QuitRestartConfirm";
	}

	public void OkButtonPressed()
	{
		// 0 restarts the match; any other value quits to the main menu.
		if (this.okButtonVal == 0)
		{
			CONTROLLER.CurrentPage = string.Empty;
			CONTROLLER.currentMatchWickets = 0;
			NGUITools.SetActive(this.bgIMG, true);
			GroundScriptHandler.Instance.ShowLoadingScreen();
			// The animation screen is hidden only when it sits at local x 0.
			if (AnimationScreen.instance.gameObject.transform.localPosition.x == 0f)
			{
				AnimationScreen.instance.Hide(true);
			}
			// In missions mode, the current round is recorded as lost before a new one starts,
			// then the mission state and score target are reset.
			if (CONTROLLER.gameMode == "missionsmode")
			{
				FrustrationSystem.instance.GameRoundLost();
				FrustrationSystem.instance.GameStart();
				Missions.instance.ResetValues();
				Missions.instance.SetScoreTarget();
			}
			this.bowlingSpotScript.HideBowlingSpot();
			GameModel.instance.AnimationCompleted();
			GameModel.instance.ReStartGame();
			GroundScriptHandler.Instance.ShowLoadingScreen();
			UserProfile.ExtraWicketCount = 0;
			if (CONTROLLER.gameMode == "missionsmode")
			{
				// When the interstitial is shown, this method does not load a scene, and pageFrom
				// records where the ad came from. Otherwise selectedGender picks the scene: false
				// loads Ground_M and true loads Ground_F.
				if (AdStatus.missions_Pause_Restart && AdStatus.isInterstitialLoaded && !UserProfile.is_ads_removed)
				{
					AdStatus.pageFrom = "From_Pause_Restart";
					MoPubAndEventListener.Instance.showTheInterestialAd();
				}
				else if (!SettingsPrefs.selectedGender)
				{
					Application.LoadLevelAsync("Ground_M");
				}
				else
				{
					Application.LoadLevelAsync("Ground_F");
				}
			}
			else if (AdStatus.endless_Pause_Restart && AdStatus.isInterstitialLoaded && !UserProfile.is_ads_removed)
			{
				AdStatus.pageFrom = "From_Pause_Restart";
				MoPubAndEventListener.Instance.showTheInterestialAd();
			}
			else if (!SettingsPrefs.selectedGender)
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
			FrustrationSystem.instance.GameRoundLost();
			NGUITools.SetActive(this.bgIMG, true);
			GroundScriptHandler.Instance.ShowLoadingScreen();
			CONTROLLER.CurrentPage = "mainmenupage";
			CONTROLLER.canPressBackBtn = false;
			GroundController.instance.stopAllAnimations();
			if (CONTROLLER.gameMode == "missionsmode")
			{
				if (AdStatus.missions_Pause_Exit && AdStatus.isInterstitialLoaded && !UserProfile.is_ads_removed)
				{
					AdStatus.pageFrom = "From_Pause_Quit";
					MoPubAndEventListener.Instance.showTheInterestialAd();
				}
				else
				{
					base.StartCoroutine(GameModel.instance.GameQuitted());
				}
			}
			else
			{
				Debug.Log("endlesspause" + AdStatus.endless_Pause_Exit + "endlessinter" + AdStatus.isInterstitialLoaded + "adremove" + !UserProfile.is_ads_removed);
				if (AdStatus.endless_Pause_Exit && AdStatus.isInterstitialLoaded && !UserProfile.is_ads_removed)
				{
					AdStatus.pageFrom = "From_Pause_Quit";
					// During contest play, no interstitial is shown even when every ad condition
					// holds, and the match quits directly.
					if (!ContestController.instance.isPlayingContest)
					{
						MoPubAndEventListener.Instance.showTheInterestialAd();
					}
					else
					{
						base.StartCoroutine(GameModel.instance.GameQuitted());
					}
				}
				else
				{
					base.StartCoroutine(GameModel.instance.GameQuitted());
				}
			}
			// This runs after the quit path has been chosen, so the contest flag is still true
			// while those branches are tested.
			if (ContestController.instance.isPlayingContest)
			{
				MoPubAndEventListener.Instance.InitializeMopubAndDestroyAdMob();
				ContestController.instance.isPlayingContest = false;
			}
		}
		// The popup closes after both the restart and the quit branch.
		NGUITools.SetActive(this.confirmationPopUp, false);
	}

	public void CancelButtonPressed()
	{
		this.ShowPauseMenu();
		CONTROLLER.CurrentPage = "gamepausepage";
		NGUITools.SetActive(this.confirmationPopUp, false);
	}

	public void ResumePressed()
	{
		this.HidePauseMenu();
		CONTROLLER.CurrentPage = string.Empty;
		base.StartCoroutine("_ResumePressed");
	}

	/// <summary>
	/// GamePaused(false) runs only after the countdown coroutine has finished, so play does not
	/// resume during the countdown.
	/// </summary>
	private IEnumerator _ResumePressed()
	{
		yield return base.StartCoroutine(Countdown.Instance.StartCountdown());
		GameModel.instance.GamePaused(false);
		yield break;
	}

	public static GamePauseScreen instance;

	private Vector3 temp;

	private BowlingSpot bowlingSpotScript;

	public UILabel _HighScore;

	public UILabel _RunsScored;

	public UILabel _BallsFaced;

	public UILabel _targetTxt;

	public UILabel _starsTxt;

	public UILabel _missionDesc;

	public UILabel _missionTitle;

	public GameObject pauseContainer;

	public GameObject endless;

	public GameObject missions;

	public GameObject bgIMG;

	public GameObject confirmationPopUp;

	public UILabel confirmationTxt;

	public UISprite mode_logo;

	public UILabel mode_desc;

	/// <summary>
	/// Holds -1 until RestartPressed sets 0 or HomePressed sets 1.
	/// </summary>
	private int okButtonVal = -1;
}
