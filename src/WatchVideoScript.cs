/*
 * Wraps Unity Ads rewarded video in a MonoBehaviour singleton. It initialises the SDK at most once
 * per process and shows a rewardedVideoZone video. A finished view is rewarded according to the
 * loaded scene, and scene loads are logged to analytics.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class WatchVideoScript : MonoBehaviour
{
	private bool _IsVideoAvailable;
	private static WatchVideoScript _Instance = null;
	public static WatchVideoScript Instance
	{
		get{ return _Instance;}
	}
	public bool IsVideoAvailable{ get {return _IsVideoAvailable;}}

	static bool isUnityAdsInitialized;

	/// <summary>
	/// The first instance becomes _Instance and survives scene loads only if a GameObject named
	/// DoNotDestroyOnLoad exists. Any later instance destroys its own GameObject at once.
	/// </summary>
	void Awake()
	{
		if(_Instance == null)
		{
			_Instance = this;

			//entire stuff should work only when DoNotDestroyOnLoad instance is created
			if(GameObject.Find("DoNotDestroyOnLoad") != null)
			{
				DontDestroyOnLoad(gameObject);
			}
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	void Start()
	{
		// The static flag is set even when Initialize is skipped on 2G, so initialisation is not
		// tried again later in the process.
		if(Advertisement.isSupported && !isUnityAdsInitialized)
		{
			if(CONTROLLER.networkConnectedTo != "2G")
			{
				Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
			}
			isUnityAdsInitialized = true;
		}
	}

	void OnLevelWasLoaded(int lvl)
	{
		if(lvl == 1)
			AnalyticsController.LogScreen("Menu");
		else if(lvl == 2 || lvl == 3)
			AnalyticsController.LogScreen("Game");
	}

	public void ShowRewardedAd()
	{
		Debug.Log("ShowRewardedAd From Unity");

		if (Advertisement.IsReady("rewardedVideoZone"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideoZone", options);
		}
		else
		{
			Debug.Log(string.Format("Ads not ready for zone '{0}'", "rewardedVideoZone"));
		}
	}
	
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			// In MainMenu, EarnFreeCoinsReward (250 by default) is added to both EarnedCoins and
			// Coins, e.g. 1000 becomes 1250. The coins are then saved, displayed and synced.
			if(Application.loadedLevelName == "Ground_M" || Application.loadedLevelName == "Ground_F")
			{
				GameOverScreen.instance.PostWatchVideo();
			}
			else if(Application.loadedLevelName == "MainMenu")
			{
				ScriptHandler.Instance.ShowEarnFreeCoins(ServerStatus.EarnFreeCoinsReward);
				UserProfile.EarnedCoins += ServerStatus.EarnFreeCoinsReward;
				UserProfile.Coins += ServerStatus.EarnFreeCoinsReward;
				PlayerPrefsManager.SaveCoins();
				ScriptHandler.Instance.mainMenu.SetCoins();
				StartCoroutine(PHPManager.Instance.UserSync());
			}
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	/// <summary>
	/// IsVideoAvailable keeps its last computed value, false before the first call, until this runs
	/// again.
	/// </summary>
	public void CheckForVideo()
	{

		if(Advertisement.isSupported && Advertisement.IsReady("rewardedVideoZone"))
			_IsVideoAvailable = true;
		else
			_IsVideoAvailable = false;
	}
}
