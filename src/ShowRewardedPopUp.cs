using UnityEngine;

/// <summary>
/// The popup that offers a rewarded video for free coins. The main menu's EarnFreeCoins button
/// opens it; its EarnCoins button goes to ScriptHandler.ButtonClicked, which keeps the navigation
/// history, plays the video and closes it.
/// </summary>
public class ShowRewardedPopUp : MonoBehaviour
{
	public void ShowPage()
	{
		NGUITools.SetActive(gameObject, true);
		NavigationBack.instance.pageList.Add("RewardedPopUp");
	}

	public void ClosePage()
	{
		NGUITools.SetActive(gameObject, false);
		NavigationBack.instance.pageList.Remove("RewardedPopUp");
	}
}
