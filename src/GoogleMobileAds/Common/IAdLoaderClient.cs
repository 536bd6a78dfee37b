using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// The interface that defines the client that loads a native ad. This is
    /// to isolate SDK specific calls and allow this to work independently.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Occurs when an ad fails to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Occurs when a native custom template ad is loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads a native ad with the specified request.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
