/*
 * Runs the end-of-round screen for endless, contest and missions play. ShowMe picks an outcome
 * from the mode, score, wickets and mission result, then sets the panels, music, the 3D
 * character's animation and the reward labels. From a continue offer, PressedCoins or
 * PostWatchVideo grants another chance and ResumeGame returns to play, while PressedSkip shows the
 * final result instead. The replay, next mission, home, share and leaderboard handlers clear the
 * screen and pass control to other controllers. uiCharAnim, which ShowMe sets, and animPlayed are
 * shared with PauseAnimations, which freezes or restarts the character and camera animations
 * around popups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameOverScreen : MonoBehaviour {
    /// <summary>
    /// Static handle set in Awake. The methods here also call through it, and a later Awake on
    /// another instance replaces it.
    /// </summary>
    public static GameOverScreen instance;
    public GameObject continueScreen;
    public GameObject missionGOScreen;
    public GameObject missionGOScreen_Victory;
    public GameObject bgIMG;
    public GameObject statusTxt_0;
    public GameObject statusTxt_2;
    public GameObject missionGOScreen_Defeat;
    public GameObject endlessGOScreen;
    /// <summary>
    /// Two characters. Index 0 is used when SettingsPrefs.selectedGender is false and index 1 when
    /// it is true, and every show or hide below follows that rule.
    /// </summary>
    public GameObject[] uiCharacter;
    public GameObject uiCharacterCam;
    public Animation uiCharCamAnim;
    /// <summary>
    /// Animation of whichever character is active. It is assigned only in SetAnimatorVal, so
    /// PauseAnimations and every Play call need ShowMe to have run first; a foreach over a null
    /// Animation throws.
    /// </summary>
    Animation uiCharAnim;
    /// <summary>
    /// Page name saved by ShowNoInternetSync and put back by HideNoInternetSync.
    /// </summary>
    string previousPage = string.Empty;
    public UISprite starSprite;
    public UILabel coinsForMission;
    public UILabel coinsAqBefore;
    public UILabel score;
    public UILabel personalBest;
    public UILabel coinsEarned;
    public UILabel newHSTxt;
    public GameObject SpendCoinsBtn;
    public UILabel CoinsSpendLabel;
    public GameObject WatchVideoBtn;
    public UILabel NoCoinsSpendLabel;
    public GameObject NoSpendCoinsBtn;
    public GameObject NoWatchVideosBtn;
    public GameObject nextMissionBtn;
    public GameObject storeObject;
    public GameObject EditorWatchVideo;
    public UITable missionsBtnTable;
    public UIAnchor retryAnchor;
    public GameObject highScoreAnim;
    public GameObject LoginHolderGO;
    public GameObject RetryButtonHolderGO;
    /// <summary>
    /// Set to "UI_Lost1" on the loss paths and never cleared in this class. PauseAnimations(false)
    /// reads it to restart the loss animation together with the camera animation.
    /// </summary>
    private string animPlayed = string.Empty;
    public bool pointsSentFromGOScreen = false;
    public GameObject blackBG;
    public GameObject gameover_contest_logo;
    public UILabel alltimeHighscore;
    Camera renderCam;

    public GameObject _LightSrc;

    protected void Awake()
    {
        // Registers this object as the shared instance and clears the current page, so no page
        // counts as open until ShowMe sets "gameoverpage".
        GameOverScreen.instance = this;
        CONTROLLER.CurrentPage = string.Empty;
    }
    /// <summary>
    /// Builds an Android ACTION_SEND intent of type text/plain. The game name is the subject, and
    /// the body is the given text followed by a download link. The intent is started from the
    /// current Unity activity, so the system share chooser handles it. It works through the Android
    /// Java bridge, so it depends on running in an Android player.
    /// </summary>
    public void ShareGameOver(string value)
    {
        string shareSubject = "Bat Attack Cricket";
        string shareBody = value + " You can download Bat Attack Cricket from http://download.example/bat-attack";
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), shareSubject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareBody);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

    /// <summary>
    /// Changes only the z of the two holders' local positions and keeps x and y. The login holder
    /// goes to -10 and the retry holder to -0.02.
    /// </summary>
    void ShowRetryButton()
    {
        LoginHolderGO.transform.localPosition = new Vector3(LoginHolderGO.transform.localPosition.x,
            LoginHolderGO.transform.localPosition.y, -10f);
        RetryButtonHolderGO.transform.localPosition = new Vector3(RetryButtonHolderGO.transform.localPosition.x,
            RetryButtonHolderGO.transform.localPosition.y, -0.02f);
    }
    /// <summary>
    /// Same as ShowRetryButton, except that the retry holder also goes to z -10.
    /// </summary>
    public void HideButtons()
    {
        LoginHolderGO.transform.localPosition = new Vector3(LoginHolderGO.transform.localPosition.x,
            LoginHolderGO.transform.localPosition.y, -10f);
        RetryButtonHolderGO.transform.localPosition = new Vector3(RetryButtonHolderGO.transform.localPosition.x,
            RetryButtonHolderGO.transform.localPosition.y, -10f);
    }

    void SetAnimatorVal()
    {
        // Takes the Animation from the same character that ShowMe activates, so the animation
        // calls drive the model on screen.
        if (!SettingsPrefs.selectedGender)
        {
            uiCharAnim = uiCharacter[0].GetComponent<Animation>();
        }
        else
        {
            uiCharAnim = uiCharacter[1].GetComponent<Animation>();
        }
    }

    #region WhenNoInternetSyc
    public GameObject noInternetSync;
    /// <summary>
    /// Remembers the open page, marks "noInternetSync" as current, shows the popup and freezes the
    /// character. HideNoInternetSync undoes each of these steps.
    /// </summary>
    public void ShowNoInternetSync()
    {
        previousPage = CONTROLLER.CurrentPage;
        CONTROLLER.CurrentPage = "noInternetSync";
        NGUITools.SetActive(noInternetSync, true);

        instance.uiCharacterCam.SetActive(false);
        instance.PauseAnimations(true);
    }
    public void HideNoInternetSync()
    {
        // Restores the saved page and clears the saved value. A second Hide without a Show
        // therefore sets CurrentPage to an empty string.
        CONTROLLER.CurrentPage = previousPage;
        previousPage = string.Empty;
        NGUITools.SetActive(noInternetSync, false);

        uiCharacterCam.SetActive(true);
        PauseAnimations(false);
    }
    public void SyncInternet()
    {
        // Hides the popup first so the page is restored. It then turns the character camera off
        // again and freezes the animations while the loading screen covers the contest score
        // upload.
        HideNoInternetSync();
        instance.uiCharacterCam.SetActive(false);
        instance.PauseAnimations(true);
        GroundScriptHandler.Instance.ShowLoadingScreen();
        StartCoroutine(PHPManager.Instance.SetContestLeaderboardScore());
    }
    public void ExitWithoutSync()
    {
        PressedHome();
    }
    public void TogglePlayer(bool state)
    {
        // true shows the character camera and resumes the animations; false hides the camera and
        // freezes them.
        if (state)
        {
            instance.uiCharacterCam.SetActive(true);
            instance.PauseAnimations(false);
        }
        else
        {
            instance.uiCharacterCam.SetActive(false);
            instance.PauseAnimations(true);
        }
    }
    #endregion

    /// <summary>
    /// Entry point when a round ends. It takes one of three paths by mode: endless inside a
    /// contest, endless outside a contest, or any other mode, which is handled as missions. Each
    /// path opens either the continue offer (continueScreen) or a final result panel with music, a
    /// win or loss animation and labels. It finishes by filling the coins-earned label and the
    /// continue buttons.
    /// </summary>
    public void ShowMe()
    {
        SetAnimatorVal();
        // No banner ad is shown during a contest.
        if (!ContestController.instance.isPlayingContest)
            MoPubAndEventListener.Instance.showTheBannerAd();

        Scoreboard.instance.Hide(true);
        WatchVideoScript.Instance.CheckForVideo();

        // Marks the game-over page as current. ShowNoInternetSync later saves this value and
        // restores it.
        CONTROLLER.CurrentPage = "gameoverpage";

        // The scene light stays off while the UI character is on display; HideMe turns it back on.
        _LightSrc.SetActive(false);
        if (!SettingsPrefs.selectedGender)
        {
            uiCharacter[0].SetActive(true);
        }
        else
        {
            uiCharacter[1].SetActive(true);
        }
        uiCharacterCam.SetActive(true);
        if (CONTROLLER.gameMode == "endlessmode")
        {
            //Ad - GameOver
            if (AdStatus.endless_GameOver && AdStatus.isInterstitialLoaded)
            {
                // Runs only when AdStatus allows an ad at endless game over and an interstitial is
                // already loaded.
                MoPubAndEventListener.Instance.showTheInterestialAd();
            }

            Debug.Log("Is Contest:: " + ContestController.instance.isPlayingContest);
            // A contest gives no continue offer. The contest timer stops and the final panel opens
            // at once.
            if (ContestController.instance.isPlayingContest)
            {
                NGUITools.SetActive(gameover_contest_logo, true);
                ContestController.instance.StopPlayTime();
                NGUITools.SetActive(continueScreen, false);
                NGUITools.SetActive(endlessGOScreen, true);
                SoundManager.Instance.PlayUiBaseBGM(true);
                SoundManager.Instance.PlayUiSubBGM(1);
                // A tie counts as a new best: with a best of 40 and a score of 40, the best is
                // rewritten. Only scores above 10 get a win animation and the high-score banner; a
                // new best of 10 or less plays the loss animation.
                if (ContestController.instance.currentMatchScore >= ContestController.instance.allTimeHighscore)
                {
                    ContestController.instance.allTimeHighscore = ContestController.instance.currentMatchScore;
                    if (ContestController.instance.currentMatchScore > 10)
                    {
                        // Random.Range with int arguments excludes the upper bound, so x runs from
                        // 0 to 3 and each of the four win animations is equally likely. Only x ==
                        // 0 switches the sub music to track 0.
                        int x = UnityEngine.Random.Range(0, 4);
                        SoundManager.Instance.PlayUiBaseBGM(true);
                        if (x == 0)
                        {
                            SoundManager.Instance.PlayUiSubBGM(0);
                            //GO - W1
                            uiCharAnim.Play("UI_Win1");
                        }
                        else if (x == 1)
                        {
                            //GO - W2
                            uiCharAnim.Play("UI_Win2");
                        }
                        else if (x == 2)
                        {
                            //GO - W3
                            uiCharAnim.Play("UI_Win3");
                        }
                        else
                        {
                            //GO - W4
                            uiCharAnim.Play("UI_Win4");
                            // For the fourth win animation the camera is turned and moved
                            // directly, instead of through the camera animation.
                            uiCharacterCam.gameObject.transform.localEulerAngles = new Vector3(0, -6, 0);
                            uiCharacterCam.gameObject.transform.localPosition = new Vector3(3f, 1.08f, 5.4f);
                        }
                        personalBest.text = string.Empty;
                        NGUITools.SetActive(blackBG, false);

                        newHSTxt.text = ContestController.instance.allTimeHighscore + " RUNS";
                        NGUITools.SetActive(highScoreAnim, true);

                        alltimeHighscore.text = string.Empty;
                    }
                    else
                    {
                        //GO - L1
                        uiCharAnim.Play("UI_Lost1");
                        uiCharCamAnim.Play("CamAnimation");
                        animPlayed = "UI_Lost1";
                        NGUITools.SetActive(blackBG, false);
                        personalBest.text = string.Empty;
                        // The [ffde01]...[-] pair is NGUI color markup that tints the number
                        // inside it.
                        alltimeHighscore.text = "YOUR PERSONAL BEST: " + "[ffde01]" + ContestController.instance.allTimeHighscore + "[-]" + " RUNS";
                    }
                }
                else
                {
                    //GO - L1
                    uiCharAnim.Play("UI_Lost1");
                    uiCharCamAnim.Play("CamAnimation");
                    animPlayed = "UI_Lost1";
                    NGUITools.SetActive(blackBG, false);
                    personalBest.text = string.Empty;
                    alltimeHighscore.text = "YOUR PERSONAL BEST: " + "[ffde01]" + ContestController.instance.allTimeHighscore + "[-]" + " RUNS";
                }
                score.text = "You have scored " + "[ffde01]" + ContestController.instance.currentMatchScore + "[-]"
                + " runs\nfrom " + CONTROLLER.currentMatchBalls + " balls.";
                // Covers the screen and freezes the character while SetContestLeaderboardScore
                // runs. Nothing in this method restores them.
                GroundScriptHandler.Instance.ShowLoadingScreen();
                TogglePlayer(false);

                // Logs the end of the contest with the player name before the upload starts.
                GoogleMobileAnalytics.instance.LogContest("UA-XXXXXXXX-X", "Contest", "Ended", UserProfile.PlayerName);
                StartCoroutine(PHPManager.Instance.SetContestLeaderboardScore());
            }
            else
            {
                // Outside a contest, endless play offers a continue only at 25 runs or more and
                // while fewer than five extra chances have been used. For example, 30 runs with
                // ExtraWicketCount 4 opens the offer, while the same score with a count of 5 goes
                // to the result.
                if (CONTROLLER.currentMatchScores >= 25 && UserProfile.ExtraWicketCount < 5)
                {
                    NGUITools.SetActive(continueScreen, true);
                    NGUITools.SetActive(endlessGOScreen, false);
                    SoundManager.Instance.PlayUiBaseBGM(false);
                    //GO - T1
                    uiCharAnim.Play("UI_Thinking");
                }
                else
                {
                    // Resetting here restarts continue pricing for the next game, since the cost
                    // in ShowButtons grows with this count.
                    UserProfile.ExtraWicketCount = 0;

                    NGUITools.SetActive(continueScreen, false);
                    NGUITools.SetActive(endlessGOScreen, true);
                    SoundManager.Instance.PlayUiBaseBGM(true);
                    SoundManager.Instance.PlayUiSubBGM(1);
                    // A new best, ties included, is saved before any animation is chosen. A low
                    // best is kept too: 8 runs against a stored 0 is saved.
                    if (CONTROLLER.currentMatchScores >= UserProfile.EndlessModeTopScore)
                    {
                        UserProfile.EndlessModeTopScore = CONTROLLER.currentMatchScores;
                        PlayerPrefsManager.SaveEndlessModeScore();
                        if (CONTROLLER.currentMatchScores > 10)
                        {
                            int x = UnityEngine.Random.Range(0, 4);
                            SoundManager.Instance.PlayUiBaseBGM(true);
                            if (x == 0)
                            {
                                SoundManager.Instance.PlayUiSubBGM(0);
                                //GO - W1
                                uiCharAnim.Play("UI_Win1");
                            }
                            else if (x == 1)
                            {
                                //GO - W2
                                uiCharAnim.Play("UI_Win2");
                            }
                            else if (x == 2)
                            {
                                //GO - W3
                                uiCharAnim.Play("UI_Win3");
                            }
                            else
                            {
                                //GO - W4
                                uiCharAnim.Play("UI_Win4");
                                uiCharacterCam.gameObject.transform.localEulerAngles = new Vector3(0, -6, 0);
                                uiCharacterCam.gameObject.transform.localPosition = new Vector3(3f, 1.08f, 5.4f);
                            }
                            personalBest.text = string.Empty;
                            NGUITools.SetActive(blackBG, false);

                            newHSTxt.text = UserProfile.EndlessModeTopScore + " RUNS";
                            NGUITools.SetActive(highScoreAnim, true);

                            // Every path in this final branch uploads EndlessModeTopScore, which
                            // is the stored best rather than this game's score.
                            StartCoroutine(PHPManager.Instance.SetLeaderboardScore(UserProfile.EndlessModeTopScore));
                        }
                        else
                        {
                            //GO - L1
                            uiCharAnim.Play("UI_Lost1");
                            uiCharCamAnim.Play("CamAnimation");
                            animPlayed = "UI_Lost1";
                            // Outside contests, blackBG is shown along with the personal-best
                            // text; the contest paths hide it.
                            NGUITools.SetActive(blackBG, true);
                            personalBest.text = "YOUR PERSONAL BEST: " + UserProfile.EndlessModeTopScore + " RUNS";
                            StartCoroutine(PHPManager.Instance.SetLeaderboardScore(UserProfile.EndlessModeTopScore));
                        }
                    }
                    else
                    {
                        //GO - L1
                        uiCharAnim.Play("UI_Lost1");
                        uiCharCamAnim.Play("CamAnimation");
                        animPlayed = "UI_Lost1";
                        NGUITools.SetActive(blackBG, true);
                        personalBest.text = "YOUR PERSONAL BEST: " + UserProfile.EndlessModeTopScore + " RUNS";
                        StartCoroutine(PHPManager.Instance.SetLeaderboardScore(UserProfile.EndlessModeTopScore));
                    }
                }
                score.text = "You have scored " + CONTROLLER.currentMatchScores + " runs\nfrom " + CONTROLLER.currentMatchBalls + " balls.";
            }
        }
        else
        {
            // Missions offer a continue when at least three wickets fell before all balls were
            // bowled. With totalOvers 2 the limit is 12 balls, so three wickets after 9 balls
            // opens the offer, while running out of balls goes to the result.
            if (CONTROLLER.currentMatchWickets >= 3 && CONTROLLER.currentMatchBalls < (CONTROLLER.totalOvers * 6))
            {
                NGUITools.SetActive(continueScreen, true);
                NGUITools.SetActive(missionGOScreen, false);
                SoundManager.Instance.PlayUiBaseBGM(false);
                //GO - T1
                uiCharAnim.Play("UI_Thinking");
                // A lost round and a won round each report to FrustrationSystem, on their own
                // paths.
                FrustrationSystem.instance.GameRoundLost();
            }
            else
            {
                //mission - victory
                if (MissionClass.missionAcc)
                {
                    NGUITools.SetActive(continueScreen, false);
                    NGUITools.SetActive(missionGOScreen, true);
                    NGUITools.SetActive(missionGOScreen_Victory, true);
                    FrustrationSystem.instance.GameRoundWon();
                    // Show Interstitial
                    MoPubAndEventListener.Instance.showTheInterestialAd();
                    // The next-mission button and the retry anchor change only when tierVal is 5
                    // or more. Below that, they keep the state they already had.
                    if (MissionClass.tierVal >= 5)
                    {
                        // PressedNextMission wraps tier 15 to tier 1 of the next category. Below
                        // category 19 the button hides only at tier 15. In category 19 it hides at
                        // every tier from 5 up, and above 19 it shows.
                        if (MissionClass.catVal < 19)
                        {
                            if (MissionClass.tierVal == 15)
                            {
                                NGUITools.SetActive(nextMissionBtn, false);
                                // Reposition lays the table out again after the button is toggled.
                                // The retry anchor sits at x 0 when it is alone and at -0.1 beside
                                // the next button.
                                missionsBtnTable.Reposition();
                                retryAnchor.relativeOffset = new Vector2(0, retryAnchor.relativeOffset.y);
                            }
                            else
                            {
                                NGUITools.SetActive(nextMissionBtn, true);
                                missionsBtnTable.Reposition();
                                retryAnchor.relativeOffset = new Vector2(-0.1f, retryAnchor.relativeOffset.y);
                            }
                        }
                        else
                        {
                            if (MissionClass.catVal == 19)
                            {
                                NGUITools.SetActive(nextMissionBtn, false);
                                missionsBtnTable.Reposition();
                                retryAnchor.relativeOffset = new Vector2(0, retryAnchor.relativeOffset.y);
                            }
                            else
                            {
                                NGUITools.SetActive(nextMissionBtn, true);
                                missionsBtnTable.Reposition();
                                retryAnchor.relativeOffset = new Vector2(-0.1f, retryAnchor.relativeOffset.y);
                            }
                        }
                    }
                    // Started by name, so it can also be stopped by name. The star reveal runs
                    // alongside the win animation that starts below.
                    StartCoroutine("SetStars");
                    int x = UnityEngine.Random.Range(0, 4);
                    SoundManager.Instance.PlayUiBaseBGM(true);
                    if (x == 0)
                    {
                        SoundManager.Instance.PlayUiSubBGM(0);
                        //GO - W1
                        uiCharAnim.Play("UI_Win1");
                    }
                    else if (x == 1)
                    {
                        //GO - W2
                        uiCharAnim.Play("UI_Win2");
                    }
                    else if (x == 2)
                    {
                        //GO - W3
                        uiCharAnim.Play("UI_Win3");
                    }
                    else
                    {

                        //GO - W4
                        uiCharAnim.Play("UI_Win4");
                        uiCharacterCam.gameObject.transform.localEulerAngles = new Vector3(0, -6, 0);
                        uiCharacterCam.gameObject.transform.localPosition = new Vector3(3f, 1.08f, 5.4f);
                    }
                }
                else
                {
                    // Show Interstitial
                    MoPubAndEventListener.Instance.showTheInterestialAd();
                    if (CONTROLLER.gameMode == "missionsmode")
                    {
                        AnalyticsController.LogEvent("Missions", "Failed");
                    }
                    else if (CONTROLLER.gameMode == "endlessmode")
                    {
                        AnalyticsController.LogEvent("Endless", "Failed");
                    }
                    NGUITools.SetActive(continueScreen, false);
                    NGUITools.SetActive(missionGOScreen, true);
                    NGUITools.SetActive(missionGOScreen_Defeat, true);


                    SoundManager.Instance.PlayUiBaseBGM(true);
                    SoundManager.Instance.PlayUiSubBGM(1);
                    //GO - L1
                    uiCharAnim.Play("UI_Lost1");
                    uiCharCamAnim.Play("CamAnimation");
                    // Saves mission progress after a failed mission.
                    PlayerPrefsManager.SaveMissionBlock();
                }
            }
        }
        // Outside contests, the earned coins are a weighted sum of the run counts. For example, 4
        // ones, 2 fours and 1 six with per-shot coins of 1, 5 and 10 give 4 + 10 + 10 = 24. In a
        // contest the label is cleared.
        if (!ContestController.instance.isPlayingContest)
        {
            int earnedCoins = UserProfile.EM_Ones * UserProfile.EM_Coins[0] +
            UserProfile.EM_Twos * UserProfile.EM_Coins[1] +
            UserProfile.EM_Threes * UserProfile.EM_Coins[2] +
            UserProfile.EM_Fours * UserProfile.EM_Coins[3] +
            UserProfile.EM_Sixes * UserProfile.EM_Coins[4];
            coinsEarned.text = "Coins Earned: " + earnedCoins;
        }
        else
        {
            coinsEarned.text = string.Empty;
        }
        // Runs on every path, so the continue buttons are refreshed even when the final panel is
        // shown.
        ShowButtons();
    }


    void ShowButtons()
    {
        // The price grows linearly with the chances used: ExtraWicketCoins × (1 +
        // ExtraWicketCount). For example, a base of 100 coins with 2 chances used costs 300.
        // PressedCoins charges the same amount.
        int coinsToSpend = UserProfile.ExtraWicketCoins + (UserProfile.ExtraWicketCount * UserProfile.ExtraWicketCoins);
        CoinsSpendLabel.text = "SPEND " + coinsToSpend;
        NoCoinsSpendLabel.text = "SPEND " + coinsToSpend;
        // When the balance is too low, the disabled twin button is shown in place of the spend
        // button.
        if (UserProfile.Coins >= coinsToSpend)
        {
            NGUITools.SetActive(SpendCoinsBtn, true);
            NGUITools.SetActive(NoSpendCoinsBtn, false);
        }
        else
        {
            NGUITools.SetActive(SpendCoinsBtn, false);
            NGUITools.SetActive(NoSpendCoinsBtn, true);
        }
        // The video button is live when either video source has an ad ready. PressedVideo checks
        // the two sources in the opposite order.
        if (WatchVideoScript.Instance.IsVideoAvailable || MoPubAndEventListener.Instance.isRewardedReadyToPlay())
        {
            NGUITools.SetActive(WatchVideoBtn, true);
            NGUITools.SetActive(NoWatchVideosBtn, false);
        }
        else
        {
            NGUITools.SetActive(WatchVideoBtn, false);
            NGUITools.SetActive(NoWatchVideosBtn, true);
        }
    }
    /// <summary>
    /// Undoes ShowMe's display changes so play can continue. The banner, the continue and endless
    /// panels, the character and its camera are removed, and the scene light and scoreboard come
    /// back.
    /// </summary>
    void HideMe()
    {
        MoPubAndEventListener.Instance.hideTheBannerAd();
        NGUITools.SetActive(continueScreen, false);
        NGUITools.SetActive(endlessGOScreen, false);
        if (!SettingsPrefs.selectedGender)
        {
            uiCharacter[0].SetActive(false);
        }
        else
        {
            uiCharacter[1].SetActive(false);
        }
        uiCharacterCam.SetActive(false);

        _LightSrc.SetActive(true);
        Scoreboard.instance.Hide(false);
    }

    public bool isAdShownOnCoinsSpend = false;
    /// <summary>
    /// Used after an extra chance is granted. It stops the UI music, clears the screen and tells
    /// GameModel the animation has completed.
    /// </summary>
    IEnumerator ResumeGame()
    {
        SoundManager.Instance.StopUiBGM();
        HideMe();
        GameModel.instance.AnimationCompleted();
        // Waits half a second, then opens the pause menu and presses its resume, so play restarts
        // through the pause screen's own resume path.
        yield return new WaitForSeconds(0.5f);
        GamePauseScreen.instance.ShowPauseMenu();
        GamePauseScreen.instance.ResumePressed();
        // The flag stays true from PressedCoins until this point, which covers the wait and the
        // resume calls.
        isAdShownOnCoinsSpend = false;
    }

    /// <summary>
    /// Animates the mission star reveal. It reads mCatDat[catVal - 1].mRawDat[tierVal - 1], so
    /// catVal and tierVal are 1-based and a value of 0 would throw. Stars earned on an earlier play
    /// show an "already got" coin line, and new stars show the coin reward at 500 coins per star.
    /// </summary>
    IEnumerator SetStars()
    {
        coinsForMission.text = string.Empty + 0;
        coinsAqBefore.text = "You already got 0\nfor this mission.";
        int starsPerMission = MissionClass.mCatDat[MissionClass.catVal - 1].mRawDat[MissionClass.tierVal - 1].starsPerMission;
        int lastAcqStars = MissionClass.mCatDat[MissionClass.catVal - 1].mRawDat[MissionClass.tierVal - 1].lastAcqStars;
        // curAcqStars above zero means this play earned more stars than the stored best.
        int curAcqStars = starsPerMission - lastAcqStars;

        // Written before the reveal, so an interrupted coroutine still records the new best.
        // Replaying with fewer stars than before keeps the earlier best.
        MissionClass.mCatDat[MissionClass.catVal - 1].mRawDat[MissionClass.tierVal - 1].lastAcqStars = Mathf.Max(starsPerMission, lastAcqStars);
        // No improvement: the stars are stepped through under statusTxt_2 with "already got" text,
        // over a 0.25 s pause followed by two 0.75 s pauses.
        if (curAcqStars <= 0)
        {
            NGUITools.SetActive(statusTxt_0, false);
            NGUITools.SetActive(statusTxt_2, true);
            yield return new WaitForSeconds(0.25f);
            if (starsPerMission >= 1)
            {
                starSprite.spriteName = "mission-complete-star-01";
                coinsAqBefore.text = "You already got 500\nfor this mission.";
            }
            yield return new WaitForSeconds(0.75f);
            if (starsPerMission >= 2)
            {
                starSprite.spriteName = "mission-complete-star-02";
                coinsAqBefore.text = "You already got 1000\nfor this mission.";
            }
            yield return new WaitForSeconds(0.75f);
            if (starsPerMission >= 3)
            {
                starSprite.spriteName = "mission-complete-star-03";
                coinsAqBefore.text = "You already got 1500\nfor this mission.";
            }
        }
        else
        {
            // Improvement: each star is checked against the old best. For example, starsPerMission
            // 2 and lastAcqStars 1 show star 1 as "already got 500" and star 2 as new, with 1000
            // coins.
            NGUITools.SetActive(statusTxt_0, false);
            NGUITools.SetActive(statusTxt_2, false);
            if (starsPerMission >= 1)
            {
                starSprite.spriteName = "mission-complete-star-01";
                if (lastAcqStars >= 1)
                {
                    NGUITools.SetActive(statusTxt_0, false);
                    NGUITools.SetActive(statusTxt_2, true);
                    coinsAqBefore.text = "You already got 500\nfor this mission.";
                }
                else
                {
                    NGUITools.SetActive(statusTxt_0, true);
                    NGUITools.SetActive(statusTxt_2, false);
                    coinsForMission.text = string.Empty + 500;
                }
            }
            yield return new WaitForSeconds(0.75f);
            if (starsPerMission >= 2)
            {
                starSprite.spriteName = "mission-complete-star-02";
                if (lastAcqStars >= 2)
                {
                    NGUITools.SetActive(statusTxt_0, false);
                    NGUITools.SetActive(statusTxt_2, true);
                    coinsAqBefore.text = "You already got 1000\nfor this mission.";
                }
                else
                {
                    NGUITools.SetActive(statusTxt_0, true);
                    NGUITools.SetActive(statusTxt_2, false);
                    coinsForMission.text = string.Empty + 1000;
                }
            }
            yield return new WaitForSeconds(0.75f);
            if (starsPerMission == 3)
            {
                NGUITools.SetActive(statusTxt_0, true);
                NGUITools.SetActive(statusTxt_2, false);
                starSprite.spriteName = "mission-complete-star-03";
                coinsForMission.text = string.Empty + 1500;
            }
        }
    }

    /// <summary>
    /// Pays for another chance at the price ShowButtons displays. The cost is read before
    /// ExtraWicketCount rises, so the next offer is one step dearer: 100, then 200, then 300 with a
    /// base of 100.
    /// </summary>
    public void PressedCoins()
    {
        UserProfile.Coins -= (UserProfile.ExtraWicketCoins + (UserProfile.ExtraWicketCount * UserProfile.ExtraWicketCoins));
        UserProfile.SpentCoins += (UserProfile.ExtraWicketCoins + (UserProfile.ExtraWicketCount * UserProfile.ExtraWicketCoins));
        UserProfile.ExtraWicketCount++;
        if (CONTROLLER.gameMode == "missionsmode")
        {
            // In missions, one wicket is restored and Missions gains a star. Endless play changes
            // no wicket count here.
            CONTROLLER.currentMatchWickets--;

            Missions.instance.stars++;
            Scoreboard.instance.UpdateScoreCard();
        }
        // The new balance is saved before the ad and the resume.
        PlayerPrefsManager.SaveCoins();
        MoPubAndEventListener.Instance.showTheInterestialAd();
        // Marks that an interstitial was requested for this purchase. ResumeGame clears the mark
        // at its end.
        isAdShownOnCoinsSpend = true;

        if (CONTROLLER.gameMode == "endlessmode")
        {
            AnalyticsController.LogEvent("Endless", "Coins");
        }
        else
        {
            AnalyticsController.LogEvent("Missions", "Coins");
        }

        StartCoroutine(ResumeGame());
        Debug.Log("Pressed Coins");
    }

    /// <summary>
    /// Hides the character camera and opens the store only after a connection check.
    /// </summary>
    public void PressedDisabledCoins()
    {
        uiCharacterCam.SetActive(false);
        StartCoroutine(CheckNetForStore());
    }

    IEnumerator CheckNetForStore()
    {
        // Waits for the connection check to finish before reading IsNetworkConnected.
        yield return StartCoroutine(NetworkManager.Instance.CheckInternetConnection());
        if (NetworkManager.Instance.IsNetworkConnected)
        {
            // AddChild creates the store prefab under this object. EnableCamera turns the
            // character back on and refreshes the buttons, which matters if the balance has
            // changed.
            NGUITools.AddChild(gameObject, storeObject);
        }
        else
        {
            GroundScriptHandler.Instance.ShowNoInternetPopup();
        }
    }

    public void EnableCamera()
    {
        uiCharacterCam.SetActive(true);
        ShowButtons();
    }

    public void PressedVideo()
    {
        Debug.Log("Pressed Video");
        // The ad listener's rewarded video is preferred; WatchVideoScript is the fallback.
        if (MoPubAndEventListener.Instance.isRewardedReadyToPlay())
        {
            MoPubAndEventListener.Instance.showTheRewardedVideo();
        }
        else
        {
            WatchVideoScript.Instance.ShowRewardedAd();
        }
    }

    /// <summary>
    /// Grants the same extra chance as PressedCoins without charging. It still raises
    /// ExtraWicketCount, so the coin price of the next offer also goes up.
    /// </summary>
    public void PostWatchVideo()
    {
        Debug.Log("PostWatchVideo");
        if (CONTROLLER.gameMode == "missionsmode")
        {
            CONTROLLER.currentMatchWickets--;

            Missions.instance.stars++;
            Scoreboard.instance.UpdateScoreCard();
        }
        if (CONTROLLER.gameMode == "endlessmode")
        {
            AnalyticsController.LogEvent("Endless", "Video");
        }
        else
        {
            AnalyticsController.LogEvent("Missions", "Video");
        }
        UserProfile.ExtraWicketCount++;
        StartCoroutine(ResumeGame());
    }

    /// <summary>
    /// Declines the continue offer and shows the final result. The endless high-score check here
    /// has no 10-run threshold, so any new best or tie plays a win animation.
    /// </summary>
    public void PressedSkip()
    {
        SoundManager.Instance.StopUiBGM();
        NGUITools.SetActive(continueScreen, false);
        if (CONTROLLER.gameMode == "endlessmode")
        {
            NGUITools.SetActive(endlessGOScreen, true);
            score.text = "You have scored " + CONTROLLER.currentMatchScores + " runs\nfrom " + CONTROLLER.currentMatchBalls + " balls.";
            if (CONTROLLER.currentMatchScores >= UserProfile.EndlessModeTopScore)
            {
                UserProfile.EndlessModeTopScore = CONTROLLER.currentMatchScores;
                PlayerPrefsManager.SaveEndlessModeScore();

                int x = UnityEngine.Random.Range(0, 4);
                SoundManager.Instance.PlayUiBaseBGM(true);
                if (x == 0)
                {
                    SoundManager.Instance.PlayUiSubBGM(0);
                    //GO - W1
                    uiCharAnim.Play("UI_Win1");
                }
                else if (x == 1)
                {
                    //GO - W2
                    uiCharAnim.Play("UI_Win2");
                }
                else if (x == 2)
                {
                    //GO - W3
                    uiCharAnim.Play("UI_Win3");
                }
                else
                {
                    //GO - W4
                    uiCharAnim.Play("UI_Win4");
                    uiCharacterCam.gameObject.transform.localEulerAngles = new Vector3(0, -6, 0);
                    uiCharacterCam.gameObject.transform.localPosition = new Vector3(3f, 1.08f, 5.4f);
                }
                personalBest.text = string.Empty;
                NGUITools.SetActive(blackBG, false);

                newHSTxt.text = UserProfile.EndlessModeTopScore + " RUNS";
                NGUITools.SetActive(highScoreAnim, true);
            }
            else
            {
                //GO - L1
                uiCharAnim.Play("UI_Lost1");
                uiCharCamAnim.Play("CamAnimation");
                animPlayed = "UI_Lost1";
                NGUITools.SetActive(blackBG, true);
                personalBest.text = "YOUR PERSONAL BEST: " + UserProfile.EndlessModeTopScore + " RUNS";
            }
            // Uploads the stored best whichever branch ran.
            StartCoroutine(PHPManager.Instance.SetLeaderboardScore(UserProfile.EndlessModeTopScore));
            SoundManager.Instance.PlayUiBaseBGM(true);
            SoundManager.Instance.PlayUiSubBGM(1);
        }
        else
        {
            NGUITools.SetActive(continueScreen, false);
            NGUITools.SetActive(missionGOScreen, true);
            NGUITools.SetActive(missionGOScreen_Defeat, true);

            SoundManager.Instance.PlayUiBaseBGM(true);
            SoundManager.Instance.PlayUiSubBGM(1);
            //GO - L1
            uiCharAnim.Play("UI_Lost1");
            uiCharCamAnim.Play("CamAnimation");
            animPlayed = "UI_Lost1";
        }
        if (CONTROLLER.gameMode == "missionsmode")
        {
            AnalyticsController.LogEvent("Missions", "Failed");
        }
        else if (CONTROLLER.gameMode == "endlessmode")
        {
            AnalyticsController.LogEvent("Endless", "Failed");
        }
    }

    /// <summary>
    /// Freezes the character and shows the loading screen before the connection check;
    /// _PressedLeaderboard decides what opens next.
    /// </summary>
    public void PressedLeaderboard()
    {
        PauseAnimations(true);
        uiCharacterCam.SetActive(false);
        GroundScriptHandler.Instance.ShowLoadingScreen();
        StartCoroutine(_PressedLeaderboard());
    }

    /// <summary>
    /// Freezing sets the speed to 0.001 rather than 0, so the animations keep playing but barely
    /// move. Resuming sets the speed back to 1 and, after a loss, restarts the loss animation and
    /// the camera animation from the beginning.
    /// </summary>
    public void PauseAnimations(bool isTrue)
    {
        if (isTrue)
        {
            foreach (AnimationState state in uiCharAnim)
            {
                state.speed = 0.001f;
            }
            foreach (AnimationState state in uiCharCamAnim)
            {
                state.speed = 0.001f;
            }
        }
        else
        {
            Debug.Log("animPlayed " + animPlayed);
            foreach (AnimationState state in uiCharAnim)
            {
                state.speed = 1f;
            }
            foreach (AnimationState state in uiCharCamAnim)
            {
                state.speed = 1f;
            }
            if (animPlayed == "UI_Lost1")
            {
                uiCharAnim.Stop(animPlayed);
                uiCharCamAnim.Stop("CamAnimation");
                uiCharAnim.Play(animPlayed);
                uiCharCamAnim.Play("CamAnimation");
            }
        }
    }

    IEnumerator _PressedLeaderboard()
    {
        // canPressBackBtn is set before the network wait; PressedHome sets it back to false.
        CONTROLLER.canPressBackBtn = true;
        yield return StartCoroutine(NetworkManager.Instance.CheckInternetConnection());
        if (NetworkManager.Instance.IsNetworkConnected)
        {
            // With no player name the leaderboard does not open. The loading screen is hidden and
            // the not-signed-in prompt is shown instead.
            if (UserProfile.PlayerName == string.Empty)
            {
                GroundScriptHandler.Instance.HideLoadingScreen();
                uiCharacterCam.SetActive(false);
                GroundScriptHandler.Instance.ShowNotSignedIn();
            }
            else
            {
                // On the signed-in path the loading screen stays up for whichever leaderboard
                // opens.
                if (ContestController.instance.isPlayingContest)
                {
                    ContestLeaderboard.Instance.Show();
                }
                else
                {
                    LeaderboardScript.Instance.Show();
                }
            }
        }
        else
        {
            uiCharacterCam.SetActive(false);
            GroundScriptHandler.Instance.HideLoadingScreen();
            GroundScriptHandler.Instance.ShowNoInternetPopup();
        }
    }

    /// <summary>
    /// Leaves the game-over screen for the main menu. It resets the mission values, hides the
    /// character and panels, and either shows an interstitial or starts GameQuitted.
    /// </summary>
    public void PressedHome()
    {
        if (ContestController.instance.isPlayingContest)
        {
            MoPubAndEventListener.Instance.hideTheBannerAd();
        }
        CONTROLLER.canPressBackBtn = false;
        Missions.instance.ResetValues();
        if (!SettingsPrefs.selectedGender)
        {
            uiCharacter[0].SetActive(false);
        }
        else
        {
            uiCharacter[1].SetActive(false);
        }
        uiCharacterCam.SetActive(false);
        NGUITools.SetActive(bgIMG, true);

        NGUITools.SetActive(continueScreen, false);
        NGUITools.SetActive(missionGOScreen, false);
        // CurrentPage becomes "mainmenupage" before the quit or the ad starts.
        CONTROLLER.CurrentPage = "mainmenupage";
        if (CONTROLLER.gameMode == "missionsmode")
        {
            if (AdStatus.missions_GameOver_Exit && AdStatus.isInterstitialLoaded && !UserProfile.is_ads_removed)
            {
                // When an interstitial is shown, pageFrom records the exit, and GameQuitted is not
                // started on this path.
                AdStatus.pageFrom = "From_GameOver_Quit";
                MoPubAndEventListener.Instance.showTheInterestialAd();
            }
            else
                StartCoroutine(GameModel.instance.GameQuitted());
        }
        else
        {
            if (AdStatus.endless_GameOver_Exit && AdStatus.isInterstitialLoaded && !UserProfile.is_ads_removed)
            {
                AdStatus.pageFrom = "From_GameOver_Quit";
                MoPubAndEventListener.Instance.showTheInterestialAd();
            }
            else
                StartCoroutine(GameModel.instance.GameQuitted());

            // Contest state is cleared only in the non-missions branch.
            if (ContestController.instance.isPlayingContest)
            {
                ContestController.instance.isPlayingContest = false;
            }
        }
        GroundController.instance.stopAllAnimations();
    }

    public void PressedShare()
    {
        // If the mode is neither endless nor missions, the empty string is passed to
        // ShareGameOver.
        string shareVal = string.Empty;
        if (CONTROLLER.gameMode == "endlessmode")
        {
            if (ContestController.instance.isPlayingContest)
            {
                // Range(0, 9) picks an index from 0 to 8, so shareMessage needs at least nine
                // entries. Contest shares go through ShareScreenshot and return early, skipping
                // ShareGameOver.
                shareVal = ContestController.instance.shareMessage[UnityEngine.Random.Range(0, 9)] + " http://download.example/bat-attack #UGameOn";
                ShareScreenshot.instance.Share(shareVal);
                return;
            }
            else
            {
                if (UserProfile.PlayerName != string.Empty)
                {
                    shareVal = UserProfile.PlayerName + " has scored " + CONTROLLER.currentMatchScores + " Runs in Endless mode. Try to beat it.";
                }
                else
                {
                    shareVal = "I have scored " + CONTROLLER.currentMatchScores + " Runs in Endless mode. Try to beat it.";
                }
            }

        }
        else if (CONTROLLER.gameMode == "missionsmode")
        {
            if (UserProfile.PlayerName != string.Empty)
            {
                // The star count comes from the same mCatDat entry that SetStars reads, using
                // 1-based catVal and tierVal.
                shareVal = UserProfile.PlayerName + " has accomplished mission " + MissionClass.catVal + "-" + MissionClass.tierVal + " with " + MissionClass.mCatDat[MissionClass.catVal - 1].mRawDat[MissionClass.tierVal - 1].starsPerMission + " Stars. Try to beat it.";
            }
            else
            {
                shareVal = "I have accomplished mission " + MissionClass.catVal + "-" + MissionClass.tierVal + " with " + MissionClass.mCatDat[MissionClass.catVal - 1].mRawDat[MissionClass.tierVal - 1].starsPerMission + " Stars. Try to beat it.";
            }
        }
        ShareGameOver(shareVal);
        Debug.Log("Pressed Share");
    }

    public void PressedReplay()
    {
        if (!SettingsPrefs.selectedGender)
        {
            uiCharacter[0].SetActive(false);
        }
        else
        {
            uiCharacter[1].SetActive(false);
        }
        uiCharacterCam.SetActive(false);
        NGUITools.SetActive(bgIMG, true);
        // AnimationScreen is hidden only when its local x is exactly 0.
        if (AnimationScreen.instance.gameObject.transform.localPosition.x == 0.0f)
        {
            AnimationScreen.instance.Hide(true);
        }
        if (CONTROLLER.gameMode == "missionsmode")
        {
            Missions.instance.ResetValues();
            Missions.instance.SetScoreTarget();
        }

        GroundScriptHandler.Instance.ShowLoadingScreen();
        NGUITools.SetActive(continueScreen, false);
        NGUITools.SetActive(missionGOScreen, false);
        GameModel.instance.ReStartGame();
        // A fresh game starts continue pricing over.
        UserProfile.ExtraWicketCount = 0;
        CONTROLLER.CurrentPage = string.Empty;
        if (CONTROLLER.gameMode == "missionsmode")
        {
            // When an interstitial is shown, pageFrom records the restart and no scene load starts
            // here.
            if (AdStatus.missions_GameOver_Restart && AdStatus.isInterstitialLoaded && !UserProfile.is_ads_removed)
            {
                AdStatus.pageFrom = "From_GameOver_Restart";
                MoPubAndEventListener.Instance.showTheInterestialAd();
            }
            else
            {
                if (!SettingsPrefs.selectedGender)
                {
                    // The ground scene follows the character choice: Ground_M when selectedGender
                    // is false and Ground_F when it is true.
                    Application.LoadLevelAsync("Ground_M");
                }
                else
                {
                    Application.LoadLevelAsync("Ground_F");
                }
            }
        }
        else
        {
            if (AdStatus.endless_GameOver_Restart && AdStatus.isInterstitialLoaded && !UserProfile.is_ads_removed)
            {
                AdStatus.pageFrom = "From_GameOver_Restart";
                MoPubAndEventListener.Instance.showTheInterestialAd();
            }
            else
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
        }
    }

    /// <summary>
    /// Advances to the next mission. Tier 15 wraps to tier 1 of the next category, so 3-15 becomes
    /// 4-1 and 3-7 becomes 3-8. The change comes first, so ResetValues, SetScoreTarget and
    /// ReStartGame below all run with the new mission.
    /// </summary>
    public void PressedNextMission()
    {
        if (MissionClass.tierVal == 15)
        {
            MissionClass.catVal++;
            MissionClass.tierVal = 1;
        }
        else
        {
            MissionClass.tierVal++;
        }
        if (!SettingsPrefs.selectedGender)
        {
            uiCharacter[0].SetActive(false);
        }
        else
        {
            uiCharacter[1].SetActive(false);
        }
        uiCharacterCam.SetActive(false);
        NGUITools.SetActive(bgIMG, true);
        GroundScriptHandler.Instance.ShowLoadingScreen();
        NGUITools.SetActive(continueScreen, false);
        NGUITools.SetActive(missionGOScreen, false);
        Missions.instance.ResetValues();
        Missions.instance.SetScoreTarget();
        CONTROLLER.CurrentPage = string.Empty;
        if (AnimationScreen.instance.gameObject.transform.localPosition.x == 0.0f)
        {
            AnimationScreen.instance.Hide(true);
        }
        GameModel.instance.ReStartGame();
        // Uses its own ad flag but the same "From_GameOver_Restart" pageFrom as PressedReplay.
        if (AdStatus.missions_GameOver_NM && AdStatus.isInterstitialLoaded && !UserProfile.is_ads_removed)
        {
            AdStatus.pageFrom = "From_GameOver_Restart";
            MoPubAndEventListener.Instance.showTheInterestialAd();
        }
        else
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
    }
}
