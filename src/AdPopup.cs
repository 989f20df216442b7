/*
 * Popup offering a rewarded video. Show queues it for back handling, blurs the screen, and draws
 * the video-count progress bar and the reward. ShowAd runs a coroutine: in the editor it grants at
 * once, if a video is ready it plays it behind a loading blend, and otherwise it just closes.
 * Rewards arrive through RewardedVideoOfferWatched, which Start subscribes to. Every fifth counted
 * video also grants a random blueprint, and the count is saved to prefs.
 */
using System.Collections;
using MIVEFEN.Ads;
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

public class AdPopup : MonoBehaviour, IClose
{

    public float progressBarMaxSize;
    public RectTransform progressBar;
    public Text progressBarText;

    public Image skillIcon;
    public Image cashIcon;

    public TextManager rewardText;

    public GameObject loadingBlend;

    [SerializeField]
    private GameObject blueprintGroup;

    [SerializeField]
    private LocalizedLabel adGroupReward;

    [SerializeField]
    protected AdManager.RewardedVideoOffer offerType;

    /// <summary>
    /// Cleared once a video starts playing, so a second tap cannot start another play until Show
    /// sets it again.
    /// </summary>
    private bool canTap = true;

    void Start()
    {
        AdManager.Instance.RewardedVideoOfferWatched += RewardedVideoFinished;
    }

    void OnDestroy()
    {
        AdManager.Instance.RewardedVideoOfferWatched -= RewardedVideoFinished;
    }

    public void Show()
    {
        GUIController.instance.AddToBackQueue(gameObject);
        GameController.Instance.addBlurOnWindow();
        gameObject.SetActive(true);
        adGroupReward.localizationParams = new string[] { StartParametersContainer.GetAdCollectorCoins().GetAmount()};
        adGroupReward.Refresh();
        SetProgressBar();
        SetReward();
        canTap = true;
        GameController.Instance.offlineAds = false;
    }

    public virtual void Close()
    {
        GUIController.instance.RemoveFromBakcQueue();
        GameController.Instance.removeBlurOnWindow();
        gameObject.SetActive(false);
        // Releases the opponent reward that SetReward locks in for soft-currency rewards.
        AdRewardController.Instance.ResetOpponentReward();
    }

    public virtual void ShowAd()
    {
        StartCoroutine("AdCoroutine");
    }

    IEnumerator AdCoroutine()
    {
        if (canTap)
        { 
        // In the editor the finish and close handlers are called directly, so the reward flow can
        // be tested without an ad.
        if (Application.isEditor)
        {
            RewardedVideoFinished(offerType);
            RewardedVideoClosed();        
        }
        else if (AdManager.Instance.IsRewardedVideoReady())
        {
            loadingBlend.SetActive(true);
            yield return new WaitForSeconds(1);
            // Both the success and failure events end in RewardedVideoClosed, so the popup closes
            // either way.
            AdManager.RewardedVideoReceiveRewardFailedEvent += RewardedVideoClosed;
            AdManager.RewardedVideoReceivedRewardEvent += RewardedVideoClosed;
            canTap = false;
            AdManager.Instance.PlayRewardedVideoForOffer(offerType);
        }
        else
        {
            Close();
        }
        }
    }
    void RewardedVideoClosed()
    {
        // Unsubscribes from both events, so a later play doesn't run this handler more than once.
        AdManager.RewardedVideoReceiveRewardFailedEvent -= RewardedVideoClosed;
        AdManager.RewardedVideoReceivedRewardEvent -= RewardedVideoClosed;
        loadingBlend.SetActive(false);
        if (gameObject.activeSelf)
        {
            Close();
        }
    }

    protected virtual void RewardedVideoFinished(AdManager.RewardedVideoOffer watchedOfferType)
    {
        if (watchedOfferType == offerType)
        {
            AdRewardController.Instance.AddReward(AdRewardController.Instance.currentReward, 1);
            AdManager.videoAds++;
            // Example: at 4 counted videos, one more reaches 5, resets the count to 0 and grants a
            // blueprint.
            if (AdManager.videoAds >= 5)
            {
                AdManager.videoAds = 0;
                GiveAdGroupBlueprintReward();
            }
            PlayerPrefsController.SetInt("RewardedAdCount", AdManager.videoAds);
        }
    }

    private void GiveAdGroupBlueprintReward()
    {
        int carId = CarBlueprintsController.Instance.RandomBlueprintReward();
        var car = CarContainer.Instance.GetCar(carId);
        var localizationText = LocalizationManager.GetText(car.localizationId);
        GUIController.instance.blueprintAnimation.Set(localizationText, SpriteHolder.instance.blueprintSprite);
        GUIController.instance.blueprintAnimation.Play();
    }

    private void SetProgressBar()
    {
        // Example: 3 videos fill 0.6 of progressBarMaxSize and show "3/5".
        float fill = AdManager.videoAds / 5f;
        progressBar.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, progressBarMaxSize * fill);
        progressBarText.text = string.Format("{0}/5", AdManager.videoAds);
    }

    /// <summary>
    /// RandomCard and CardPack leave the text and icon as they were.
    /// </summary>
    protected virtual void SetReward()
    {
        skillIcon.gameObject.SetActive(false);
        var currentReward = AdRewardController.Instance.currentReward;
        switch (currentReward.type)
        {
            case RewardType.Soft:
                AdRewardController.Instance.LockInOpponentReward();
                BigNumber reward = AdRewardController.Instance.GetCurrentSoftReward();
                rewardText.SetText(reward.GetAmount(), IconIndex.Cash);
                cashIcon.sprite = SpriteHolder.instance.iconCash;
                break;
            case RewardType.Hard:
                rewardText.SetText(currentReward.amount.ToString(), IconIndex.Premium);
                cashIcon.sprite = SpriteHolder.instance.iconPremium;
                break;
            case RewardType.RandomCard:
                break;
            case RewardType.Collect:
                rewardText.SetText(currentReward.amount.ToString(), IconIndex.Collect);
                cashIcon.sprite = SpriteHolder.instance.iconCollect;
                break;
            case RewardType.CardPack:
                break;
			case RewardType.Skill5:
                cashIcon.sprite = SpriteHolder.instance.skillIcons[4];
                rewardText.SetText(LocalizationManager.GetText("skills_skill_bonus_title_5"));
                break;
            case RewardType.Skill1:
                cashIcon.sprite = SpriteHolder.instance.skillIcons[0];
                rewardText.SetText(LocalizationManager.GetText("skills_skill_bonus_title_1"));
                break;
        }
    }


}
