using UnityEngine;

/// <summary>
/// Plays a ball's result on the animation screen: clips "1", "2", "3", "4", "6" and "out".
/// </summary>
public class ScoreAnimation : MonoBehaviour
{
	public static ScoreAnimation Instance;

	public Animation scoreAnim;

	void Awake()
	{
		Instance = this;
	}

	public void PlayAnimation(string clip)
	{
		scoreAnim.Play(clip);
	}
}
