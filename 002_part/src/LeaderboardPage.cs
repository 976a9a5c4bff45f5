/*
 * A leaderboard page type built on the pooled page with score data.
 */
using UnityEngine;

public class LeaderboardPage : GUI3DPooledPage<LeaderboardScoreData, LeaderboardPage>
{
}
