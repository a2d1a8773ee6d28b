using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// ICustomNativeTemplateClient defines an interface to loading Native Ads.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the templateId of the CustomNativeTemplate corresponding to this
        /// ICustomNativeTemplateClient.
        /// </summary>
        /// <returns>The template identifier.</returns>
        string GetTemplateId();

        /// <summary>
        /// Returns the Image asset of this ad corresponding to the key.
        /// </summary>
        /// <returns>The image byte array.</returns>
        /// <param name="key">Key corresponding to the image.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns the Text assets of this ad corresponding to the key.
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="key">Key corresponding to the text asset.</param>
        string GetText(string key);

        /// <summary>
        /// Returns the list of available asset keys. These can be text or image assets.
        /// </summary>
        /// <returns>The available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Records an impression for the ad.
        /// </summary>
        void RecordImpression();

        /// <summary>
        /// Performs the click action on the ad as if the user clicked on the asset corresponding to
        /// the supplied assetName.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);
    }
}
