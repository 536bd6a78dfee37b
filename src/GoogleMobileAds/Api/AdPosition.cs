namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the position where a BannerView will be placed on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The banner will be at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// The banner will be at the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// The banner will be at the top left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// The banner will be at the top right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// The banner will be at the bottom left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// The banner will be at the bottom right of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// The banner will be at the center of the screen.
        /// </summary>
        Center
    }
}
