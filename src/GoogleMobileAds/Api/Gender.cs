namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a gender, which can be used in an AdMob targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender Unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Gender Male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Gender Female.
        /// </summary>
        Female = 2
    }
}
