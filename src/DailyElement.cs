/*
 * Renders one day of the daily reward grid. Refresh reads the reward type and amount for day from
 * DailyContainer, writes the localized day label, the reward text and the icon, and hides the
 * rewarded indicator. Card pack types use language-specific sprites; the other types use fixed
 * entries of SpriteHolder's dailyIcons. SetRewarded fades the cell and shows the indicator, so it
 * must follow Refresh to stay visible.
 */
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN.Localization;

public class DailyElement : MonoBehaviour
{
    public CanvasGroup group;
    public Image indycator;
    public Image icon;
    public Text dayText;
    public Text rewardText;   
    /// <summary>
    /// Must be set before Refresh, since every lookup here is keyed on it; DailyController assigns
    /// i + 1.
    /// </summary>
    public int day;

    private void SetIcons()
    {        
        switch (DailyContainer.Instance.GetRewardType(day))
        {
            // None leaves the current sprite unchanged.
            case DailyRewardType.None: break;
            // Only dailyIcons entries 0, 1, 3 and 4 are referenced; card packs take localized
            // sprites instead.
            case DailyRewardType.FirstSoft: icon.sprite = SpriteHolder.instance.dailyIcons[0]; break;            
            case DailyRewardType.Hard: icon.sprite = SpriteHolder.instance.dailyIcons[1]; break;            
            case DailyRewardType.CardPack1: icon.sprite = SpriteHolder.instance.GetLocalizedSprite(LanguageSpriteType.BronzePack); break;            
            case DailyRewardType.RandomBlueprint: icon.sprite = SpriteHolder.instance.dailyIcons[3]; break;            
            case DailyRewardType.Soft: icon.sprite = SpriteHolder.instance.dailyIcons[4]; break;            
            case DailyRewardType.CardPack2: icon.sprite = SpriteHolder.instance.GetLocalizedSprite(LanguageSpriteType.SilverPack); break;            
            case DailyRewardType.CardPack3: icon.sprite = SpriteHolder.instance.GetLocalizedSprite(LanguageSpriteType.GoldPack); break;            
            case DailyRewardType.CardPack4: icon.sprite = SpriteHolder.instance.GetLocalizedSprite(LanguageSpriteType.DiamondPack); break;
        }
        // Set for every type, None included.
        icon.preserveAspect = true;
    }

    public void Refresh()
    {
        DailyRewardType type = DailyContainer.Instance.GetRewardType(day);
        dayText.text = string.Format(LocalizationManager.GetText("dailyreward_day"), day);
        SetRewardText(type);
        SetIcons();
        // Refresh always hides the indicator, which is why DailyController calls SetRewarded after
        // it.
        indycator.gameObject.SetActive(false);
    }

    public void SetRewarded()
    {
        // Half alpha on the group fades the whole cell, not just the icon.
        group.alpha = 0.5f;
        indycator.gameObject.SetActive(true);
    }

    public void SetActive()
    {
        // Writes a fixed, unlocalized label that lasts until the next Refresh.
        dayText.text = "Active";
    }

    private void SetRewardText(DailyRewardType type)
    {
        // Read once as a float and used as the displayed amount for every type except FirstSoft.
        float reward = DailyContainer.Instance.GetReward(day);
        switch (type)
        {
            case DailyRewardType.None: break;
            case DailyRewardType.FirstSoft:
                // FirstSoft scales the first opponent's reward, a BigNumber, by the day's value
                // and prints it with GetAmount.
                BigNumber reward1 = PerkRewards.RewardForOpponent(OpponentsController.Instance.opponents[0].opponent) * DailyContainer.Instance.GetReward(day);
                rewardText.text = string.Format(LocalizationManager.GetText("dailyreward_name1"), reward1.GetAmount()); break;
            case DailyRewardType.Hard:
                rewardText.text = string.Format(LocalizationManager.GetText("dailyreward_name2"), reward.ToString()); break;
            case DailyRewardType.CardPack1:
                rewardText.text = string.Format(LocalizationManager.GetText("dailyreward_name3"), reward.ToString()); break;
            case DailyRewardType.RandomBlueprint:
                rewardText.text = string.Format(LocalizationManager.GetText("dailyreward_name4"), reward.ToString()); break;
            case DailyRewardType.Soft:
                // Soft shares the name1 template with FirstSoft, and all four card packs share
                // name3, so only the amount differs.
                rewardText.text = string.Format(LocalizationManager.GetText("dailyreward_name1"), reward.ToString()); break;
            case DailyRewardType.CardPack2:
                rewardText.text = string.Format(LocalizationManager.GetText("dailyreward_name3"), reward.ToString()); break;
            case DailyRewardType.CardPack3:
                rewardText.text = string.Format(LocalizationManager.GetText("dailyreward_name3"), reward.ToString()); break;
            case DailyRewardType.CardPack4:
                rewardText.text = string.Format(LocalizationManager.GetText("dailyreward_name3"), reward.ToString()); break;
        }
    }
}
