using UnityEngine;

/// <summary>
/// A plain stand-in for the match play (bowling, batting, fielding) that the scripts lack: a ball's
/// result comes by PlayBall, "0" to "6" runs or "W" for a wicket, and the match's counts, the score
/// animation, the score card and the innings' end follow as the screens read them. No ball is
/// taken while the HUD is hidden: paused, counting down, or at the game over. Endless shots and a
/// mission's new stars credit their coins.
/// </summary>
public class MatchPlay : MonoBehaviour
{
	public void PlayBall(string result)
	{
		Scoreboard sb = Scoreboard.instance;
		if (!sb._ScoreHandler_Endless.activeSelf && !sb._ScoreHandler_Missions.activeSelf && !sb._ScoreHandler_Multiplayer.activeSelf)
		{
			return;
		}
		CONTROLLER.currentMatchBalls++;
		if (result == "W")
		{
			CONTROLLER.currentMatchWickets++;
			AnimationScreen.instance.StartAnimation(5);
		}
		else
		{
			CONTROLLER.currentMatchScores += int.Parse(result);
			// A shot's index into the animations and into EM_Coins; 0 and 5 runs play no
			// animation and earn nothing.
			int shot = -1;
			switch (result)
			{
				case "1":
					UserProfile.EM_Ones++;
					shot = 0;
					break;
				case "2":
					UserProfile.EM_Twos++;
					shot = 1;
					break;
				case "3":
					UserProfile.EM_Threes++;
					shot = 2;
					break;
				case "4":
					UserProfile.EM_Fours++;
					shot = 3;
					break;
				case "6":
					UserProfile.EM_Sixes++;
					shot = 4;
					break;
			}
			if (shot >= 0)
			{
				AnimationScreen.instance.StartAnimation(shot);
				// Endless credits each shot's price, the sum that its game over shows as earned.
				if (CONTROLLER.gameMode == "endlessmode" && !ContestController.instance.isPlayingContest)
				{
					CreditCoins(UserProfile.EM_Coins[shot]);
				}
			}
		}
		GameModel.instance.UpdateScoreCard();
		if (CONTROLLER.gameMode == "missionsmode")
		{
			if (CONTROLLER.currentMatchScores >= MissionClass.targetScoreLeft)
			{
				MissionClass.missionAcc = true;
				// A star for each of the 3 wickets still standing, less one for each continue,
				// at least one; saved as the mission's stars when above its best.
				int stars = Mathf.Max(1, 3 - CONTROLLER.currentMatchWickets - Missions.instance.stars);
				MRawData mission = MissionClass.mCatDat[MissionClass.catVal - 1].mRawDat[MissionClass.tierVal - 1];
				// 500 coins a star above the best that the game over's stars count from.
				if (stars > mission.lastAcqStars)
				{
					CreditCoins((stars - mission.lastAcqStars) * 500);
				}
				mission.starsPerMission = Mathf.Max(stars, mission.starsPerMission);
				PlayerPrefsManager.SaveMissionBlock();
			}
			if (MissionClass.missionAcc || CONTROLLER.currentMatchBalls >= CONTROLLER.totalOvers * 6 || CONTROLLER.currentMatchWickets >= CONTROLLER.totalWickets)
			{
				GameOverScreen.instance.ShowMe();
			}
		}
		else if (CONTROLLER.gameMode == "endlessmode" && result == "W" && CONTROLLER.currentMatchWickets >= CONTROLLER.totalWickets)
		{
			GameOverScreen.instance.ShowMe();
		}
	}

	void CreditCoins(int coins)
	{
		UserProfile.Coins += coins;
		UserProfile.EarnedCoins += coins;
		PlayerPrefsManager.SaveCoins();
	}
}
