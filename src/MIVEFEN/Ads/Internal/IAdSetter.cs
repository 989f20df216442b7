/*
 * Contract for an ad backend that handles banner, interstitial and rewarded video ads, with fetch
 * or load, show and readiness checks for each.
 */
namespace MIVEFEN.Ads.Internal
{
    internal interface IAdSetter
    {
        /// <summary>
        /// Every parameter defaults to null, so callers can pass only the app id and ad unit ids
        /// they actually use.
        /// </summary>
        void Init(
                string appId = null,
                string entryInterstitialAdUnitId = null,
                string ingameInterstitialAdUnitId = null,
                string rewardedVideoAdUnitId = null,
                string bannerAdUnitId = null);
        void LoadBanner();
        void HideBanner();
        void DestroyBanner();
        void FetchInterstitial();
        void ShowInterstitial();
        bool IsInterstitialLoaded();
        void SwitchMainInterstitialToIngame();
        bool IsIngameInterstitialMain();
        void FetchRewardedVideo();
        void ShowRewardedVideo();
        bool IsRewardedVideoLoaded();
        string GetDebugString();
    }
}
