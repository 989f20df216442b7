using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for native template ad functionality. The ICustomNativeTemplateClient
    /// encapsulates reporting and asset accessors for custom native template ads.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the sorted list of available assets.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Returns the template id of the custom native template ad.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Returns an image asset given its key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns a text asset given its key.
        /// </summary>
        string GetText(string key);

        /// <summary>
        /// Performs a click on the native ad.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression of the native ad.
        /// </summary>
        void RecordImpression();
    }
}
