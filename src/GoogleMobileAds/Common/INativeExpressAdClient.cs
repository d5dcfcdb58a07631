/*
 * Contract for a platform-specific native express ad view that mirrors the banner client: it has
 * five lifecycle events, with only the failure event carrying AdFailedToLoadEventArgs, plus
 * create, load, show, hide and destroy calls. Only the create call takes an ad unit, size and
 * position.
 */
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // This interface specifies the way a NativeExpressAd communicates with their
    // platform-specific representations.
    internal interface INativeExpressAdClient
    {
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);
        void LoadAd(AdRequest request);
        void ShowNativeExpressAdView();
        void HideNativeExpressAdView();
        void DestroyNativeExpressAdView();
    }
}
