/*
 * Shares text on Android: Share fills an ACTION_SEND intent of type text/plain with the text as
 * EXTRA_TEXT and starts it from Unity's current activity, and Awake keeps the latest instance in
 * the static field.
 */
using UnityEngine;

/// <summary>
/// Shares a text through the device's share sheet (an Android send intent).
/// </summary>
public class ShareScreenshot : MonoBehaviour
{
	public static ShareScreenshot instance;

	void Awake()
	{
		instance = this;
	}

	public void Share(string text)
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		// Intent's setters return the intent itself, so each returned object is ignored.
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
	}
}
