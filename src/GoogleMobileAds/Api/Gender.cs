namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Signifies the gender of the user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Indicates the user's gender is not known.
        /// </summary>
        Unknown,

        /// <summary>
        /// Indicates the user is a male.
        /// </summary>
        Male,

        /// <summary>
        /// Indicates the user is a female.
        /// </summary>
        Female
    }
}
