#if (UNITY_ANDROID || (UNITY_IOS && !NO_GPGS) || (UNITY_WP8 && !NO_GPGS) || (UNITY_MAC && !NO_GPGS) || (UNITY_WSA && !NO_GPGS))
namespace GooglePlayGames
{
    using System;
    using Com.Google.Android.Gms.Common.Api;
    using Com.Google.Android.Gms.Games.Stats;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.Native.PInvoke;
    using PlatformConfiguration = GooglePlayGames.Native.PInvoke.PlatformConfiguration;

    internal interface IClientImpl
    {

        PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(string playerId, bool reset);

        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
    }
}
#endif
