using UnityEngine;

/// <summary>
/// The HUD's preview screen, shown and hidden with the scoreboard, as AnimationScreen is.
/// </summary>
public class PreviewScreen : MonoBehaviour
{
	public static PreviewScreen instance;

	void Awake()
	{
		instance = this;
	}

	public void Hide(bool boolean)
	{
		if (boolean)
		{
			gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		}
		else
		{
			CONTROLLER.CurrentPage = string.Empty;
			gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		}
	}
}
