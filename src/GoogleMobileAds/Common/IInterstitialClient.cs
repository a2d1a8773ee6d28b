using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// IInterstitialClient defines an interface to create and show interstitial ads.
    /// </summary>
    internal interface IInterstitialClient
    {
        /// <summary>
        /// Creates an interstitial ad.
        /// </summary>
        /// <param name="adUnitId">The interstitial ad unit ID.</param>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads an ad with the specified configurations.
        /// </summary>
        /// <param name="request">The ad request with targeting configurations.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Determines whether an ad has loaded.
        /// </summary>
        /// <returns><c>true</c> when an ad has loaded, otherwise <c>false</c>.</returns>
        bool IsLoaded();

        /// <summary>
        /// Shows the interstitial ad.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys an ad.
        /// </summary>
        void DestroyInterstitial();

        /// <summary>
        /// Occurs when an interstitial ad is loaded.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Occurs when an interstitial ad failed to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Occurs when an interstitial ad is opening.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Occurs when an interstitial ad is closed.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Occurs when an interstitial ad is leaving the application.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;
    }
}
