#if (UNITY_ANDROID || (UNITY_IOS && !NO_GPGS) || (UNITY_WP8 && !NO_GPGS) || (UNITY_MAC && !NO_GPGS))
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2
    }

    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }

    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }
}
#endif
