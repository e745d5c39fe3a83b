/// <summary>
/// Holds one leaderboard row; the constructor copies its four arguments into the matching fields.
/// </summary>
public class LeaderboardScore {

	public int PlayerId;
	public int Rank;
	public string Username;
	public int Score;
	
	public LeaderboardScore(int _PlayerId, int _Rank, string _Username, int _Score){
		PlayerId = _PlayerId;
		Rank = _Rank;
		Username = _Username;
		Score = _Score;
	}
}
