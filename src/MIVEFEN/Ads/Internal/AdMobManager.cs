/*
 * Concrete AdMob singleton. It keeps the banner ad unit id from Init so that LoadBanner can build
 * the banner later on request, and it exposes the base class's protected request and show calls
 * publicly.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

namespace MIVEFEN.Ads.Internal
{
	class AdMobManager : AdMobBase<AdMobManager>
	{
		string bannerAdUnitId = String.Empty;

		public void Init(string appId, string entryInterstitialAdUnitId, string ingameInterstitialAdUnitId,
						string rewardedVideoAdUnitId, string bannerAdUnitId)
		{
			this.bannerAdUnitId = bannerAdUnitId;
			InitInternal(appId, entryInterstitialAdUnitId, ingameInterstitialAdUnitId, rewardedVideoAdUnitId, bannerAdUnitId);
		}

		public bool IsRewardedVideoLoaded()
		{
			return IsRewardedVideoCached();
		}

		public void CacheEntryInterstitial()
		{
			RequestEntryInterstitial();
		}

		public void CacheInGameIntestitial()
		{
			RequestIngameInterstitial();
		}

        public bool TryShowEntryInterstitialAd()
        {
			return TryShowEntryInterstitial();
        }

        public bool TryShowInGameInterstitialAd()
        {
			return TryShowGameInterstitial();
        }

        /// <summary>
        /// Builds a 320x50 bottom banner, makes it visible right away before any load completes,
        /// and requests an ad, but only while both AdHelper banner flags are false.
        /// </summary>
        public void LoadBanner()
		{
			if(AdHelper.bannerInitialized == false && AdHelper.bannerIsLoading == false)
			{
				InitBanner(bannerAdUnitId, new UnityEngine.Vector2(320,50), BannerPosition.Bottom);
				SetBannerVisibility(true);
			}
		}
	}
}
