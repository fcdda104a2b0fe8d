namespace GoogleMobileAds.Api
{
    ///<summary>
    /// Represents the ad board position.
    ///</summary>
    public enum AdPosition
    {
        ///<summary>
        /// Ad position top.
        ///</summary>
        Top,

        ///<summary>
        /// Ad position bottom.
        ///</summary>
        Bottom
    }
}
