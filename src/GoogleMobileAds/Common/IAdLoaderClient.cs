using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface to AdLoader-related functionality. IAdLoaderClient encapsulates loading and
    /// reporting from the AdLoader, exposing platform independent events and methods.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Listens for custom templates to load.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Listens for failed ad loads.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Initiate a simple ad load.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
