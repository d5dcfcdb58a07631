// Stand-in for the Play Games plug-in's Java binding types that the game's interfaces name.
// Nothing calls their members; the device's sign-in and leaderboard go through UnityEngine.Social.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class PendingResult<R> { }
    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayerStats { }
}
