// Stand-in for the Google Mobile Ads plug-in (an ad service, not rebuilt): an interstitial fills on
// LoadAd, and Show opens it and the user closes it at once. A test may make ads fail to fill.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        /// <summary>False makes every later LoadAd fail to fill; only a test sets it.</summary>
        public static bool Fills = true;

        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = Fills;
            Debug.Log("interstitial " + adUnitId + (loaded ? " loaded" : " failed to fill"));
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("interstitial " + adUnitId + " shown and closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() { loaded = false; }
    }

    // Types that the plug-in's client interfaces name.
    public class AdSize { }
    public enum AdPosition { Top, Bottom }
    public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }
    public class CustomNativeEventArgs : EventArgs { }
}
