using System.Collections;
using UnityEngine;

/// <summary>
/// Counts 3, 2, 1 before play resumes, a second each in real time: time is stopped while paused.
/// </summary>
public class Countdown : MonoBehaviour
{
	public static Countdown Instance;

	public GameObject countdownHolder;

	public UILabel countdownTxt;

	void Awake()
	{
		Instance = this;
	}

	public IEnumerator StartCountdown()
	{
		NGUITools.SetActive(countdownHolder, true);
		for (int i = 3; i > 0; i--)
		{
			countdownTxt.text = string.Empty + i;
			yield return new WaitForSecondsRealtime(1f);
		}
		countdownTxt.text = string.Empty;
		NGUITools.SetActive(countdownHolder, false);
	}
}
