using UnityEngine;

/// <summary>
/// The marker of where the bowled ball pitches, on the scene object named "BowlingSpot".
/// </summary>
public class BowlingSpot : MonoBehaviour
{
	public GameObject spot;

	public void HideBowlingSpot()
	{
		spot.SetActive(false);
	}
}
