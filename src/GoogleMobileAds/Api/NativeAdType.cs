namespace GoogleMobileAds.Api
{
    /// <summary>
    ///  An enum of possible native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A native ad type that has a custom layout.
        /// </summary>
        CustomTemplate,
    }
}
