/*
 * Shows one category row in the missions list and wires its button. SetDatas fills the title, the
 * run total and the stars out of 45, picks lock, play or replay art, and attaches a click handler.
 * Unlocked rows call back into MissionsMode with their index to open that category's missions.
 */
using UnityEngine;

public class MMCategoryElement : MonoBehaviour {

	public UILabel title;
	public UILabel runsTxt;
	public UILabel starsTxt;
	public UISprite buttonIcon;
	public UISprite bgSprite;
	public UIButton btn;
	private UIDragScrollView dSV;
	public int nameVal;

	void Awake()
	{
		// SetDatas assigns the scroll view through dSV, so it must run after Awake.
		dSV=gameObject.GetComponent<UIDragScrollView>();
	}

	public void SetDatas(string txtVal,int overallRuns, int stars,int status, int name,UIScrollView sV)
    {
        title.text = txtVal;
        runsTxt.text = string.Empty+overallRuns;
		starsTxt.text=string.Empty+stars+"/45";
		nameVal = name;
        if (status == 0)
        {
			buttonIcon.spriteName="LOCK";
			bgSprite.spriteName="m_greyblock";

        }
        else
        {
            buttonIcon.spriteName = "play";
			bgSprite.spriteName="m_blueblock";
        }
		
		
		// Reaching 45 stars overrides the lock or play art with replay, even when status is 0.
		if (stars == 45)
        {
			buttonIcon.spriteName="replay";
			bgSprite.spriteName="m_yellowblock";
        }
		
		dSV.scrollView=sV;

		if (buttonIcon.spriteName != "LOCK") {
						EventDelegate onClickDel = new EventDelegate (this, "ClickedMethod");
						// Passes nameVal as ClickedMethod's int argument, so each row opens its
						// own category.
						onClickDel.parameters [0].value = nameVal;
						EventDelegate.Set (btn.onClick, onClickDel); 
		} else {
			EventDelegate lockDel = new EventDelegate (this, "LockedMethod");
			EventDelegate.Set(btn.onClick, lockDel);
		}
	}

   void ClickedMethod(int val)
   {
		ScriptHandler.Instance.missionsMode.ShowMonthCategories (false, val);
   }

	void LockedMethod()
	{
		print ("Locked Methods");
	}
}
