/*
 * Adapts the AdMobManager singleton to IAdSetter. Interstitial fetch, show and loaded-check calls
 * go to either the entry or the in-game placement, chosen by isEntryMain. The flag starts on
 * entry, and once SwitchMainInterstitialToIngame runs, every later interstitial call on this
 * object targets the in-game placement, with no way back. Banner and rewarded calls pass straight
 * through.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;



namespace MIVEFEN.Ads.Internal
{
	class AdMobAdSetter : IAdSetter
	{
		/// <summary>
		/// Reading Instance creates the manager's GameObject at construction time if none exists
		/// yet.
		/// </summary>
		readonly AdMobManager adMobManager = AdMobManager.Instance;

		bool isEntryMain = true;

        public void Init(string appId, string entryInterstitialAdUnitId, string ingameInterstitialAdUnitId, string rewardedVideoAdUnitId, string bannerAdUnitId)
        {
			adMobManager.Init(appId,  entryInterstitialAdUnitId,  ingameInterstitialAdUnitId,  rewardedVideoAdUnitId,  bannerAdUnitId);
        }

        public void FetchInterstitial()
        {
			if (isEntryMain)
			{
				adMobManager.CacheEntryInterstitial();
			}
			else
			{
				adMobManager.CacheInGameIntestitial();
			}
        }

        public void ShowInterstitial()
        {
			if (isEntryMain)
			{
				adMobManager.TryShowEntryInterstitialAd();
			}
			else
			{
				adMobManager.TryShowInGameInterstitialAd();
			}
        }

        public bool IsInterstitialLoaded()
        {
            return isEntryMain ? adMobManager.IsEntryInterstitialCached() : adMobManager.IsGameInterstitialCached();
        }

		public void SwitchMainInterstitialToIngame()
		{
			isEntryMain = false;
		}

		public bool IsIngameInterstitialMain()
		{
			return isEntryMain == false;
		}

		public void DestroyBanner()
		{
			adMobManager.DestroyBanner();
		}

        public void LoadBanner()
        {
			adMobManager.LoadBanner();
        }

		/// <summary>
		/// Only hides the view; a loaded banner stays loaded and SetBannerVisibility(true) can show
		/// it again.
		/// </summary>
		public void HideBanner()
		{
			adMobManager.SetBannerVisibility(false);
		}

        public void FetchRewardedVideo()
        {
			adMobManager.RequestRewardedVideo();
        }

        public void ShowRewardedVideo()
        {
			adMobManager.TryShowRewardedVideo();
        }

        public bool IsRewardedVideoLoaded()
        {
			return adMobManager.IsRewardedVideoLoaded();
        }

        /// <summary>
        /// Reports both placements and marks the current main one. With the entry placement main
        /// and only it loaded, the first line after "Cached:" is " \- [Main] Entry: True".
        /// </summary>
        public string GetDebugString()
        {
            return "Cached:\n"
			+  " \\- " + (isEntryMain ? "[Main] " : String.Empty) + "Entry: " + adMobManager.IsEntryInterstitialCached() +"\n"
			+ " \\- " + (!isEntryMain  ? "[Main] " : String.Empty) + "Ingame: " + adMobManager.IsGameInterstitialCached() + "\n"
			+ " \\- Rewarded: "  + adMobManager.IsRewardedVideoLoaded();
            
        }
    }
}
