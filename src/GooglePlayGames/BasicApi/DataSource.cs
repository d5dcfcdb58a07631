#if (UNITY_ANDROID || (UNITY_IOS && !NO_GPGS) || (UNITY_WP8 && !NO_GPGS) || (UNITY_MAC && !NO_GPGS))
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1
    }
}
#endif
