#if (UNITY_ANDROID || (UNITY_IOS && !NO_GPGS) || (UNITY_WP8 && !NO_GPGS) || (UNITY_MAC && !NO_GPGS))
namespace GooglePlayGames.BasicApi.Events
{
    public enum EventVisibility
    {
        Hidden = 1,
        Revealed = 2
    }
}
#endif
