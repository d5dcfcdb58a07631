// AUTO-GENERATED FILE - DO NOT MODIFY

using GooglePlayGames.BasicApi;

namespace Com.Google.Android.Gms.Games.Stats {
    /// <summary>
    /// Has a single call, loadPlayerStats, which takes a GoogleApiClient and a flag and returns a
    /// PendingResult of Stats_LoadPlayerStatsResultObject.
    /// </summary>
    public interface Stats
    {

        global::Com.Google.Android.Gms.Common.Api.PendingResult<global::Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient @arg_GoogleApiClient_1, bool @arg_bool_2);
    }

    /// <summary>
    /// Adds the loaded PlayerStats to the status that every Result carries.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result
    {

        global::GooglePlayGames.BasicApi.PlayerStats getPlayerStats();
    }
} //Com.Google.Android.Gms.Games.Stats.Stats
