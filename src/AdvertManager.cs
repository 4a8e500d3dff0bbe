/*
 * Keeps one Google Mobile Ads interstitial: one is requested at Start, and each ShowInterstitials
 * call shows the ad if it has loaded, destroys it and requests a fresh one.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdvertManager : Singleton<AdvertManager>
{
    public string adUnitId;

    private InterstitialAd _interstitial;

    void Start()
    {
        RequestInterstitial();
    }

    private void RequestInterstitial()
    {
        _interstitial = new InterstitialAd(adUnitId);
        _interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    // Shows the loaded ad, if any, then loads the next one.
    public void ShowInterstitials()
    {
        if (_interstitial != null)
        {
            if (_interstitial.IsLoaded())
                _interstitial.Show();
            _interstitial.Destroy();
        }
        RequestInterstitial();
    }
}
