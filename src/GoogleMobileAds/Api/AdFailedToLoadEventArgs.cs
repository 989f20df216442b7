using System;
namespace GoogleMobileAds.Api {

    /// <summary>
    /// AdFailedToLoad event args that contain the message of the failed Ad.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs {

        /// <summary>
        /// The message informing the developer of the cause of the Ad failing to properly load.
        /// </summary>
        public String Message { get; set;  }
    }
}
