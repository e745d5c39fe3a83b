using UnityEngine;

/// <summary>
/// The leaderboards and the contest: the main menu's contest panel (in the menu's scroller, its
/// coming-soon and contest parts switched by ScriptHandler.UpdateContestView), the contest's
/// message popup (ContestInterface), and in the main menu and on the ground the two leaderboard
/// panels (LeaderboardScript, ContestLeaderboard with its calendar button).
/// </summary>
public static partial class Scenes
{
	static partial void BuildContestPanel(ScriptHandler sh)
	{
		// The menu's scroller holds the contest panel; the panel holds its two parts, and the
		// contest part holds the menu's two contest buttons.
		sh.scroller.transform.parent = sh.mainMenu.transform;
		sh.scrollerTable.transform.parent = sh.scroller.transform;
		sh.contestMode.transform.parent = sh.scrollerTable.transform;
		sh.comingSoon.transform.parent = sh.contestMode.transform;
		sh.contestUi.transform.parent = sh.contestMode.transform;
		Label(sh.comingSoon, "ComingSoonText", "DAILY CONTEST: COMING SOON");
		Label(sh.contestUi, "ContestText", "DAILY CONTEST: SCORE THE MOST RUNS EVERY DAY");
		Find<UIButton>(sh.mainMenu.gameObject, "Contest_Mode").transform.parent = sh.contestUi.transform;
		Find<UIButton>(sh.mainMenu.gameObject, "Contest_Leaderboard").transform.parent = sh.contestUi.transform;

		ContestInterface contest = Child<ContestInterface>(sh.UiRoot, "ContestInterface");
		contest.messagePopup = Child(contest.gameObject, "ContestMessage", false);
		contest.messageTitle = Label(contest.messagePopup, "ContestMessageTitle");
		contest.messageDesc = Label(contest.messagePopup, "ContestMessageDesc");
		Button(contest.messagePopup, "CloseContestMessage", contest, "HideMessage");

		BuildLeaderboards(sh.UiRoot);
	}

	static partial void BuildGroundContest(GameObject ground)
	{
		BuildLeaderboards(ground);
	}

	/// <summary>The endless and the contest leaderboard panels, hidden until shown.</summary>
	static void BuildLeaderboards(GameObject parent)
	{
		LeaderboardScript lb = Child<LeaderboardScript>(parent, "LeaderboardPage");
		lb.leaderboardPanel = Child(lb.gameObject, "LeaderboardPanel", false);
		Label(lb.leaderboardPanel, "LeaderboardTitle", "LEADERBOARD");
		lb.scrollView = Child<UIScrollView>(lb.leaderboardPanel, "Scroll");
		lb.rowTable = Child<UITable>(lb.scrollView.gameObject, "Rows");
		lb.rowPrefab = LeaderboardRow();
		lb.myRank = Label(lb.leaderboardPanel, "MyRank");
		lb.myName = Label(lb.leaderboardPanel, "MyName");
		lb.myScore = Label(lb.leaderboardPanel, "MyScore");
		Button(lb.leaderboardPanel, "CloseLeaderboard", lb, "Hide");

		ContestLeaderboard clb = Child<ContestLeaderboard>(parent, "ContestLeaderboardPage");
		clb.leaderboardPanel = Child(clb.gameObject, "ContestLeaderboardPanel", false);
		Label(clb.leaderboardPanel, "ContestLeaderboardTitle", "CONTEST LEADERBOARD");
		clb.dateLabel = Label(clb.leaderboardPanel, "ContestDate");
		Button(clb.leaderboardPanel, "Calendar", clb, "ShowCalendar");
		clb.scrollView = Child<UIScrollView>(clb.leaderboardPanel, "Scroll");
		clb.rowTable = Child<UITable>(clb.scrollView.gameObject, "Rows");
		clb.rowPrefab = LeaderboardRow();
		clb.myRank = Label(clb.leaderboardPanel, "MyRank");
		clb.myName = Label(clb.leaderboardPanel, "MyName");
		clb.myScore = Label(clb.leaderboardPanel, "MyScore");
		Button(clb.leaderboardPanel, "CloseContestLeaderboard", clb, "Hide");
	}

	/// <summary>A row's template: rank, name and score labels.</summary>
	static GameObject LeaderboardRow()
	{
		GameObject row = Prefab("Row");
		Label(row, "Rank");
		Label(row, "Name");
		Label(row, "Score");
		return row;
	}
}
