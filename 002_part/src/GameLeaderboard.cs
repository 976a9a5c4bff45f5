/// <summary>
/// One player's row on a leaderboard, as a backend gives it; rank counts from 0.
/// </summary>
public class GameLeaderboard
{
	public string playerId;
	public int score;
	public int rank;
	public int playerLevel;
}
