// Stand-in for the MoPub ad network that this listener bridges to: there is no network here. The
// banner is a shown/hidden state; an interstitial is loaded at once and closes as soon as it is
// shown; there is no rewarded video. Each ad event writes a line to the log.
using UnityEngine;

/// <summary>
/// The game's bridge to its ad network. When an interstitial closes it does what AdStatus.pageFrom
/// asks (the ground scenes leave that to it when they show one), clears it and loads the next.
/// </summary>
public class MoPubAndEventListener : MonoBehaviour
{
	public static MoPubAndEventListener Instance;

	public bool isBannerShown = false;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	void Start()
	{
		RequestInterstitial();
	}

	public void showTheBannerAd()
	{
		if (!isBannerShown)
		{
			isBannerShown = true;
			Debug.Log("MoPub: banner shown");
		}
	}

	public void hideTheBannerAd()
	{
		if (isBannerShown)
		{
			isBannerShown = false;
			Debug.Log("MoPub: banner hidden");
		}
	}

	public void showTheInterestialAd()
	{
		if (!AdStatus.isInterstitialLoaded)
		{
			Debug.Log("MoPub: no interstitial loaded");
			return;
		}
		AdStatus.isInterstitialLoaded = false;
		Debug.Log("MoPub: interstitial shown");
		OnInterstitialDismissed();
	}

	void OnInterstitialDismissed()
	{
		Debug.Log("MoPub: interstitial closed");
		switch (AdStatus.pageFrom)
		{
		case "From_Pause_Restart":
		case "From_GameOver_Restart":
			if (!SettingsPrefs.selectedGender)
			{
				Application.LoadLevelAsync("Ground_M");
			}
			else
			{
				Application.LoadLevelAsync("Ground_F");
			}
			break;
		case "From_Pause_Quit":
		case "From_GameOver_Quit":
			StartCoroutine(GameModel.instance.GameQuitted());
			break;
		}
		AdStatus.pageFrom = string.Empty;
		RequestInterstitial();
	}

	void RequestInterstitial()
	{
		AdStatus.isInterstitialLoaded = true;
		Debug.Log("MoPub: interstitial loaded");
	}

	public bool isRewardedReadyToPlay()
	{
		return false;
	}

	public void showTheRewardedVideo()
	{
		Debug.Log("MoPub: no rewarded video");
	}

	/// <summary>
	/// After a contest, which shows ContestController's AdMob ads: those are destroyed and this
	/// network's interstitial is loaded again.
	/// </summary>
	public void InitializeMopubAndDestroyAdMob()
	{
		if (ContestController.instance.isAdInitialized)
		{
			ContestController.instance.bannerView.Destroy();
			ContestController.instance.interstitialView.Destroy();
			ContestController.instance.isAdInitialized = false;
		}
		if (!AdStatus.isInterstitialLoaded)
		{
			RequestInterstitial();
		}
	}
}
