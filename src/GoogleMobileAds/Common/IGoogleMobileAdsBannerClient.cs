using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Defines the Banner API for Google Mobile Ads.
    /// </summary>
    interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Initalizes the banner view.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Requests a new ad for the banner view.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Displays the banner view on the screen.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner view from the screen.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view.
        /// </summary>
        void DestroyBannerView();
    }
}
