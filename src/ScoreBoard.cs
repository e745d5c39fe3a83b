/*
 * Drives the in-match scoreboard for the endless, missions and multiplayer modes and the
 * multiplayer game-over screen. Awake registers the static instance, hides every score panel and
 * clears the per-over ball slots; Hide(false) later shows the panel that matches
 * CONTROLLER.gameMode. In multiplayer, SortAndRankScores orders and ranks Multiplayer.playerScores
 * and then redraws the rows through UpdateMultiplayerScores, and AnimateBoard slides each row to
 * the slot for its position. At match end, SetMultiplayerGameOverTexts must run before
 * ShowMultiPlayerGameOver, because the second reads the rank, name and score arrays that the first
 * fills.
 */
using System;
using System.Collections;
using UnityEngine;

public class Scoreboard : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently woken Scoreboard so other scripts can reach it without a
    /// reference.
    /// </summary>
    public static Scoreboard instance;

    public TweenAlpha FadeObject;

    public UIToggle MuteBtn;

    public GameObject _ScoreHandler_Multiplayer;

    public GameObject _ScoreHandler_Endless;

    public GameObject _ScoreHandler_Missions;

    /// <summary>
    /// Found by name in Awake and used by GetScreenPoint, so ScreenPos only works after Awake has
    /// run.
    /// </summary>
    private Camera renderCam;

    private Vector3 pausePos;

    private Vector3 mutePos;

    public UILabel[] CurrentScore;

    public UILabel[] BallsFaced;

    public UILabel wicketCount;

    public UILabel targetTxt;

    public UILabel bestScoreTxt;

    public UILabel missionDesc;

    public UILabel positionTxt;

    public UILabel numberTxt;

    public UILabel MultiplayerTotalOversLabel;

    public UITable MultiplayerTable;

    public UILabel[] multiplayerRank;

    public UILabel[] multiplayerUsername;

    public UILabel[] multiplayerScore;

    public UILabel[] multiplayerLastScore;

    public GameObject MultiplayerGameOverPage;

    public UITable MultiplayerGameOverTable;

    public UILabel multiplayerPositionTxt;

    public UILabel multiplayerPosSuperTxt;

    public UILabel multiplayerEarnings;

    public GameObject WaitForOthersPanel;

    public GameObject WaitForOthersWicketsOverPanel;

    public GameObject[] MultiplayerPlayerScoreBG;

    public GameObject _UICharacterCamera;

    /// <summary>
    /// Indexed 0 when SettingsPrefs.selectedGender is false and 1 when it is true; every method
    /// that shows, hides or animates the character uses this same choice.
    /// </summary>
    public GameObject[] _UICharacter;

    public Animation _UICharCamAnim;

    /// <summary>
    /// Filled by SetAnimatorVal from the selected character; ShowMultiPlayerGameOver calls that
    /// first so the win and loss clips play on the visible model.
    /// </summary>
    private Animation _UICharAnimator;

    public GameObject pauseButtonEndlessMode;

    public GameObject pauseButtonMissionsMode;

    public GameObject multiplayerFinalBallCountdown;

    public UILabel ballsLeftInMultiplayer;

    public GameObject _LightSrc;

    public UIButton replayButton;

    public UILabel replayCountdown;

    public TweenScale ReplayMatchButtonScale;

    /// <summary>
    /// Player count at the last scoreboard refresh, taken in Awake and brought up to date at the
    /// end of UpdateMultiplayerScores.
    /// </summary>
    private int playerCount;

    private int tempRank;

    public TweenPosition[] tweenPos;

    /// <summary>
    /// plyrCount, rnk, uname and scr hold a copy of the final standings, taken by
    /// SetMultiplayerGameOverTexts and read by ShowMultiPlayerGameOver.
    /// </summary>
    private int plyrCount;

    private int[] rnk;

    private string[] uname;

    private string[] scr;

    /// <summary>
    /// Message built on the game-over screen from the local player's rank and sent by
    /// ShareMultiplayer; it stays empty until a game-over row matches the player's name.
    /// </summary>
    private string contentToShare = string.Empty;

    /// <summary>
    /// Local y for each of the five board slots, indexed by RankPos - 1, so RankPos 1 maps to
    /// -59.24708 and each lower slot sits 74 units further down.
    /// </summary>
    private float[] yPos = new float[] { -59.24708f, -133.2471f, -207.2471f, -281.2471f, -355.2471f };

    public bool ReturnWaitState()
    {
        return this.WaitForOthersPanel.activeSelf;
    }

    public void ReplayCountdown(int time)
    {
        // The coin check comes first: with too few coins the button stays disabled and its pulse
        // tween is reset to scale one, whatever time remains.
        if (UserProfile.Coins < Multiplayer.entryCoins)
        {
            this.replayButton.GetComponent<Collider>().enabled = false;
            this.replayButton.state = UIButtonColor.State.Disabled;
            this.replayCountdown.text = "NOT ENOUGH COINS FOR REPLAY";
            this.ReplayMatchButtonScale.enabled = false;
            this.ReplayMatchButtonScale.ResetToBeginning();
            this.ReplayMatchButtonScale.transform.localScale = Vector3.one;
        }
        else
        {
            // A time above 1 shows the countdown and keeps the button clickable; at 1 or below the
            // label reads disabled, the pulse stops and the button is disabled, so "REPLAY IN 1"
            // is never shown.
            if (time > 1)
            {
                this.replayCountdown.text = "REPLAY IN " + time;
            }
            else
            {
                this.replayCountdown.text = "REPLAY DISABLED";
                this.ReplayMatchButtonScale.enabled = false;
                this.ReplayMatchButtonScale.ResetToBeginning();
                this.ReplayMatchButtonScale.transform.localScale = Vector3.one;
            }


            if (time > 1)
            {
                this.replayButton.GetComponent<Collider>().enabled = true;
                this.replayButton.state = UIButtonColor.State.Normal;
            }
            else
            {
                this.replayButton.GetComponent<Collider>().enabled = false;
                this.replayButton.state = UIButtonColor.State.Disabled;
            }
        }
    }

    public void ReplayMatch()
    {
        ServerManager.Instance.RematchRoom();
    }

    public void UpdateMultiplayerBallsLeft()
    {
        // -1 means no countdown; only 2-over and 5-over matches produce a value, and any other
        // over count hides the countdown.
        int ballsLeft = -1;
        if (Multiplayer.overs == 2)
        {
            // A 2-over match has 12 balls and the countdown appears after ball 8, so 10 balls
            // bowled shows "2 BALLS LEFT" and 11 shows "1 BALL LEFT".
            if (CONTROLLER.currentMatchBalls > 8)
            {
                ballsLeft = 12 - CONTROLLER.currentMatchBalls;
            }
        }
        else if (Multiplayer.overs == 5 && CONTROLLER.currentMatchBalls > 23)
        {
            // A 5-over match has 30 balls and the countdown covers the last six, so 27 balls
            // bowled shows "3 BALLS LEFT".
            ballsLeft = 30 - CONTROLLER.currentMatchBalls;
        }
        if (ballsLeft != -1)
        {
            NGUITools.SetActive(this.multiplayerFinalBallCountdown, true);
            // Only a count of exactly one takes the singular form, so a count of 0 reads "0 BALLS
            // LEFT".
            if (ballsLeft != 1)
            {
                this.ballsLeftInMultiplayer.text = ballsLeft + " BALLS LEFT";
            }
            else
            {
                this.ballsLeftInMultiplayer.text = ballsLeft + " BALL LEFT";
            }
        }
        else
        {
            NGUITools.SetActive(this.multiplayerFinalBallCountdown, false);
        }
    }

    public void ShowWait()
    {
        SixDistanceScript.Instance.HideSixDistance();
        NGUITools.SetActive(this.WaitForOthersPanel, true);
    }

    public void HideWait()
    {
        NGUITools.SetActive(this.WaitForOthersPanel, false);
    }

    public void ShowWicketsWait()
    {
        NGUITools.SetActive(this.WaitForOthersWicketsOverPanel, true);
    }

    public void HideWicketsWait()
    {
        NGUITools.SetActive(this.WaitForOthersWicketsOverPanel, false);
    }

    public void HideCharacterOnPopups()
    {
        if (!SettingsPrefs.selectedGender)
        {
            this._UICharacter[0].SetActive(false);
        }
        else
        {
            this._UICharacter[1].SetActive(false);
        }
        this._UICharacterCamera.SetActive(false);
        // Turns the scene light back on, the reverse of what ShowMultiPlayerGameOver does when it
        // brings up the character camera.
        this._LightSrc.SetActive(true);
    }

    private void SetAnimatorVal()
    {
        if (!SettingsPrefs.selectedGender)
        {
            this._UICharAnimator = this._UICharacter[0].GetComponent<Animation>();
        }
        else
        {
            this._UICharAnimator = this._UICharacter[1].GetComponent<Animation>();
        }
    }

    public void SetMultiplayerGameOverTexts()
    {
        // Copies each player's rank, name and score into this object's arrays so the game-over
        // screen reads one fixed snapshot of the standings.
        this.plyrCount = Multiplayer.playerCount;
        this.rnk = new int[this.plyrCount];
        this.uname = new string[this.plyrCount];
        this.scr = new string[this.plyrCount];
        for (int i = 0; i < this.plyrCount; i++)
        {
            this.rnk[i] = Multiplayer.playerScores[i].Rank;
            this.uname[i] = Multiplayer.playerScores[i].Username;
            this.scr[i] = Multiplayer.playerScores[i].Score;
        }
    }

    public void ShowMultiPlayerGameOver(int earnings)
    {
        // Clears the current page name before the game-over page is shown.
        CONTROLLER.CurrentPage = string.Empty;

        this.SetAnimatorVal();
        NGUITools.SetActive(this._ScoreHandler_Multiplayer, false);
        NGUITools.SetActive(this.MultiplayerGameOverPage, true);
        // The table's labels are taken in child order as groups of three per row (rank, name,
        // score), and sprites[i] is the background of row i, so the table needs five such rows in
        // that order.
        UILabel[] labels = this.MultiplayerGameOverTable.GetComponentsInChildren<UILabel>();

        UISprite[] sprites = this.MultiplayerGameOverTable.GetComponentsInChildren<UISprite>();
        // The 3D character and its camera are shown only when neither the server-disconnected
        // popup nor the no-internet popup is up, so the model does not appear over them.
        if (!GroundScriptHandler.Instance.serverDisconnectedPopup.activeInHierarchy && !GroundScriptHandler.Instance.noInternetPopup.activeInHierarchy)
        {
            this._LightSrc.SetActive(false);
            this._UICharacterCamera.SetActive(true);
            if (!SettingsPrefs.selectedGender)
            {
                this._UICharacter[0].SetActive(true);
            }
            else
            {
                this._UICharacter[1].SetActive(true);
            }
        }
        int labelIndex = 0;
        int shareDefined = 0;
        // Fills exactly five rows; rows beyond the player count lose their background and have
        // their text cleared, and labelIndex moves on by three every pass either way.
        for (int i = 0; i < 5; i++)
        {
            if (i < this.plyrCount)
            {
                labels[labelIndex].text = this.rnk[i].ToString();
                labels[labelIndex + 1].text = this.uname[i].ToUpper();
                labels[labelIndex + 2].text = this.scr[i];
                // The local player's row is found by display name, so another player with the same
                // name would also be highlighted.
                if (this.uname[i] == UserProfile.PlayerName)
                {
                    sprites[i].spriteName = "Brown-light-round-recat";
                    this.multiplayerPositionTxt.text = "YOU ARE " + this.rnk[i];
                    if (this.rnk[i] == 1)
                    {
                        this.multiplayerPosSuperTxt.text = "ST";
                        // Random.Range with int bounds excludes the upper bound, so this picks one
                        // of four win clips (0 to 3); only the fourth also moves and turns the
                        // character camera.
                        int winAnimation = UnityEngine.Random.Range(0, 4);
                        SoundManager.Instance.PlayUiBaseBGM(true);
                        if (winAnimation == 0)
                        {
                            SoundManager.Instance.PlayUiSubBGM(0);
                            this._UICharAnimator.Play("UI_Win1");
                        }
                        else if (winAnimation == 1)
                        {
                            this._UICharAnimator.Play("UI_Win2");
                        }
                        else if (winAnimation == 2)
                        {
                            this._UICharAnimator.Play("UI_Win3");
                        }
                        else
                        {
                            this._UICharAnimator.Play("UI_Win4");
                            this._UICharacterCamera.gameObject.transform.localEulerAngles = new Vector3(0f, -6f, 0f);
                            this._UICharacterCamera.gameObject.transform.localPosition = new Vector3(3f, 1.08f, 5.4f);
                        }
                    }
                    else
                    {
                        SoundManager.Instance.PlayUiBaseBGM(true);
                        SoundManager.Instance.PlayUiSubBGM(1);
                        this._UICharAnimator.Play("UI_Lost1");
                        this._UICharCamAnim.Play("CamAnimation");
                        // The suffix is chosen from the rank in Multiplayer.playerScores at the
                        // same index, while the headline uses the copied rnk value.
                        if (Multiplayer.playerScores[i].Rank == 2)
                        {
                            this.multiplayerPosSuperTxt.text = "ND";
                        }
                        else if (Multiplayer.playerScores[i].Rank == 3)
                        {
                            this.multiplayerPosSuperTxt.text = "RD";
                        }
                        else
                        {
                            this.multiplayerPosSuperTxt.text = "TH";
                        }
                    }
                    // Defining content to share here....
                    if (this.plyrCount == 1)
                    {
                        // shareDefined keeps the first matching row's message, so later rows with
                        // the same name cannot overwrite it.
                        if (shareDefined == 0)
                        {
                            this.contentToShare = UserProfile.PlayerName + " came " + this.rnk[i] + this.multiplayerPosSuperTxt.text
                                + " in Bat Attack Cricket - " + (this.plyrCount + 1) + " player Multiplayer match.";
                        }
                        shareDefined = 1;
                    }
                    else
                    {
                        if (shareDefined == 0)
                        {
                            this.contentToShare = UserProfile.PlayerName + " came " + this.rnk[i] + this.multiplayerPosSuperTxt.text
                                + " in Bat Attack Cricket - " + this.plyrCount + " player Multiplayer match.";
                        }
                        shareDefined = 1;
                    }
                    // Turns the local player's three labels white to set that row apart.
                    labels[labelIndex].color = Color.white;
                    labels[labelIndex + 1].color = Color.white;
                    labels[labelIndex + 2].color = Color.white;
                }
            }
            else
            {
                NGUITools.SetActive(sprites[i].gameObject, false);
                labels[labelIndex].text = string.Empty;
                labels[labelIndex + 1].text = string.Empty;
                labels[labelIndex + 2].text = string.Empty;
            }
            labelIndex += 3;
        }
        // The bonus line appears only while the session match counter is 1; incrementing and
        // saving it here means later matches show only the plain earnings line.
        if (UserProfile.MultiplayerMatchCountInThisSession == 1)
        {
            this.multiplayerEarnings.text = "YOU EARNED " + earnings + " COINS\nBONUS EARNED " + earnings + " COINS";
            UserProfile.MultiplayerMatchCountInThisSession++;
            PlayerPrefsManager.SaveMultiplayerCount();
        }
        else
        {
            this.multiplayerEarnings.text = "YOU EARNED " + earnings + " COINS";
        }
        // Disconnects from the server and sets roomType to -1 after the results are drawn.
        ServerManager.Instance.Disconnect();
        Multiplayer.roomType = -1;
    }

    public void ShareMultiplayer()
    {
        string subject = "Bat Attack Cricket";
        string shareBody = this.contentToShare + " You can download Bat Attack Cricket from http://download.example/game";
        Debug.Log("Shared :: " + shareBody);
        // Builds an Android ACTION_SEND intent of type text/plain carrying the subject and
        // message, then starts it from Unity's current activity so the system share sheet opens;
        // these Java calls only work in an Android player.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intent.Call<AndroidJavaObject>("setType", "text/plain");
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareBody);
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intent);
    }

    public void SetResChangeEvent(Vector2 vecT)
    {
        if (this._UICharacterCamera != null)
        {
            Camera characterCam = this._UICharacterCamera.GetComponent<Camera>();
            // In portrait the character camera's viewport is cut to a band scaleRatio high,
            // starting at scaleRatio / 2; with scaleRatio 0.5 it spans from 0.25 to 0.75 of the
            // screen height. In landscape it fills the whole screen.
            if (Screen.height > Screen.width)
            {
                characterCam.rect = new Rect(0f, ResolutionEventScript.scaleRatio / 2f, 1f, ResolutionEventScript.scaleRatio);
            }
            else
            {
                characterCam.rect = new Rect(0f, 0f, 1f, 1f);
            }
        }
    }

    public void GoToMainMenu()
    {
        // Leaves the server room, hides the character and its camera and shows the loading screen
        // before the main menu scene starts loading in the background.
        ServerManager.Instance.ExitRoom();
        if (!SettingsPrefs.selectedGender)
        {
            this._UICharacter[0].SetActive(false);
        }
        else
        {
            this._UICharacter[1].SetActive(false);
        }
        this._UICharacterCamera.SetActive(false);
        GroundScriptHandler.Instance.ShowLoadingScreen();
        Application.LoadLevelAsync("MainMenu");
    }

    public void SortAndRankScores()
    {
        // Copies the score references in order before sorting; temp is only a swap slot.
        MultiplayerScore[] sortedScores = new MultiplayerScore[Multiplayer.playerCount];
        MultiplayerScore temp = sortedScores[0];
        for (int i = 0; i < Multiplayer.playerCount; i++)
        {
            sortedScores[i] = Multiplayer.playerScores[i];
        }
        // Exchange sort by numeric score, highest first, so scores "45", "60" and "30" end up as
        // 60, 45, 30.
        for (int j = 0; j < sortedScores.Length; j++)
        {
            for (int k = j + 1; k < sortedScores.Length; k++)
            {
                if (int.Parse(sortedScores[j].Score) < int.Parse(sortedScores[k].Score))
                {
                    temp = sortedScores[j];
                    sortedScores[j] = sortedScores[k];
                    sortedScores[k] = temp;
                }
            }
        }
        // A second pass puts fewer wickets first among equal scores, so 50/1 moves ahead of 50/3.
        for (int l = 0; l < sortedScores.Length; l++)
        {
            for (int m = l + 1; m < sortedScores.Length; m++)
            {
                if (int.Parse(sortedScores[l].Score) == int.Parse(sortedScores[m].Score) && sortedScores[l].Wickets > sortedScores[m].Wickets)
                {
                    temp = sortedScores[l];
                    sortedScores[l] = sortedScores[m];
                    sortedScores[m] = temp;
                }
            }
        }
        // rank is a dense rank that only goes up after a run of tied entries ends, while rankPos
        // counts every position. For 50/1, 50/1, 40/2 this gives ranks 1, 1, 2 and positions 1, 2,
        // 3.
        int rank = 1;
        int rankPos = 1;
        for (int n = 0; n < sortedScores.Length; n++)
        {
            // Each entry but the last is compared with the next one; the last is compared with the
            // one before, so a final tie still shares the rank of the entry above it.
            if (n < sortedScores.Length - 1)
            {
                // Ties are tested here by comparing Score as strings, while the sort above
                // compares the parsed numbers.
                if (sortedScores[n].Score == sortedScores[n + 1].Score && sortedScores[n].Wickets == sortedScores[n + 1].Wickets)
                {
                    sortedScores[n].Rank = rank;
                    sortedScores[n].RankPos = rankPos;
                    rankPos++;
                }
                else
                {
                    sortedScores[n].Rank = rank;
                    rank++;
                    sortedScores[n].RankPos = rankPos;
                    rankPos++;
                }
            }
            else if (n > 0 && sortedScores[n - 1].Score == sortedScores[n].Score && sortedScores[n - 1].Wickets == sortedScores[n].Wickets)
            {
                sortedScores[n].Rank = rank;
                sortedScores[n].RankPos = rankPos;
                rankPos++;
            }
            else
            {
                sortedScores[n].Rank = rank;
                rank++;
                sortedScores[n].RankPos = rankPos;
                rankPos++;
            }
        }
        this.UpdateMultiplayerScores();
    }

    public void UpdateMultiplayerScores()
    {
        // Rows follow the order of Multiplayer.playerScores, not the ranking; AnimateBoard then
        // moves each row to the slot for its RankPos.
        for (int i = 0; i < 5; i++)
        {
            if (i < Multiplayer.playerCount)
            {
                this.multiplayerRank[i].text = Multiplayer.playerScores[i].Rank.ToString();
                this.multiplayerUsername[i].text = Multiplayer.playerScores[i].Username.ToUpper();
                this.multiplayerScore[i].text = Multiplayer.playerScores[i].Score.ToString() + "/" + Multiplayer.playerScores[i].Wickets;
                this.multiplayerLastScore[i].text = Multiplayer.playerScores[i].LastBallScore.ToString();
                NGUITools.SetActive(this.MultiplayerPlayerScoreBG[i], true);
                // The local player is matched here by PlayerId (the game-over screen uses the
                // name): their rank goes in the big number, a suffix in the place label, and their
                // name takes the rank label's colour with an outline.
                if (Multiplayer.playerScores[i].PlayerId == UserProfile.PlayerId)
                {
                    if (Multiplayer.playerScores[i].Rank == 1)
                    {
                        this.numberTxt.text = Multiplayer.playerScores[i].Rank.ToString();
                        this.positionTxt.text = "ST PLACE";
                    }
                    else if (Multiplayer.playerScores[i].Rank == 2)
                    {
                        this.numberTxt.text = Multiplayer.playerScores[i].Rank.ToString();
                        this.positionTxt.text = "ND PLACE";
                    }
                    else if (Multiplayer.playerScores[i].Rank == 3)
                    {
                        this.numberTxt.text = Multiplayer.playerScores[i].Rank.ToString();
                        this.positionTxt.text = "RD PLACE";
                    }
                    else
                    {
                        this.numberTxt.text = Multiplayer.playerScores[i].Rank.ToString();
                        this.positionTxt.text = "TH PLACE";
                    }
                    this.multiplayerUsername[i].color = this.multiplayerRank[i].color;
                    this.multiplayerUsername[i].effectStyle = UILabel.Effect.Outline;
                }
                else
                {
                    this.multiplayerUsername[i].color = Color.white;
                    this.multiplayerUsername[i].effectStyle = UILabel.Effect.None;
                }
            }
            else
            {
                this.multiplayerRank[i].text = string.Empty;
                this.multiplayerUsername[i].text = string.Empty;
                this.multiplayerScore[i].text = string.Empty;
                this.multiplayerLastScore[i].text = string.Empty;
                NGUITools.SetActive(this.MultiplayerPlayerScoreBG[i], false);
            }
        }
        if (this.playerCount != Multiplayer.playerCount)
        {
            this.playerCount = Multiplayer.playerCount;
        }
    }

    public void AnimateBoard()
    {
        for (int i = 0; i < Multiplayer.playerCount; i++)
        {
            // Sets each row tween's target to the slot y for that player's RankPos and keeps the
            // row's current x and z; RankPos must be 1 to 5 to index yPos.
            this.tempRank = Multiplayer.playerScores[i].RankPos;
            this.tweenPos[i].to = new Vector3(this.tweenPos[i].gameObject.transform.localPosition.x, this.yPos[this.tempRank - 1], this.tweenPos[i].gameObject.transform.localPosition.z);
        }
        // All targets are set before any tween starts, so every row moves at the same time.
        for (int j = 0; j < Multiplayer.playerCount; j++)
        {
            this.tweenPos[j].PlayForward();
        }
    }

    public void OnCompleteAnimateBoard(GameObject go)
    {
        // The third underscore-separated part of the finished row's name is read as a 1-based row
        // number, so a name ending in "_3" resets tweenPos[2].
        int index = int.Parse(go.name.Split(new char[]
        {
            '_'
        })[2]);
        index--;
        // Takes the finished position as the new start and rewinds with a one-second delay, so the
        // next PlayForward moves the row from where it now sits.
        this.tweenPos[index].delay = 1f;
        this.tweenPos[index].SetStartToCurrentValue();
        this.tweenPos[index].ResetToBeginning();
    }

    protected void Awake()
    {
        Scoreboard.instance = this;
        this.playerCount = Multiplayer.playerCount;
        // Hides all score panels and the strip before the first frame, then empties the six ball
        // slots of the current over.
        this.Hide(true);
        this.HideStrip(true);
        CONTROLLER.ballUpdate[0] = string.Empty;
        CONTROLLER.ballUpdate[1] = string.Empty;
        CONTROLLER.ballUpdate[2] = string.Empty;
        CONTROLLER.ballUpdate[3] = string.Empty;
        CONTROLLER.ballUpdate[4] = string.Empty;
        CONTROLLER.ballUpdate[5] = string.Empty;
        this.renderCam = GameObject.Find("MainCamera").GetComponent<Camera>();
        this.AlignMe();
    }

    protected void Start()
    {
        // ScreenPos runs one second after Start and converts the stored pause and mute positions
        // to screen points through renderCam.
        base.Invoke("ScreenPos", 1f);
        this.CheckToggles();
    }

    private void CheckToggles()
    {
        // The toggle is on when either music or sound effects are on and off only when both are
        // off.
        if (SettingsPrefs.musicState || SettingsPrefs.sfxState)
        {
            this.MuteBtn.value = true;
        }
        else
        {
            this.MuteBtn.value = false;
        }
    }

    public void ScreenPos()
    {
        this.pausePos = this.GetScreenPoint(this.pausePos);
        this.mutePos = this.GetScreenPoint(this.mutePos);
    }

    private Vector3 GetScreenPoint(Vector3 pos)
    {
        return this.renderCam.WorldToScreenPoint(pos);
    }

    public Vector3 GetPausePos()
    {
        return this.pausePos;
    }

    public Vector3 GetMutePos()
    {
        return this.mutePos;
    }

    public void AlignMe()
    {
    }


    public System.Collections.IEnumerator addEventListener()
    {
        yield return new WaitForSeconds(0.1f);

    }

    public void DontMuteSound()
    {
        // Both music and sound effects take the toggle's value, so one button turns both on or off
        // together; the result is saved at once.
        SettingsPrefs.musicState = this.MuteBtn.value;
        SettingsPrefs.sfxState = this.MuteBtn.value;
        SoundController.Instance.MuteMusic(SettingsPrefs.musicState);
        SoundController.Instance.MuteSFX(SettingsPrefs.sfxState);
        PlayerPrefsManager.SaveSettings();
    }

    public void pauseGame()
    {
        GameModel.instance.GamePaused(true);
    }

    public void UpdateScoreCard()
    {
        if (CONTROLLER.gameMode == "missionsmode")
        {
            // In missions mode every label pair shows the score and balls remaining, e.g. 2 overs
            // with 5 balls bowled shows 7, and the wicket label shows what is left of three.
            for (int i = 0; i < this.CurrentScore.Length; i++)
            {
                this.CurrentScore[i].text = (string.Empty + CONTROLLER.currentMatchScores).ToUpper();
                this.BallsFaced[i].text = (string.Empty + (CONTROLLER.totalOvers * 6 - CONTROLLER.currentMatchBalls)).ToUpper();
                this.wicketCount.text = string.Empty + (3 - CONTROLLER.currentMatchWickets);
                this.targetTxt.text = MissionClass.targetTxt;
                this.missionDesc.text = Missions.instance.GetMissionDescText().ToUpper();
            }
        }
        else
        {
            for (int j = 0; j < this.CurrentScore.Length; j++)
            {
                this.CurrentScore[j].text = (string.Empty + GameModel.ScoreStr).ToUpper();
                this.BallsFaced[j].text = (string.Empty + GameModel.OversStr).ToUpper();
            }
            // A running contest shows the contest's all-time high score; otherwise the current
            // score is shown while there is no stored best or the current score has reached it, so
            // the best shown never lags behind the live score.
            if (ContestController.instance.isPlayingContest)
            {
                this.bestScoreTxt.text = "PERSONAL BEST: " + ContestController.instance.allTimeHighscore;
            }
            else if (UserProfile.EndlessModeTopScore == 0 || CONTROLLER.currentMatchScores >= UserProfile.EndlessModeTopScore)
            {
                this.bestScoreTxt.text = "PERSONAL BEST: " + CONTROLLER.currentMatchScores;
            }
            else
            {
                this.bestScoreTxt.text = "PERSONAL BEST: " + UserProfile.EndlessModeTopScore;
            }
        }
        // Multiplayer uses the branch above for score and overs and also shows the chosen number
        // of overs.
        if (CONTROLLER.gameMode == "multiplayer")
        {
            this.MultiplayerTotalOversLabel.text = "TOTAL OVERS CHOSEN: " + Multiplayer.overs;
        }
    }

    public void ShowTargetScreen(bool boolean)
    {
        if ((CONTROLLER.gameMode == "superover" || CONTROLLER.gameMode == "chasetarget") && boolean)
        {
        }
    }

    public void UpdateStripText(string str)
    {
    }

    public void HideStrip(bool boolean)
    {
        this.UpdateStripText(string.Empty);
        if ((CONTROLLER.gameMode == "superover" || CONTROLLER.gameMode == "chasetarget") && boolean)
        {
        }
    }

    public void ShowChallengeTitle()
    {
    }

    public void TargetToWin()
    {
        // With a target of 120, a score of 100, 5 overs and 24 balls bowled, this builds "Required
        // 20 runs from 6 balls."; the text is passed to UpdateStripText only in chasetarget mode.
        int runsRequired = CONTROLLER.TargetToChase - CONTROLLER.currentMatchScores;
        int ballsRemaining = CONTROLLER.totalOvers * 6 - CONTROLLER.currentMatchBalls;
        string str = "Required " + runsRequired + " runs from " + ballsRemaining + " balls.";
        if (CONTROLLER.gameMode == "chasetarget")
        {
            this.UpdateStripText(str);
        }
    }

    public IEnumerator NewOver()
    {
        // Waits briefly before clearing the six ball slots for the new over.
        yield return new WaitForSeconds(0.01f);
        CONTROLLER.ballUpdate[0] = string.Empty;
        CONTROLLER.ballUpdate[1] = string.Empty;
        CONTROLLER.ballUpdate[2] = string.Empty;
        CONTROLLER.ballUpdate[3] = string.Empty;
        CONTROLLER.ballUpdate[4] = string.Empty;
        CONTROLLER.ballUpdate[5] = string.Empty;
    }

    public void Hide(bool boolean)
    {
        // The x offset is the width gap between 4:3 and the current aspect, scaled by 384; on
        // 1920x1080 it is (1.3333 - 1.7778) * 384, about -170.7.
        float baseAspect = 1.33333337f;
        float width = Screen.width;
        float height = Screen.height;
        float aspect = width / height;
        CONTROLLER.xOffSet = (baseAspect - aspect) * 384f;
        PreviewScreen.instance.Hide(boolean);
        // Hiding turns off all three score panels; showing turns on only the panel that matches
        // the mode, so other mode names show none.
        if (boolean)
        {
            this.HidePause(true);
            NGUITools.SetActive(this._ScoreHandler_Missions, false);
            NGUITools.SetActive(this._ScoreHandler_Endless, false);
            NGUITools.SetActive(this._ScoreHandler_Multiplayer, false);
        }
        else
        {
            if (CONTROLLER.gameMode == "endlessmode")
            {
                NGUITools.SetActive(this._ScoreHandler_Endless, true);
            }
            else if (CONTROLLER.gameMode == "multiplayer")
            {
                NGUITools.SetActive(this._ScoreHandler_Multiplayer, true);
            }
            else if (CONTROLLER.gameMode == "missionsmode")
            {
                NGUITools.SetActive(this._ScoreHandler_Missions, true);
            }
            this.AlignMe();
        }
    }

    public void FadeThisObject(bool state)
    {
        // true plays the fade tween forward and false plays it in reverse.
        if (state)
        {
            this.FadeObject.PlayForward();
        }
        else
        {
            this.FadeObject.PlayReverse();
        }
    }

    public void HidePause(bool boolean)
    {
        if (boolean)
        {
        }
    }
}
