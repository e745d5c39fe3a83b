using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The contest's leaderboard panel, in the main menu and on the ground (a contest's game over):
/// the rows of one day, ContestController.dailyDate, read into the controller's leaderboardScore
/// and myLeaderboardScore. The calendar button asks the device for another day of the contest;
/// its answer (ContestController.nativeCallBack) loads that day with LoadDailyDate.
/// </summary>
public class ContestLeaderboard : MonoBehaviour
{
	public static ContestLeaderboard Instance;

	public GameObject leaderboardPanel;

	public UILabel dateLabel;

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
		ContestLeaderboard.Instance = this;
	}

	/// <summary>
	/// Opens the panel on the day's rows; the caller has put the loading screen up.
	/// </summary>
	public void Show()
	{
		base.StartCoroutine(this._Show());
	}

	private IEnumerator _Show()
	{
		yield return base.StartCoroutine(PHPManager.Instance.GetContestLeaderboard());
		if (PHPManager.Instance.lastError != string.Empty)
		{
			LeaderboardScript.ShowNotRead();
			yield break;
		}
		this.SetRows();
		this.previousPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = "contestleaderboardpage";
		NGUITools.SetActive(this.leaderboardPanel, true);
		LeaderboardScript.HideLoadingScreen();
		if (Application.loadedLevelName == "MainMenu" && AdStatus.mainMenu_Leaderboard_Open)
		{
			MoPubAndEventListener.Instance.showTheBannerAd();
		}
	}

	/// <summary>
	/// The day chosen on the calendar is in ContestController.dailyDate: its rows replace the
	/// shown ones.
	/// </summary>
	public void LoadDailyDate()
	{
		base.StartCoroutine(this._LoadDailyDate());
	}

	private IEnumerator _LoadDailyDate()
	{
		LeaderboardScript.ShowLoadingScreen();
		yield return base.StartCoroutine(PHPManager.Instance.GetContestLeaderboard());
		if (PHPManager.Instance.lastError != string.Empty)
		{
			LeaderboardScript.ShowNotRead();
			yield break;
		}
		this.SetRows();
		LeaderboardScript.HideLoadingScreen();
	}

	private void SetRows()
	{
		this.dateLabel.text = ContestController.instance.dailyDate.ToString("d MMMM yyyy", CultureInfo.InvariantCulture).ToUpper();
		LeaderboardScript.SetRows(this.rowTable, this.rowPrefab, ContestController.instance.leaderboardScore);
		LeaderboardScript.SetMyRow(this.myRank, this.myName, this.myScore, ContestController.instance.myLeaderboardScore);
		this.scrollView.ResetPosition();
	}

	/// <summary>
	/// The calendar button: the device's date picker, between the contest's first and last day.
	/// </summary>
	public void ShowCalendar()
	{
		ContestController.instance.CallNativeCalendar();
	}

	public void Hide()
	{
		NGUITools.SetActive(this.leaderboardPanel, false);
		LeaderboardScript.BackFromLeaderboard(this.previousPage);
	}
}
