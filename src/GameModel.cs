using System.Collections;
using UnityEngine;

/// <summary>
/// The ground scene's game state for the screens: sets the match up for the mode, shows the HUD,
/// pauses and restarts time, and clears the match for a restart or a quit. Match play itself
/// (bowling, batting) leaves its results in CONTROLLER.
/// </summary>
public class GameModel : MonoBehaviour
{
	public static GameModel instance;

	public GameObject loftButton;

	public static string ScoreStr = string.Empty;

	public static string OversStr = string.Empty;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		if (CONTROLLER.gameMode == "endlessmode")
		{
			GroundController.instance.SetEndlessMode();
		}
		else if (CONTROLLER.gameMode == "missionsmode")
		{
			// Missions.SetScoreTarget set the overs, the wickets and the target before the scene
			// loaded; the match chases that target.
			CONTROLLER.TargetToChase = MissionClass.targetScoreLeft;
		}
		Scoreboard.instance.Hide(false);
		UpdateScoreCard();
		GroundScriptHandler.Instance.HideLoadingScreen();
	}

	/// <summary>
	/// Runs (wickets) and overs.balls from the match's counts, e.g. 34 runs, 1 wicket and 15 balls
	/// give "34/1" and "2.3".
	/// </summary>
	public void UpdateScoreCard()
	{
		ScoreStr = CONTROLLER.currentMatchScores + "/" + CONTROLLER.currentMatchWickets;
		OversStr = (CONTROLLER.currentMatchBalls / 6) + "." + (CONTROLLER.currentMatchBalls % 6);
		if (ContestController.instance.isPlayingContest)
		{
			ContestController.instance.currentMatchScore = CONTROLLER.currentMatchScores;
		}
		Scoreboard.instance.UpdateScoreCard();
	}

	/// <summary>
	/// After a result (a score animation, a continue, a restart) the result's displays go and the
	/// match is back to play with the score card updated.
	/// </summary>
	public void AnimationCompleted()
	{
		SixDistanceScript.Instance.HideSixDistance();
		UpdateScoreCard();
	}

	/// <summary>
	/// Pausing stops time (the pause menu hid the HUD); resuming starts it again and brings the HUD
	/// and the loft button back.
	/// </summary>
	public void GamePaused(bool isPaused)
	{
		if (isPaused)
		{
			Time.timeScale = 0f;
		}
		else
		{
			Time.timeScale = 1f;
			Scoreboard.instance.Hide(false);
			NGUITools.SetActive(loftButton, true);
			UpdateScoreCard();
		}
	}

	/// <summary>
	/// Clears the match for a new round, with time running again (a restart comes from the pause
	/// menu too).
	/// </summary>
	public void ReStartGame()
	{
		Time.timeScale = 1f;
		CONTROLLER.currentMatchScores = 0;
		CONTROLLER.currentMatchBalls = 0;
		CONTROLLER.currentMatchWickets = 0;
		for (int i = 0; i < CONTROLLER.ballUpdate.Length; i++)
		{
			CONTROLLER.ballUpdate[i] = string.Empty;
		}
		ContestController.instance.currentMatchScore = 0;
		UserProfile.EM_Ones = 0;
		UserProfile.EM_Twos = 0;
		UserProfile.EM_Threes = 0;
		UserProfile.EM_Fours = 0;
		UserProfile.EM_Sixes = 0;
		ScoreStr = string.Empty;
		OversStr = string.Empty;
	}

	/// <summary>
	/// Clears the match and goes back to the main menu.
	/// </summary>
	public IEnumerator GameQuitted()
	{
		ReStartGame();
		UserProfile.ExtraWicketCount = 0;
		yield return null;
		Application.LoadLevelAsync("MainMenu");
	}
}
