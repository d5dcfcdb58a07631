using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // This interface specifies the way in-app Google Mobile Ads communicate with their
    // platform-specific representations.
    internal interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        /// <summary>
        /// Returns nothing; success and failure arrive only through the two events above.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
