using UnityEngine;

/// <summary>
/// Counts the rounds started and the rounds lost in a row.
/// </summary>
public class FrustrationSystem : MonoBehaviour
{
	public static FrustrationSystem instance;

	public int roundsStarted = 0;
	public int lossesInARow = 0;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	public void GameStart()
	{
		roundsStarted++;
	}

	public void GameRoundLost()
	{
		lossesInARow++;
	}

	public void GameRoundWon()
	{
		lossesInARow = 0;
	}
}
