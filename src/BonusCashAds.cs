/*
 * Drives the rewarded-video panel that grants a timed cash multiplier. A daily allowance of ads is
 * kept in player prefs together with the server time of its last change, and it refills after noon
 * server time. Each finished SoftMult video adds the reward, uses one ad and re-reads the
 * multiplier end time that the per-frame timer counts down to. The timer also tells GameController
 * whether the bonus is active.
 */
using System.Collections;
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

public class BonusCashAds : MonoBehaviour
{
    public LocalizedLabel timeLeft;
    public LocalizedLabel adsLeft;
    public Button button;
    public GameObject loadingBlend;

    private const string inactive = "premium_cash_video_description_inactive";
    private const string timeToEnd = "premium_cash_video_time";
    private int adsToWatch;
    /// <summary>
    /// Holds the default DateTime when no end time is stored; that is earlier than any server time,
    /// so the bonus counts as inactive.
    /// </summary>
    private System.DateTime endTime;

    void Start()
    {
        AdManager.Instance.RewardedVideoOfferWatched += RewardedVideoFinished;

        UpdateAdsToWatch();
        UpdateTimer();
        RefreshButton();

        StartCoroutine("TimerCoroutine");

        string timeString = PlayerPrefsController.GetString("CashMultiplerTime", string.Empty);
        // A stored end time that has already passed means a multiplier ran out while away, so a
        // notification is queued.
        if (endTime < PlayfabManager.Instance.ServerTime && !string.IsNullOrEmpty(timeString))
        {
            PerkNotificationController.instance.ShouldShowNotificationOnStart();
        }
    }

    private void OnDestroy()
    {
        AdManager.Instance.RewardedVideoOfferWatched -= RewardedVideoFinished;
    }

    /// <summary>
    /// Runs every frame for the life of the object and is the only place in this class that sets
    /// BonuCashIsActive.
    /// </summary>
    IEnumerator TimerCoroutine()
    {
        while (true)
        {
            if (endTime > PlayfabManager.Instance.ServerTime)
            {
                GameController.Instance.BonuCashIsActive = true;
                var span = endTime - PlayfabManager.Instance.ServerTime;
                
                // Only the hours, minutes and seconds fields are shown, each as two digits, such
                // as 01:05:09.
                string s = span.Hours.ToString("D2") + ":" + span.Minutes.ToString("D2") + ":" + span.Seconds.ToString("D2");
                timeLeft.localizationId = timeToEnd;
                timeLeft.localizationParams[0] = s;
                timeLeft.Refresh();
            }
            else
            {
                timeLeft.localizationId = inactive;
                timeLeft.Refresh();

                GameController.Instance.BonuCashIsActive = false;
            }
            yield return null;
        }
    }

    public void ShowAd()
    {
        if (!ConnectivityManager.Instance.IsInternetConnected())
        {
            GUIController.instance.noInternetPopup.Show();
            return;
        }

        // The button stays clickable when it is gray, so this check is what stops a watch with no
        // ads left.
        if (adsToWatch <= 0)
            return;

        StartCoroutine("AdCoroutine");
    }

    IEnumerator AdCoroutine()
    {
        // When no video is ready, nothing happens and no loading blend is shown.
        if (AdManager.Instance.IsRewardedVideoReady())
        {
            AdRewardController.Instance.currentReward = AdRewardController.Instance.CashMutiplerReward();

            loadingBlend.SetActive(true);
            yield return new WaitForSeconds(1f);

            // Subscribing to both outcomes removes the loading blend whether or not the reward is
            // granted.
            AdManager.RewardedVideoReceiveRewardFailedEvent += RewardedVideoClosed;
            AdManager.RewardedVideoReceivedRewardEvent += RewardedVideoClosed;

            AdManager.Instance.PlayRewardedVideoForOffer(AdManager.RewardedVideoOffer.SoftMult);
        }
    }

