using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// The interface that defines the client for a native custom template ad.
    /// This is to isolate SDK specific calls and allow this to work independently.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the template id.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Returns the image bytes backing the asset with the given name.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns the list of available asset names.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Returns the text value of the asset with the given key.
        /// </summary>
        string GetText(string key);

        /// <summary>
        /// This method tells the Google Mobile Ads SDK that the user has clicked on the
        /// NativeCustomTemplateAd.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// This method tells the Google Mobile Ads SDK that the user has seen the
        /// native ad.
        /// </summary>
        void RecordImpression();
    }
}
