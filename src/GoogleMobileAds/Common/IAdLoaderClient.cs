using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// IAdLoaderClient defines an interface to loading Native Ads.
    /// </summary>
    internal interface IAdLoaderClient
    {
        /// <summary>
        /// Calls the load ad method in IAdLoaderClient.
        /// </summary>
        /// <param name="request">The AdRequest object for this AdLoader.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Occurs when the ad load fails.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Occurs when the custom native template ad is loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
    }
}
