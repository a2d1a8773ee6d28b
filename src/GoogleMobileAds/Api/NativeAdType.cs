namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The type of native ads.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom Native Ads template format.
        /// </summary>
        CustomTemplate,
    }
}
