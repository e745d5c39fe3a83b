using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The endless leaderboard panel, in the main menu and on the ground (the game over's Leaderboard
/// button). Show reads the rows from the server into UserProfile.leaderboardScore and
/// myLeaderboardScore, lists them with the player's own row, and hides the loading screen that the
/// caller left up.
/// </summary>
public class LeaderboardScript : MonoBehaviour
{
	public static LeaderboardScript Instance;

	public GameObject leaderboardPanel;

	public UITable rowTable;

	public UIScrollView scrollView;

	/// <summary>
	/// An inactive row: its first three children are the rank, name and score labels.
	/// </summary>
	public GameObject rowPrefab;

	public UILabel myRank;

	public UILabel myName;

	public UILabel myScore;

	private string previousPage = string.Empty;

	void Awake()
	{
		LeaderboardScript.Instance = this;
	}

	public void Show()
	{
		base.StartCoroutine(this._Show());
	}

	private IEnumerator _Show()
	{
		yield return base.StartCoroutine(PHPManager.Instance.GetLeaderboard());
		if (PHPManager.Instance.lastError != string.Empty)
		{
			LeaderboardScript.ShowNotRead();
			yield break;
		}
		LeaderboardScript.SetRows(this.rowTable, this.rowPrefab, UserProfile.leaderboardScore);
		LeaderboardScript.SetMyRow(this.myRank, this.myName, this.myScore, UserProfile.myLeaderboardScore);
		this.scrollView.ResetPosition();
		this.previousPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = "leaderboardpage";
		NGUITools.SetActive(this.leaderboardPanel, true);
		LeaderboardScript.HideLoadingScreen();
		if (Application.loadedLevelName == "MainMenu" && AdStatus.mainMenu_Leaderboard_Open)
		{
			MoPubAndEventListener.Instance.showTheBannerAd();
		}
	}

	/// <summary>
	/// The close button: back to the main menu (with its interstitial), or to the game over, whose
	/// player comes back.
	/// </summary>
	public void Hide()
	{
		NGUITools.SetActive(this.leaderboardPanel, false);
		LeaderboardScript.BackFromLeaderboard(this.previousPage);
	}

	/// <summary>
	/// Replaces the table's rows with one copy of rowPrefab a score: rank, name and score.
	/// </summary>
	public static void SetRows(UITable table, GameObject rowPrefab, List<LeaderboardScore> scores)
	{
		foreach (Transform row in table.transform)
		{
			NGUITools.Destroy(row.gameObject);
		}
		for (int i = 0; i < scores.Count; i++)
		{
			GameObject row = NGUITools.AddChild(table.gameObject, rowPrefab);
			row.name = "Row_" + (i + 1);
			row.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty + scores[i].Rank;
			row.transform.GetChild(1).GetComponent<UILabel>().text = scores[i].Username;
			row.transform.GetChild(2).GetComponent<UILabel>().text = CONTROLLER.NumberSystem(scores[i].Score);
			row.SetActive(true);
		}
		table.repositionNow = true;
	}

	/// <summary>
	/// The player's own row; rank 0 (no score yet) shows as "-".
	/// </summary>
	public static void SetMyRow(UILabel rank, UILabel name, UILabel score, LeaderboardScore mine)
	{
		rank.text = (mine.Rank == 0) ? "-" : (string.Empty + mine.Rank);
		name.text = mine.Username;
		score.text = CONTROLLER.NumberSystem(mine.Score);
	}

	/// <summary>
	/// The loading screen of the scene that is loaded: the main menu's or the ground's.
	/// </summary>
	public static void ShowLoadingScreen()
	{
		if (Application.loadedLevelName == "MainMenu")
		{
			ScriptHandler.Instance.ShowLoadingScreen();
		}
		else
		{
			GroundScriptHandler.Instance.ShowLoadingScreen();
		}
	}

	public static void HideLoadingScreen()
	{
		if (Application.loadedLevelName == "MainMenu")
		{
			ScriptHandler.Instance.HideLoadingScreen();
		}
		else
		{
			GroundScriptHandler.Instance.HideLoadingScreen();
		}
	}

	/// <summary>
	/// The rows could not be read: the loading screen goes and the scene's no-internet popup shows.
	/// </summary>
	public static void ShowNotRead()
	{
		LeaderboardScript.HideLoadingScreen();
		if (Application.loadedLevelName == "MainMenu")
		{
			ScriptHandler.Instance.ShowNoInternetPopup();
		}
		else
		{
			GroundScriptHandler.Instance.ShowNoInternetPopup();
		}
	}

	/// <summary>
	/// After a leaderboard closes: the page it opened from comes back; the main menu shows its
	/// interstitial, the game over (which paused its player for the leaderboard) its player.
	/// </summary>
	public static void BackFromLeaderboard(string page)
	{
		CONTROLLER.CurrentPage = page;
		if (Application.loadedLevelName == "MainMenu")
		{
			if (AdStatus.mainMenu_Leaderboard_Exit)
			{
				MoPubAndEventListener.Instance.showTheInterestialAd();
			}
		}
		else
		{
			GameOverScreen.instance.TogglePlayer(true);
		}
	}
}
