namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Represents the top level client to interface with the platform specific Google Mobile Ads SDK
    /// GoogleMobileAds.Unity.MobileAds.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initialize the SDK.
        /// </summary>
        void Initialize(string appId);

        /// <summary>
        /// Sets the app volume.
        /// </summary>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Voice overs or any other application audio should be muted.
        /// </summary>
        void SetApplicationMuted(bool muted);

        /// <summary>
        /// Mutes or unmutes iOS AVAudioSession ducking behavior when displaying an
        /// ad.
        /// </summary>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
