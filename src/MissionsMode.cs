/*
 * Runs the missions screen as two pages: a scroll list of category rows and a grid of mission
 * buttons for one category. Awake builds the mission ID lists and category names and loads saved
 * mission data. Showing the screen creates one MMCategoryElement per server mission count.
 * Clicking a row calls ShowMonthCategories(false, index), which builds that category's IDs and
 * hands them to MMMissionBlocks. missionPageNumber records which page is open, so ShowMe can step
 * back from missions to categories before leaving the screen. Banner and interstitial ads follow
 * the AdStatus flags on each switch.
 */
using UnityEngine;
using System.Collections;

public class MissionsMode : MonoBehaviour {

	/// <summary>
	/// Base ID lists: 15 T1 missions, 18 T2 entries and 5 T3 missions.
	/// </summary>
	ArrayList _Tier1Missions;
	ArrayList _Tier2Missions;
	ArrayList _Tier3Missions;

	/// <summary>
	/// Indexed by category row, 20 names in all; row i's title is _CategoryNames[i].
	/// </summary>
	ArrayList _CategoryNames;

	int missionCount;
	public GameObject categoryElement;
    public MMCategoryElement[] mmCatScript;
	public UIDragScrollView dSV;
	public UIScrollView catScroll;
	public GameObject catScrollTable;
	public GameObject missionTable;

	GameObject[] catGO;
	private int missionPageNumber;
    private MMMissionBlocks mmmBlock;
    private string[] iDS;

	void Awake()
	{

		SetTier1 ();
		SetTier2 ();
		SetTier3 ();
		SetCategoryNames ();
		PlayerPrefsManager.LoadMissionBlock ();
		mmmBlock = missionTable.GetComponent<MMMissionBlocks> ();
	}
	#region Series Setting
    void SetTier1()
    {
        _Tier1Missions = new ArrayList();
        _Tier1Missions.Add("T1_1");
        _Tier1Missions.Add("T1_2");
        _Tier1Missions.Add("T1_3");
        _Tier1Missions.Add("T1_4");
        _Tier1Missions.Add("T1_5");
        _Tier1Missions.Add("T1_6");
        _Tier1Missions.Add("T1_7");
        _Tier1Missions.Add("T1_8");
        _Tier1Missions.Add("T1_9");
        _Tier1Missions.Add("T1_10");
        _Tier1Missions.Add("T1_11");
        _Tier1Missions.Add("T1_12");
        _Tier1Missions.Add("T1_13");
        _Tier1Missions.Add("T1_14");
        _Tier1Missions.Add("T1_15");
    }

    void SetTier2()
    {
        _Tier2Missions = new ArrayList();
        _Tier2Missions.Add("T2_1");
        _Tier2Missions.Add("T2_2");
        _Tier2Missions.Add("T2_3");
        _Tier2Missions.Add("T2_4");
        _Tier2Missions.Add("T2_5");
        _Tier2Missions.Add("T2_6");
        _Tier2Missions.Add("T2_7");
        _Tier2Missions.Add("T2_8");
        _Tier2Missions.Add("T2_9");
        _Tier2Missions.Add("T2_10");
        _Tier2Missions.Add("T2_11");
        _Tier2Missions.Add("T2_12");
        _Tier2Missions.Add("T2_13");
        _Tier2Missions.Add("T2_14");
        _Tier2Missions.Add("T2_15");
		_Tier2Missions.Add("T2_16");
		_Tier2Missions.Add("T2_17");
		_Tier2Missions.Add("T2_18");
    }

    void SetTier3()
    {
        _Tier3Missions = new ArrayList();
        _Tier3Missions.Add("T3_1");
        _Tier3Missions.Add("T3_2");
        _Tier3Missions.Add("T3_3");
        _Tier3Missions.Add("T3_4");
        _Tier3Missions.Add("T3_5");
    }
	#endregion
    #region Cat Names Setting
    void SetCategoryNames()
    {
        _CategoryNames = new ArrayList();
        _CategoryNames.Add("RUN BABY, RUN!");
        _CategoryNames.Add("BREAK A LEG!");
        _CategoryNames.Add("OFF CHANCE");
        _CategoryNames.Add("A STRAIGHT ARROW");
        _CategoryNames.Add("STEP BACK TO STEP UP");
        _CategoryNames.Add("ONE FINAL EFFORT");

		_CategoryNames.Add("CHAPTER 1: FACE PACE");	
		_CategoryNames.Add("CHAPTER 2: PIN SPIN");	
		_CategoryNames.Add("EXECUTION OVERS");	
		_CategoryNames.Add("FIRST BLOOD!");	
		_CategoryNames.Add("FLAWLESS VICTORY!");	
		_CategoryNames.Add("KEEP OFF THE LEG!");	
		_CategoryNames.Add("OFF SIDE PENALTY");	
		_CategoryNames.Add("A STRAIGHT FOUL!");	
		_CategoryNames.Add("IR-REVERSIBLY AFFLICTED!");	
		_CategoryNames.Add("KILLZONE: LEG SIDE");	
		_CategoryNames.Add("KILLZONE: OFF SIDE");	
		_CategoryNames.Add("KILLZONE: STRAIGHT");	
		_CategoryNames.Add("KILLZONE: REVERSE");	
		_CategoryNames.Add("TRIALS OF THE GODS");	
    }
    #endregion

    
    
#region Month Category

