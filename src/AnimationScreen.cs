/*
 * Shows and hides a score-animation overlay and reports completion to the game model.
 * StartAnimation picks a ScoreAnimation clip from a numeric type and remembers that type;
 * StopAnimation hides the overlay and, unless the type is 6, notifies GameModel. Visibility is
 * changed by moving the object between two CONTROLLER positions rather than toggling it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationScreen : MonoBehaviour
{
	public static AnimationScreen instance;
	/// <summary>
	/// Last type given to StartAnimation; StopAnimation checks it before notifying GameModel.
	/// </summary>
	int animType = 0;
	float animSpeed = 0.5f;

	protected void Awake()
	{
		// Sets the shared instance and hides the overlay so it begins off-screen.
		instance = this;
		Hide(true);
	}

	protected IEnumerator Start()
	{
		// Waits one second before calling addEventListener.
		yield return new WaitForSeconds(1.0f);
		instance.addEventListener ();
	}

	public void addEventListener()
	{

    }
	
	public void StartAnimation(int type)
	{
        // Types 0-3 play clips "1" to "4", 4 plays "6" and 5 plays "out"; any other value plays
        // nothing but is still stored below.
        if (type == 0)
            ScoreAnimation.Instance.PlayAnimation("1");
        else if (type == 1)
            ScoreAnimation.Instance.PlayAnimation("2");
        else if (type == 2)
            ScoreAnimation.Instance.PlayAnimation("3");
        else if (type == 3)
            ScoreAnimation.Instance.PlayAnimation("4");
        else if (type == 4)
            ScoreAnimation.Instance.PlayAnimation("6");
        else if (type == 5)
            ScoreAnimation.Instance.PlayAnimation("out");

        animType = type;

        Dictionary<string, object> animHash =  new Dictionary<string, object>();
        animHash.Add ("scale", new Vector3 (0,0,0));
        animHash.Add ("time", 0); 
        animHash.Add ("easetype", "spring");
        animHash.Add ("oncomplete", "FadeOutCompleted");
        animHash.Add ("oncompletetarget", gameObject);
    }

    public void FadeOutCompleted()
    {
        Hide (false);
        Dictionary<string, object> animHash = new Dictionary<string, object>();
        animHash.Add("scale", new Vector3(1.25f, 1.25f, 0));
        animHash.Add("time", animSpeed);
        animHash.Add("easetype", "spring");
        animHash.Add("oncomplete", "FadeInCompleted");
        animHash.Add("oncompletetarget", gameObject);
    }

    public IEnumerator FadeInCompleted()
    {
		Dictionary<string, object> fadeHash = new Dictionary<string, object>();
		Dictionary<string, object> scaleHash = new Dictionary<string, object>();
		
		scaleHash.Add ("scale", new Vector3 (4,4,0));
		fadeHash.Add ("alpha", 0); 
		fadeHash.Add ("time", 0);
		fadeHash.Add ("oncomplete", "StopAnimation");
		fadeHash.Add ("oncompletetarget", gameObject);


		yield return new WaitForSeconds (1.0f);
	}
	
	public void StopAnimation()
	{
		Hide(true);

        // Type 6 alone skips the callback, and StartAnimation plays no clip for it.
        if(animType!=6)
        GameModel.instance.AnimationCompleted();

    }

    public void Hide(bool boolean)
    {
        if (boolean)
        {
            gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
            
        }
        else {
            // Showing the overlay also clears the current page name.
            CONTROLLER.CurrentPage = string.Empty;
            gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
        }

    }



}
