using UnityEngine;

/// <summary>
/// The mission being played: MissionClass.catVal and tierVal, over 2 overs with 3 wickets. The
/// target is 10 runs, 2 more for each level and 5 more for each category after the first.
/// </summary>
public class Missions : MonoBehaviour
{
	public static Missions instance;

	public int stars = 0;
	public int target = 0;
	public string targetTxt = string.Empty;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>
	/// A new round: no stars yet and the mission not accomplished.
	/// </summary>
	public void ResetValues()
	{
		stars = 0;
		MissionClass.missionAcc = false;
	}

	public void SetScoreTarget()
	{
		CONTROLLER.totalOvers = 2;
		CONTROLLER.totalWickets = 3;
		target = 10 + (MissionClass.tierVal - 1) * 2 + (MissionClass.catVal - 1) * 5;
		MissionClass.targetScoreLeft = target;
		MissionClass.targetTxt = "TARGET: " + target;
		targetTxt = MissionClass.targetTxt;
	}

	public string GetMissionDescText()
	{
		return "Score " + target + " runs in " + CONTROLLER.totalOvers + " overs.";
	}
}
