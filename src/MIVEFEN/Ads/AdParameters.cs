using System;

namespace MIVEFEN.Ads
{
    /// <summary>
    /// Class containing initialization parameters for <seealso cref="MIVEFENAdsManager"/>
    /// </summary>
    public class AdParameters
    {
        /// <summary>
        /// This is the shared parameter set read by Logger, AdUtils and other code. It is created
        /// statically, so it exists before any setup code runs.
        /// </summary>
        public static AdParameters current = new AdParameters();

        /// <summary>
        /// appId to test from
        /// </summary>
        public string appId;
        /// <summary>
        /// Ad unit id for ettry interstitial
        /// </summary>
		public string entryInterstitialAdUnitId;
        /// <summary>
        /// Ad unit id for ingame interstitial
        /// </summary>
		public string ingameInterstitialAdUnitId;
        /// <summary>
        /// Ad unit id for rewarded video
        /// </summary>
		public string rewardedVideoAdUnitId;
        /// <summary>
        /// Ad unit id for phone banner
        /// </summary>
		public string phoneBannerAdUnitId;
        /// <summary>
        /// Ad unit id for tablet banner
        /// </summary>
		public string tabletBannerAdUnitId;

        /// <summary>
        /// Should the plugin log anything
        /// </summary>
		public bool logsEnabled;
        /// <summary>
        /// Should test ads be requested
        /// </summary>
		public bool debugAdsEnabled;
        /// <summary>
        /// Should the initial request be delayed until initialization is completed
        /// </summary>
		public bool delayInitialRequests;
        /// <summary>
        /// Should the first ad request wait for <seealso cref="MIVEFENAdsManager.entryAdConfig"/> to download
        /// </summary>
        public bool waitForConfigUrl;

        /// <summary>
        /// Connectivity checking delegate
        /// </summary>
        public Func<bool> isConnected;

        /// [OBSOLETE] Will be removed
        [System.Obsolete("Does nothing")]
		public bool shouldWaitForAd;
        /// [OBSOLETE] Device should support video for the ad request to go through
        [System.Obsolete("Does nothing")]
        public bool disableVideo;
    }
}
