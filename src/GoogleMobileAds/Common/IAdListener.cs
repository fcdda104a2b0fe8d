namespace GoogleMobileAds.Common
{
    /// <summary>
    /// API for getting Banner and Interstitial Ad events.
    /// </summary>
    interface IAdListener
    {
        /// <summary>
        /// Called when an ad is loaded.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when an ad opens an overlay that covers the screen.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called when the ad overlay is about to close.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when the ad overlay has closed.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when the user has left the app.
        /// </summary>
        void FireAdLeftApplication();
    }
}
