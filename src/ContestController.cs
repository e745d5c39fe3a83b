/*
 * Keeps one persistent controller that holds contest state, scores, playtime and ads, and bridges
 * to a native Android helper for date picking and root detection. Awake registers the first
 * instance as the static singleton, loads the helper and fills the share messages. Each scene load
 * requests contest info, and the main menu also sets up ads once and halts the playtime counter.
 * StartPlayTime resets and starts a once-per-second counter that StopPlayTime ends.
 * CallNativeCalendar opens the picker, and its answer comes back through nativeCallBack into
 * dailyDate and the leaderboard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using GoogleMobileAds.Api;

public class ContestController : MonoBehaviour
{

	public bool isPlayingContest = false;
	public bool isRegisteredForContest = false;

	public ObscuredInt allTimeHighscore;
	public ObscuredInt currentMatchScore;
	
	public string contestMessageTitle;
	public string contestMessageDesc;
	public string contestWebsite;

	public DateTime contestStartDate;
	public DateTime contestEndDate;
	
	public ObscuredString contestEmailId;
	public ObscuredString matchId;
	
	public ObscuredLong playtime;

	public List<LeaderboardScore> leaderboardScore = new List<LeaderboardScore> ();
	public LeaderboardScore myLeaderboardScore;
	public DateTime dailyDate;
	public int contestState = 4;
	public bool isLogoEnabled = true;
	public List<string> shareMessage = new List<string>();

	[Header("Native Calendar")]
	public AndroidJavaObject objNative;
	public AndroidJavaObject playerActivityContext = null;


	public BannerView bannerView;
    public InterstitialAd interstitialView;
    public bool isAdInitialized = false;
    public bool adState=false;
    static ContestController _instance;
	public static ContestController instance
	{
		get {
			return _instance;
		}
	}

	void Awake ()
	{
		// Only the first instance becomes the static instance and survives scene changes.
		if (_instance == null)
		{
			_instance = this;			
			DontDestroyOnLoad(gameObject); 
		}

		initTheNativeAndroid();

        shareMessage.Add("Hey! Check out my high score on the Galrotro U Game-a-thon.");
		shareMessage.Add("Yay! I have made a new high score on the Galrotro U Game-a-thon!");
		shareMessage.Add("Treat’s on me! I’ve made a new high score on the Galrotro U Game-a-thon!");
		shareMessage.Add("Hey! Here’s my high score on the Galrotro U Game-a-thon. Beat me if you can!");
		shareMessage.Add("Woohoo! Here’s my high score on the Galrotro U Game-a-thon. What’s yours?");
		shareMessage.Add("Hey I just hit a high score, can you do better? Check out the Galrotro U Game-a-thon.");
		shareMessage.Add("This game is awesome! Check out the Galrotro U Game-a-thon.");
		shareMessage.Add("The Galrotro U Game-a-thon is on and guess who’s got the best score.");
		shareMessage.Add("Hey, take a look at my score on the Galrotro U Game-a-thon.");
		shareMessage.Add("That was tiring! Check out my `streak on the Galrotro U Game-a-thon");
		shareMessage.Add("Nobody can stop me! Just look at my score on the Galrotro U Game-a-thon");
	}

    /// <summary>
    /// Intializing Banner and Interstitial
    /// </summary>
    public void InitializeAds()
    {
        // The flag keeps repeated main menu loads from creating and loading a second banner and
        // interstitial.
        if (!isAdInitialized)
        {
            bannerView = new BannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Top);
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
            // The banner is requested now but stays hidden until it is shown elsewhere.
            bannerView.Hide();

            interstitialView = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
            AdRequest interstitialReq = new AdRequest.Builder().Build();
            interstitialView.LoadAd(interstitialReq);
            interstitialView.OnAdClosed += InterstitialView_OnAdClosed;
            isAdInitialized = true;
        }
    }

    private void InterstitialView_OnAdClosed(object sender, EventArgs e)
    {
        adState = false;
    }

    void OnLevelWasLoaded()
	{
        StartCoroutine(PHPManager.Instance.GetContestInfo());

		if (SceneManager.GetActiveScene ().name == "MainMenu") {
			instance.InitializeAds();
			// Leaving gameplay for the main menu ends any running playtime count.
			StopCoroutine ("CalculatePlayTime");
		
		}
	}

	public void StartPlayTime()
	{
		playtime = 0;
		StartCoroutine ("CalculatePlayTime");
	}

	public void StopPlayTime()
	{
		StopCoroutine ("CalculatePlayTime");
	}

	/// <summary>
	/// Each run waits one second, adds one, and starts a fresh copy by name, so playtime counts
	/// whole seconds; after three ticks it reads 3. Because it is started by string,
	/// StopCoroutine("CalculatePlayTime") can end the chain.
	/// </summary>
	public IEnumerator CalculatePlayTime()
	{
		yield return new WaitForSeconds (1F);
		playtime += 1;
		StartCoroutine ("CalculatePlayTime");
	}
		

	public void initTheNativeAndroid()
	{
		// The bridge is built only once; it fetches the current Unity activity and hands it to the
		// helper as both context and activity.
		if(objNative == null)
		{
			AndroidJavaClass  playerActivity =  new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			playerActivityContext =  playerActivity.GetStatic<AndroidJavaObject> ("currentActivity");     
			AndroidJavaClass LocalClass  = new AndroidJavaClass("com.solvira.utils.DatePicker");
			if(LocalClass != null)
			{
				objNative = LocalClass.CallStatic<AndroidJavaObject> ("instance");
				objNative.Call ("setContext", playerActivityContext); 
				objNative.Call ("setActivity", playerActivityContext);
			}  
		} 
		
	}

	public void nativeCallBack(string val)
	{
		Debug.Log ("Callback Native Calendar");
		// The picker reply is read as year/month/day parts separated by slashes; non-numeric parts
		// make int.Parse throw, and out-of-range values make the DateTime constructor throw.
		string[] dayDate = val.Split (new[]{'/'});
		dailyDate = new DateTime (int.Parse(dayDate[0]), int.Parse(dayDate[1]), int.Parse(dayDate[2]));
		// The leaderboard reloads only after dailyDate holds the chosen day.
		ContestLeaderboard.Instance.LoadDailyDate ();

	}


	public void CallNativeCalendar()
	{
		Debug.Log("Calling Native Calendar:-"+contestStartDate.Year+"-"+contestStartDate.Month+"-"+contestStartDate.Day+"-"+contestEndDate.Year+"-"+contestEndDate.Month+"-"+contestEndDate.Day);
		// The first two arguments name the receiving object and the callback method, followed by
		// the contest start and end dates as year, month and day.
		objNative.Call ("showDatePicker", new object[]{ 
			"ContestController",
			"nativeCallBack",
			contestStartDate.Year,
			contestStartDate.Month,
			contestStartDate.Day,
			contestEndDate.Year,
			contestEndDate.Month,
			contestEndDate.Day
		});
		Debug.Log ("Called Native Calendar");
	}

	public bool IsRooted()
	{
		// Depends on objNative having been set by initTheNativeAndroid in Awake.
		bool isRooted = objNative.Call<bool> ("isRooted");
		return isRooted;
	}

}
