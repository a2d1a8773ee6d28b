// Stand-in for the Google Mobile Ads plugin. There is no ad network here: requests never fill,
// unless a test sets testFill, and showing, hiding and destroying only keep state.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class InterstitialAd
    {
        /// <summary>For tests only: while set, a request fills.</summary>
        public static bool testFill;
        bool loaded;
        public bool Shown { get; private set; }
        public bool Destroyed { get; private set; }

        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = testFill; }
        public bool IsLoaded() { return loaded && !Destroyed; }
        public void Show() { Shown = IsLoaded(); }
        public void Destroy() { Destroyed = true; }
    }

    public class BannerView
    {
        public bool Visible { get; private set; }
        public bool Destroyed { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) { Visible = true; }
        public void Show() { Visible = !Destroyed; }
        public void Hide() { Visible = false; }
        public void Destroy() { Destroyed = true; Visible = false; }
    }
}
