using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    // This is a platform-indpendent AdListener that will be used to marshal calls from
    // the underlying platform-specific AdLoaderClient instance into C# callbacks that have been
    // registered with the AdLoader instance.
    internal interface IAdListener
    {
        /// <summary>
        /// Each Fire method forwards one ad lifecycle event from the native client to the
        /// registered C# handlers.
        /// </summary>
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
