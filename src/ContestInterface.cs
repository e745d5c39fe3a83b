using System.Collections;
using UnityEngine;

/// <summary>
/// The main menu's contest panel: Contest_Mode and Contest_Leaderboard (ScriptHandler.ButtonClicked
/// puts the loading screen up, then calls here). While the contest runs (state 1) Contest_Mode
/// starts a contest match in the endless ground scene; otherwise it shows the contest's message.
/// </summary>
public class ContestInterface : MonoBehaviour
{
	public static ContestInterface instance;

	public GameObject messagePopup;

	public UILabel messageTitle;

	public UILabel messageDesc;

	private string previousPage = string.Empty;

	void Awake()
	{
		ContestInterface.instance = this;
	}

	public void ShowContest()
	{
		base.StartCoroutine(this._ShowContest());
	}

	private IEnumerator _ShowContest()
	{
		yield return base.StartCoroutine(NetworkManager.Instance.CheckInternetConnection());
		if (!NetworkManager.Instance.IsNetworkConnected)
		{
			ScriptHandler.Instance.HideLoadingScreen();
			ScriptHandler.Instance.ShowNoInternetPopup();
			yield break;
		}
		// The contest's scores are kept by player, so a contest needs a signed-in player.
		if (UserProfile.PlayerName == string.Empty)
		{
			ScriptHandler.Instance.HideLoadingScreen();
			ScriptHandler.Instance.ShowOnelineSync();
			yield break;
		}
		yield return base.StartCoroutine(PHPManager.Instance.GetContestInfo());
		ScriptHandler.Instance.HideLoadingScreen();
		if (ContestController.instance.contestState == 1)
		{
			ContestController.instance.isPlayingContest = true;
			ContestController.instance.currentMatchScore = 0;
			ContestController.instance.StartPlayTime();
			// The contest's own full-screen ad, when the server asks for it; its close clears
			// adState.
			if (ServerStatus.ContestFullScreen)
			{
				ContestController.instance.adState = true;
				ContestController.instance.interstitialView.Show();
			}
			ScriptHandler.Instance.StartEndlessMode();
		}
		else
		{
			this.ShowMessage();
		}
	}

	public void ShowMessage()
	{
		this.messageTitle.text = ContestController.instance.contestMessageTitle;
		this.messageDesc.text = ContestController.instance.contestMessageDesc;
		this.previousPage = CONTROLLER.CurrentPage;
		CONTROLLER.CurrentPage = "contestmessage";
		NGUITools.SetActive(this.messagePopup, true);
	}

	public void HideMessage()
	{
		CONTROLLER.CurrentPage = this.previousPage;
		NGUITools.SetActive(this.messagePopup, false);
	}

	public void ShowLeaderboard()
	{
		base.StartCoroutine(this._ShowLeaderboard());
	}

	private IEnumerator _ShowLeaderboard()
	{
		yield return base.StartCoroutine(NetworkManager.Instance.CheckInternetConnection());
		if (!NetworkManager.Instance.IsNetworkConnected)
		{
			ScriptHandler.Instance.HideLoadingScreen();
			ScriptHandler.Instance.ShowNoInternetPopup();
		}
		else if (UserProfile.PlayerName == string.Empty)
		{
			ScriptHandler.Instance.HideLoadingScreen();
			ScriptHandler.Instance.ShowOnelineSync();
		}
		else
		{
			ContestLeaderboard.Instance.Show();
		}
	}
}
