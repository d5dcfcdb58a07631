/*
 * Contract for a platform-specific banner: it raises five lifecycle events, of which only the
 * failure event carries AdFailedToLoadEventArgs, and it offers create, load, show, hide and
 * destroy calls. Only CreateBannerView takes an ad unit, size and position.
 */
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // This interface specifies the way Banner Ad communicate with their platform-specific
    // representations.
    internal interface IBannerClient
    {
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
        void LoadAd(AdRequest request);
        void ShowBannerView();
        void HideBannerView();
        void DestroyBannerView();
    }
}
