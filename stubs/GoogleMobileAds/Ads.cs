// Stand-in for the Google Mobile Ads plug-in: the request and event argument types that the
// interfaces in src/GoogleMobileAds name, and the interstitial that AdmobManager uses. It is an
// ad-service stand-in: it never serves an ad. Each request is counted and answered with "no fill".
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

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class InterstitialAd
    {
        /// <summary>How many interstitials have been asked for since the start.</summary>
        public static int Requests;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            Requests++;
            Debug.Log("ad: interstitial requested, no fill");
            OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }

        public bool IsLoaded() { return false; }

        public void Show() { OnAdClosed?.Invoke(this, EventArgs.Empty); }

        public void Destroy() { }
    }
}
