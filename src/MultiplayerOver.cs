/*
 * Data holders for multiplayer: one over's bowler settings in six-slot arrays, one slot per ball,
 * plus player-list entries and per-player score rows.
 */
using UnityEngine;
public class MultiplayerOver {
	public string bowlerType;
	public string bowlerSide;
	public string bowlerHand;
	public int[] bowlingAngle = new int[6];
	public int[] bowlingSpeed = new int[6];
	public Vector3[] bowlingSpotL = new Vector3[6];
	public Vector3[] bowlingSpotR = new Vector3[6];
}

public class PlayerList {
	public int PlayerId;
	public string PlayerName;
}

public class MultiplayerScore {
	public int Rank;
	public int PlayerId;
	public string Username;
	public string Score;
	public int Wickets;
	public int LastBallScore;
	public int RankPos;
}
