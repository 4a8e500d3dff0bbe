// Stand-in for the Google Mobile Ads plug-in (an ad service, not available here): no network; an
// interstitial loads at once and showing it writes a line on the console.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public int width;
        public int height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        private string _adUnitId;
        private bool _loaded;

        public InterstitialAd(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            _loaded = true;
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        public void Show()
        {
            if (!_loaded)
                return;
            _loaded = false;
            Debug.Log("Interstitial ad shown (" + _adUnitId + ")");
        }

        public void Destroy()
        {
            _loaded = false;
        }
    }
}
