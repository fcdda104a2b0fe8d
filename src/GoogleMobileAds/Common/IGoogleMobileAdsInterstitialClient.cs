using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Defines the Interstitial API for Google Mobile Ads.
    /// </summary>
    interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Initalizes the interstitial ad with the specified ad unit ID.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Requests a new ad for the interstitial ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Determines if the interstitial ad has loaded.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Displays the interstitial ad on the screen.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the interstitial ad.
        /// </summary>
        void DestroyInterstitial();
    }
}
