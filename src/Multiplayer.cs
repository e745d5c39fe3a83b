/// <summary>
/// The current multiplayer room; roomType is -1 when there is none and 2 for a rematch.
/// </summary>
public class Multiplayer
{
	public static int roomType = -1;
	public static int entryCoins = 0;
	// Rewards from the 1st place down: winningCoins[0] is the winner's, [4] the last place's.
	public static int[] winningCoins = new int[5];
	public static int overs = 2;
	public static int playerCount = 0;
	public static MultiplayerScore[] playerScores = new MultiplayerScore[0];
}
