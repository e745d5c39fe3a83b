using UnityEngine;

/// <summary>
/// The distance shown after a six; hidden when play goes on.
/// </summary>
public class SixDistanceScript : MonoBehaviour
{
	public static SixDistanceScript Instance;

	public GameObject sixDistanceHolder;

	void Awake()
	{
		Instance = this;
	}

	public void HideSixDistance()
	{
		NGUITools.SetActive(sixDistanceHolder, false);
	}
}