	void EnterMonthCategories()
	{
		// Row i reads _CategoryNames[i] and mCatDat[i], so mCount must not exceed 20 or the length
		// of mCatDat.
		int mCount = MissionClass.CurrentServerMissionCount;
		int completedStatus = 0;
        catGO = new GameObject[mCount];
        mmCatScript = new MMCategoryElement[mCount];
		for (int i = 0; i < mCount; i++) {
			catGO[i] = NGUITools.AddChild(catScrollTable, categoryElement);
			catGO[i].name="Element_"+(i+1);
			mmCatScript[i] = catGO[i].GetComponent<MMCategoryElement>();
			#region Determine Components' Values
			// The first category is always unlocked. Every later one unlocks once the last level
			// of the previous category has at least one star.
			if(i == 0)
				completedStatus=1;
			else
			{
				int index=0;
				{
					// Only the five-level category (19) ends at index 4; every category before
					// it, 18 (T2_18) included, has fifteen levels and ends at index 14.
					if(i - 1 == 19)
						index=4;
					else
						index=14;
				}

				// Example: row 3 is unlocked when mCatDat[2].mRawDat[14] has one or more stars.
				if(MissionClass.mCatDat[i - 1].mRawDat[index].starsPerMission > 0)
					completedStatus=1;
				else
					completedStatus = 0;
			}
			#endregion
			mmCatScript[i].SetDatas(string.Empty+_CategoryNames[i],  MissionClass.mCatDat[i].runsPerCat, 
			                        MissionClass.mCatDat[i].starsPerCat, completedStatus, 
			                        i, catScroll);
		}
		dSV.scrollView = catScroll;
		// The table re-lays out the new rows, and the scroll view returns to its start.
		catScrollTable.GetComponent<UITable> ().repositionNow=true;
		catScroll.ResetPosition();

		if (AdStatus.mainMenu_MCat_Open) {
						MoPubAndEventListener.Instance.showTheBannerAd ();
				} else {
						MoPubAndEventListener.Instance.hideTheBannerAd ();
				}
		
	}

	void RemoveMonthCategories()
	{
		// Rows are destroyed on exit and rebuilt by EnterMonthCategories on the next show, so
		// names, runs and stars are reread each time.
		for (int i = 0; i < catGO.Length; i++) {
						NGUITools.Destroy(catGO[i]);
				}
	}
#endregion

    void SetIDsForMissions(int catNo)
    {
		// catNo 0 gives the plain T1 IDs, 1 to 18 give fifteen tiered IDs, and 19 gives the five
		// T3 IDs. Any other value leaves fifteen null entries.
		iDS = new string[_Tier1Missions.Count];
        if (catNo == 0)
        {
		    iDS = (string[])_Tier1Missions.ToArray(typeof(string));
        }
		else if (catNo >= 1 && catNo < 19)
        {
			// Example: catNo 3 pairs T2_3 with each of T1_1 to T1_15, giving "T2_3|T1_1" and so
			// on.
			catNo--;
			for(int i=0;i<_Tier1Missions.Count;i++)
			{
				iDS[i] = _Tier2Missions[catNo] + "|" + _Tier1Missions[i];
			}
        }
        else if (catNo == 19)
        {
            iDS = (string[])_Tier3Missions.ToArray(typeof(string));
        }
    }
	
	#region ShowAndHide
	public void ShowMe(bool isTrue)
	{
		// While the mission grid is open, any ShowMe call, whatever isTrue is, switches back to
		// the category list instead.
		if(missionPageNumber == 0)
		{
			NGUITools.SetActive(this.gameObject, isTrue);
			if(isTrue)
			EnterMonthCategories();
			else{
				 MoPubAndEventListener.Instance.hideTheBannerAd();
				 if(AdStatus.mainMenu_MCat_Exit)
				{
					MoPubAndEventListener.Instance.showTheInterestialAd();
				}
				// Leaving destroys the rows and reopens the main menu. An interstitial shows first
				// when mainMenu_MCat_Exit is set.
				RemoveMonthCategories();
				ScriptHandler.Instance.ShowMainMenu();
			}
		}else
		{
			ShowMonthCategories(true,0);
		}
	}
	public void ShowMonthCategories(bool isTrue, int catNo)
    {
        if (!isTrue)            //For Level Screen
        {
			iDS= new string[0];
            NGUITools.SetActive(catScroll.gameObject, false);
            NGUITools.SetActive(missionTable, true);
            SetIDsForMissions(catNo);
	       	// mmmBlock is taken from missionTable in Awake.
	       	mmmBlock.SetMissionIDs(iDS);
	     	// Page 1 makes the next ShowMe return to the categories rather than close the screen.
	     	missionPageNumber = 1;
			if(AdStatus.mainMenu_MSel_Open)
			{
				MoPubAndEventListener.Instance.showTheBannerAd ();
			}

			else
			{
				MoPubAndEventListener.Instance.hideTheBannerAd ();
			}

		}
        else                                //For Series Screen
        {
            // catNo is not used on this branch.
            NGUITools.SetActive(catScroll.gameObject, true);
            NGUITools.SetActive(missionTable, false);
			missionPageNumber = 0;
			if(AdStatus.mainMenu_MCat_Open)
			{
				MoPubAndEventListener.Instance.showTheBannerAd ();
			}
			else
			{
				MoPubAndEventListener.Instance.hideTheBannerAd ();
			}
			// Returning to the categories can also show an interstitial when mainMenu_MSel_Exit is
			// set, including when ShowMe routes here.
			if(AdStatus.mainMenu_MSel_Exit)
			{
				MoPubAndEventListener.Instance.showTheInterestialAd();
			}
        }
	}
#endregion
}
