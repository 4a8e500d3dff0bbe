using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This is a platform-indpendent interface this is states the methods that all 
    // platform-dependent instances that make up an InterstitialClient will support.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Create the ad before loading; call ShowInterstitial only once IsLoaded returns true.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
