using System;
using MIVEFEN.Ads;

/// <summary>
/// The game's ad manager on the ads library. A rewarded video is played for an offer, and when its
/// reward arrives RewardedVideoOfferWatched tells the listeners which offer was watched.
/// </summary>
public class AdManager : AdManagerBase<AdManager>
{
    /// <summary>
    /// What a rewarded video is watched for: the trophy's reward, doubling the offline cash, or the
    /// timed cash multiplier.
    /// </summary>
    public enum RewardedVideoOffer
    {
        TrophyReward,
        OfflineCash,
        SoftMult
    }

    public event Action<RewardedVideoOffer> RewardedVideoOfferWatched;

    private static int? watchedVideos;
    private RewardedVideoOffer currentOffer;

    /// <summary>
    /// Rewarded videos watched towards the next blueprint, 0 to 4. AdPopup saves it under
    /// "RewardedAdCount"; it is read from there on first use, once the prefs are loaded.
    /// </summary>
    public static int videoAds
    {
        get
        {
            if (watchedVideos == null)
            {
                watchedVideos = PlayerPrefsController.GetInt("RewardedAdCount", 0);
            }
            return watchedVideos.Value;
        }
        set { watchedVideos = value; }
    }

    /// <summary>
    /// The ad unit ids are placeholders: in the editor the library's mock setter only uses them to
    /// tell the ads apart.
    /// </summary>
    public override void Init()
    {
        RewardedVideoReceivedRewardEvent += RewardedVideoRewarded;

        Init(new AdParameters
        {
            appId = "app",
            entryInterstitialAdUnitId = "entry-interstitial",
            ingameInterstitialAdUnitId = "ingame-interstitial",
            rewardedVideoAdUnitId = "rewarded-video",
            phoneBannerAdUnitId = "phone-banner",
            tabletBannerAdUnitId = "tablet-banner",
            isConnected = ConnectivityManager.Instance.IsInternetConnected
        });
    }

    public void PlayRewardedVideoForOffer(RewardedVideoOffer offer)
    {
        currentOffer = offer;
        ShowRewardedVideo();
    }

    private void RewardedVideoRewarded()
    {
        if (RewardedVideoOfferWatched != null)
        {
            RewardedVideoOfferWatched(currentOffer);
        }
    }
}