    private void RewardedVideoClosed()
    {
        // Unsubscribing from both events, whichever one fired, keeps handlers from piling up over
        // repeated watches.
        AdManager.RewardedVideoReceiveRewardFailedEvent -= RewardedVideoClosed;
        AdManager.RewardedVideoReceivedRewardEvent -= RewardedVideoClosed;

        loadingBlend.SetActive(false);
    }

    private void RewardedVideoFinished(AdManager.RewardedVideoOffer watchedOfferType)
    {
        if (watchedOfferType == AdManager.RewardedVideoOffer.SoftMult)
        {
            AdRewardController.Instance.AddReward(AdRewardController.Instance.currentReward, 1);

            // Re-reads the stored end time so the countdown picks up any change the reward made.
            UpdateTimer();

            adsToWatch--;
            // The count and the server time of this change are both saved; UpdateAdsToWatch reads
            // them later to decide on a refill.
            PlayerPrefsController.SetInt("adsToWatch", adsToWatch);
            PlayerPrefsController.SetString("lastAdsToWatchUpdate", PlayfabManager.Instance.ServerTime.ToString());
            adsLeft.localizationParams[0] = adsToWatch.ToString();
            adsLeft.Refresh();

            RefreshButton();
        }
    }

    public void UpdateTimer()
    {
        string timeString = PlayerPrefsController.GetString("CashMultiplerTime", string.Empty);

        if (string.IsNullOrEmpty(timeString))
        {
            endTime = new System.DateTime();
        }
        else
        {
            endTime = System.DateTime.Parse(timeString);
        }
    }

    public void UpdateAdsToWatch()
    {
        int hourToReset = 12;
        adsToWatch = PlayerPrefsController.GetInt("adsToWatch", hourToReset);
        // With no stored time the default is one day before now, so a first run is treated as an
        // update on the previous day.
        System.DateTime lastUpdateTime = System.DateTime.Parse(PlayerPrefsController.GetString("lastAdsToWatchUpdate", PlayfabManager.Instance.ServerTime.Subtract(System.TimeSpan.FromDays(1)).ToString()));
        System.DateTime currentTime = PlayfabManager.Instance.ServerTime;

        // Refills happen at noon server time. If the last update was yesterday at 14:00 and it is
        // now 09:00, no noon was crossed, so the count stays. At 13:00 it refills. A last update
        // yesterday at 10:00 refills even at 09:00, and any update two or more days old always
        // refills.
        if (lastUpdateTime.Date < currentTime.Date)
        {
            if (currentTime.Hour >= hourToReset || lastUpdateTime.Hour < hourToReset || lastUpdateTime.Date < currentTime.Date.AddDays(-1))
            {
                // The refilled count is only held in memory here; it is written to prefs when the
                // next video is watched or on reset.
                adsToWatch = 12;
            }
        }
        else if (lastUpdateTime.Date == currentTime.Date)
        {
            if (lastUpdateTime.Hour < hourToReset && currentTime.Hour >= hourToReset)
            {
                adsToWatch = 12;
            }
        }

        adsLeft.localizationParams[0] = adsToWatch.ToString();
        adsLeft.Refresh();
    }

    private void RefreshButton()
    {
        if (adsToWatch > 0)
        {
            button.image.sprite = SpriteHolder.instance.orangeButtonSprite;
        }
        else
        {
            button.image.sprite = SpriteHolder.instance.grayButtonSprite;
        }
    }

    public void ResetMultiplerTime()
    {
        PlayerPrefsController.SetString("CashMultiplerTime", string.Empty);
        // Backdating the last update by a day and storing 12 makes the UpdateAdsToWatch call below
        // start from a full allowance.
        PlayerPrefsController.SetString("lastAdsToWatchUpdate",
            PlayfabManager.Instance.ServerTime.Subtract(System.TimeSpan.FromDays(1)).ToString());
        PlayerPrefsController.SetInt("adsToWatch", 12);
        UpdateTimer();
        UpdateAdsToWatch();
        RefreshButton();
    }
}
