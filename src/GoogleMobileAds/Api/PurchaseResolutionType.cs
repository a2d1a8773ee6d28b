namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the actions that can be taken on an in-app purchase in-app purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Indicates that the in-app purchase was unable to be processed.
        /// </summary>
        Failure,

        /// <summary>
        /// Indicates the in-app purchase was successfully processed by the app.
        /// </summary>
        Success,

        /// <summary>
        /// Indicates that the user cancelled the in-app purchase.
        /// </summary>
        Cancelled,

        /// <summary>
        /// Indicates the product ID was invalid.
        /// </summary>
        InvalidProduct,
    }
}
