/*
 * Drives one mission button in the mission grid. SetDescText parses a mission ID, looks up its
 * star count in MissionClass.mCatDat, and sets the star icons, sprite and lock state. A mission is
 * locked when the one before it in the same category has zero stars. The resulting sprite decides
 * which click handler is attached; an unlocked click stores the category and mission numbers in
 * MissionClass and starts loading the match scene.
 */
using UnityEngine;

public class MMButtons : MonoBehaviour {

	public UILabel missionName;
	public GameObject[] starGO;
	public UISprite logo;
	public UIButton btn;
	public string mID;
	private int idCatVal;
	private int idMVal;
 
	public void SetDescText(string _mID)
	{
		btn = gameObject.GetComponent<UIButton> ();
		mID = _mID;
		// IDs come in two forms: plain, such as "T1_3", or tiered, such as "T2_5|T1_3".
		string[] mIDTierSplit = _mID.Split ('|');
		if (mIDTierSplit.Length == 1) {
			string[] missionNoSplit = _mID.Split ('_');
			string[] catSplit = missionNoSplit [0].Split ('_');
			string catNo = catSplit [0];
			char[] catChars = catNo.ToCharArray ();
			// catChars[1] is the single character after the leading letter, so "T1_3" gives cVal 1
			// and mVal 3. Both values are 1-based and are decremented for the array lookups.
			int cVal = int.Parse (string.Empty + catChars [1]);
			int mVal = int.Parse (missionNoSplit [1]);
            idCatVal = cVal;
			idMVal = mVal;
			SetStars (MissionClass.mCatDat [cVal - 1].mRawDat [mVal - 1].starsPerMission);

			// True for every mission except the first. Mission 1 never calls LockButton, so its
			// label and collider keep whatever they already had.
			if (mVal - 2 != -1) {
				if (MissionClass.mCatDat [cVal - 1].mRawDat [mVal - 2].starsPerMission == 0)
				{
					LockButton(true);
				}
				else
				{
					LockButton(false);
				}
			}

		} else {
			string[] missionIDSplit=mIDTierSplit[1].Split ('_');
			string[] catSplit = mIDTierSplit [0].Split ('_');
			string catNo = catSplit [0];
			char[] catChars = catNo.ToCharArray ();
			// For "T2_5|T1_3" the category comes from the part before the bar (2) and the mission
			// number from the part after it (3).
			int cVal = int.Parse (string.Empty + catChars [1]);
			int mVal = int.Parse (missionIDSplit [1]);
            idCatVal = cVal;
			idMVal = mVal;
			SetStars (MissionClass.mCatDat [cVal - 1].mRawDat [mVal - 1].starsPerMission);
			if (mVal - 2 != -1) {
				if (MissionClass.mCatDat [cVal - 1].mRawDat [mVal - 2].starsPerMission == 0)
				{
					LockButton(true);
				}
				else
				{
					LockButton(false);
				}
			}
		}
			// The handler is chosen from the sprite name that LockButton set, so this must follow
			// the lookups above.
			if (logo.spriteName != "LOCK") {
				EventDelegate onClickDel = new EventDelegate (this, "ClickedMethod");
				EventDelegate.Set (btn.onClick, onClickDel);
		} else {
			EventDelegate lockDel = new EventDelegate (this, "LockedMethod");
			EventDelegate.Set(btn.onClick, lockDel);
			}

	}

	void SetStars(int stars)
	{
		logo.width = 124; 
		logo.height = 124;
		// Only one star object is ever active: starGO[0] for one star, starGO[1] for two,
		// starGO[2] for three or more.
		for (int i = 0; i < 3; i++) {
						NGUITools.SetActive (starGO [i], false);
				}
		if (stars > 0) {
			if(stars == 1)
				NGUITools.SetActive(starGO[0],true);
			else if(stars == 2)
				NGUITools.SetActive(starGO[1],true);
			else
				NGUITools.SetActive(starGO[2],true);
			logo.spriteName="BLUER"; 
		}
		else
			logo.spriteName="ORANGER";

	}

	public void LockButton(bool isTrue)
	{
		if (isTrue) {
			logo.spriteName="LOCK";
			missionName.text=string.Empty;
			btn.GetComponent<Collider>().enabled=false;
			logo.width=78; 
			logo.height=96;
		} else {
			logo.width=124; 
			logo.height=124;
			missionName.text=string.Empty+idMVal;
			btn.GetComponent<Collider>().enabled=true;
			// Relies on idCatVal and idMVal having already been set by SetDescText.
			if(MissionClass.mCatDat [idCatVal - 1].mRawDat [idMVal-1].starsPerMission == 0)
			{
				logo.spriteName="ORANGER";
			}
			else
			{
				logo.spriteName="BLUER";
			}
        }
    }

	public void ClickedMethod()
	{
        FrustrationSystem.instance.GameStart();
		CONTROLLER.gameMode = "missionsmode";
		MissionClass.catVal = idCatVal;
		MissionClass.tierVal = idMVal;
		ScriptHandler.Instance.ShowLoadingScreen ();
		Missions.instance.ResetValues ();
		Missions.instance.SetScoreTarget ();
		// The scene loads at once when assetDownloaded is 0 or AssetManager reports ready.
		// Otherwise only waitinForGame is set, and no scene load starts here.
		if (UserProfile.assetDownloaded == 0) {
			// selectedGender false loads Ground_M; true loads Ground_F.
			if (!SettingsPrefs.selectedGender)
				Application.LoadLevelAsync ("Ground_M");
			else
				Application.LoadLevelAsync ("Ground_F");
		} else if (AssetManager.instance.assetReady) {
			if (!SettingsPrefs.selectedGender)
				Application.LoadLevelAsync ("Ground_M");
			else
				Application.LoadLevelAsync ("Ground_F");
		} else {
			AssetManager.instance.waitinForGame=true;
		}
	}
	public void LockedMethod()
	{
	}
}
