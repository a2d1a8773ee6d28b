namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender to be used for AdRequest.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// An unknown gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male gender for AdRequest
        /// </summary>
        Male,

        /// <summary>
        /// Female gender for AdRequest
        /// </summary>
        Female,
    }
}
