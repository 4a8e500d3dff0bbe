using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This is a platform-independent interface this is states the methods that all
    // platform-dependent instances that make up a BannerClient must support.
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// The banner must be created before LoadAd, Show or Hide; DestroyBannerView releases it.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
