/*
 * One leaderboard row. The sort order in CompareTo puts higher scores first, and the rank is
 * overwritten after sorting.
 */
using System;

public class LeaderboardScoreData : IComparable
{
    public int rank;
    public int level;
    public int score;
    public string playerName;
    public string url;

    public LeaderboardScoreData(int rank, int score, string playerName, string url, int level)
    {
        this.rank = rank;
        this.score = score;
        this.playerName = playerName;
        this.url = url;
        this.level = level;
    }

    public int CompareTo(object obj)
    {
        LeaderboardScoreData data = (LeaderboardScoreData)obj;
        // A positive result puts this row after the other one. For example, this 10 against the
        // other's 30 gives 20, so 30 comes first.
        return data.score - score;
    }
}
