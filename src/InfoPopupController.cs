/*
 * Popup for one ascend team member. Init fills its labels with level, current and next bonuses,
 * max level, card level, icon and localized texts. ShowInfo opens a sell confirmation whose yes
 * action calls Sell. Sell refunds the member's total ascend cost in exchange for premium currency,
 * removes the member and closes the popup. Show and Close add and remove blur, register the popup
 * in the GUI back queue, and hide or restore menu lockers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MIVEFEN;

public class InfoPopupController : MonoBehaviour, IClose
{
    private AscendTeamMemberItem ascend;

    public Text nameText;
    public SellPopupController sellPopup;
    public AscendTeamMemberItemsController ascendController;

    public Text levelValue;
    public Text bonus1Value;
    public Text bonus2Value;
    public Text maxLevelValue;

    public Text bonus1ValueNext;
    public Text bonus2ValueNext;

    /// <summary>
    /// Computes the current bonus at upgrade level plus epic card level, and the next bonus at one
    /// level higher. It stores both on ascendBase and writes them into the first bonus line using a
    /// per-type format.
    /// </summary>
    private void SetBonus()
    {
        string bonus1 = string.Empty;
        string bonus2 = string.Empty;

        ascend.ascendBase.nextBonus = AscendManager.GetAscendBonus((int)ascend.ascendBase.type, ascend.ascendBase.upgradelv + CardManager.Instance.GetLevel(CardType.Epic, (int)ascend.ascendBase.type) + 1);
        ascend.ascendBase.currentBonus = AscendManager.GetAscendBonus((int)ascend.ascendBase.type, ascend.ascendBase.upgradelv + CardManager.Instance.GetLevel(CardType.Epic, (int)ascend.ascendBase.type));

        // Crit chance shows as an unrounded percentage. The types in the next branch are rounded
        // instead, for example 0.123 becomes "+12%".
        if (ascend.ascendBase.type == AscendType.CritChance)
        {
            bonus1 = string.Format("+{0}%", ascend.ascendBase.currentBonus * 100);
            bonus2 = string.Format("+{0}%", ascend.ascendBase.nextBonus * 100);
        }
        else if(ascend.ascendBase.type == AscendType.SoftForOpponent || ascend.ascendBase.type == AscendType.SoftForBoss || ascend.ascendBase.type == AscendType.MoreAscendResource || ascend.ascendBase.type == AscendType.BonusWhenIdle)
        {
            bonus1 = string.Format("+{0}%", Mathf.RoundToInt(ascend.ascendBase.currentBonus * 100));
            bonus2 = string.Format("+{0}%", Mathf.RoundToInt(ascend.ascendBase.nextBonus * 100));
        }
        else if (ascend.ascendBase.type == AscendType.Skill1Duration || ascend.ascendBase.type == AscendType.Skill2Duration ||
            ascend.ascendBase.type == AscendType.Skill3Duration || ascend.ascendBase.type == AscendType.Skill4Duration ||
            ascend.ascendBase.type == AscendType.Skill5Duration || ascend.ascendBase.type == AscendType.BossTime)
        {
            bonus1 = string.Format("+{0}", ascend.ascendBase.currentBonus);
            bonus2 = string.Format("+{0}", ascend.ascendBase.nextBonus);
        }
        else if (ascend.ascendBase.type == AscendType.LessUpgradeCost)
        {
            bonus1 = string.Format("-{0}%", ascend.ascendBase.currentBonus * 100);
            bonus2 = string.Format("-{0}%", ascend.ascendBase.nextBonus * 100);
        }
        else if (ascend.ascendBase.type == AscendType.SoftForOpponentMultiplier)
        {
            bonus1 = string.Format("{0}%", ascend.ascendBase.currentBonus * 100);
            bonus2 = string.Format("{0}%", ascend.ascendBase.nextBonus * 100);
        }
        else
        {
            bonus1 = string.Format("{0}", ascend.ascendBase.currentBonus);
            bonus2 = string.Format("{0}", ascend.ascendBase.nextBonus);
        }

        // The localized template for this type takes the formatted bonus as {0}.
        string bonusText1 = MIVEFEN.Localization.LocalizationManager.GetText(string.Format("ascend_upgrade_bonus1_number_{0}", (int)ascend.ascendBase.type));
        bonus1Value.text = string.Format(bonusText1, bonus1);

        // A next bonus of 0 marks the top level, and "Max" is shown instead.
        if (ascend.ascendBase.nextBonus != 0)
        {
            bonus1ValueNext.text = string.Format(bonusText1, bonus2);
        }
        else
        {
            bonus1ValueNext.text = "Max";
        }
    }

    private void LabelBonus1Name()
    {
        string bonusText = MIVEFEN.Localization.LocalizationManager.GetText(string.Format("ascend_upgrade_bonus1_title_{0}", (int)ascend.ascendBase.type));
        // Moves text after the placeholder onto a new line. For skill cooldown and duration types,
        // {0} is then filled with that skill's localized title. Other types keep the template as
        // fetched.
        bonusText = bonusText.Replace("{0} ", "{0}\n");
        switch (ascend.ascendBase.type)
        {
            case AscendType.Skill1Cooldown:
            case AscendType.Skill1Duration:
                bonusText = string.Format(bonusText, MIVEFEN.Localization.LocalizationManager.GetText("skills_skill_title_1"));
                break;
            case AscendType.Skill2Cooldown:
            case AscendType.Skill2Duration:
                bonusText = string.Format(bonusText, MIVEFEN.Localization.LocalizationManager.GetText("skills_skill_title_2"));
                break;
            case AscendType.Skill3Cooldown:
            case AscendType.Skill3Duration:
                bonusText = string.Format(bonusText, MIVEFEN.Localization.LocalizationManager.GetText("skills_skill_title_3"));
                break;
            case AscendType.Skill4Cooldown:
            case AscendType.Skill4Duration:
                bonusText = string.Format(bonusText, MIVEFEN.Localization.LocalizationManager.GetText("skills_skill_title_4"));
                break;
            case AscendType.Skill5Cooldown:
            case AscendType.Skill5Duration:
                bonusText = string.Format(bonusText, MIVEFEN.Localization.LocalizationManager.GetText("skills_skill_title_5"));
                break;
            default:
                break;
        }

        bonus1Label.RefreshExplicit(bonusText);
    }

    public Text cardLevel;

    public Image icon;

    public MIVEFEN.Localization.LocalizedLabel ascendName;

    public MIVEFEN.Localization.LocalizedLabel description;

    public MIVEFEN.Localization.LocalizedLabel bonus1Label;
    public MIVEFEN.Localization.LocalizedLabel bonus2Label;

    public void Init(AscendTeamMemberItem ascend)
    {
        this.ascend = ascend;
        nameText.text = ascend.ascendBase.type.ToString();
        // Shows the upgrade level with the epic card level added. For example, level 3 and card
        // level 2 show as "3 (+2)".
        levelValue.text = ascend.ascendBase.upgradelv.ToString() + " (+" + CardManager.Instance.GetLevel(CardType.Epic, (int)ascend.ascendBase.type) + ")";
        SetBonus();
        // The second bonus line shows the soft-currency bonus rounded to whole percent, and "Max"
        // when the next level's value is 0.
        bonus2Value.text = string.Format("+{0}%", Mathf.RoundToInt(AscendManager.GetAscendUpgradeBonusSoft(ascend.ascendBase.upgradeid) * 100));
        if (AscendManager.GetAscendUpgradeBonusSoftForNextLevel(ascend.ascendBase.upgradeid) != 0)
        {
            bonus2ValueNext.text = string.Format("+{0}%", Mathf.RoundToInt(AscendManager.GetAscendUpgradeBonusSoftForNextLevel(ascend.ascendBase.upgradeid) * 100));
        }
        else
        {
            bonus2ValueNext.text = "Max";
        }
        maxLevelValue.text = AscendManager.GetMaxLevel(ascend.ascendBase.upgradeid).ToString();
        cardLevel.text = CardManager.Instance.GetLevel(CardType.Epic, (int)ascend.ascendBase.type).ToString();
        icon.sprite = SpriteHolder.instance.GetAscendIcon(ascend.ascendBase.type);
        description.localizationId = string.Format("ascend_popup_description_{0}", (int)ascend.ascendBase.type);
        description.Refresh();
        ascendName.localizationId = string.Format("ascend_upgrade_title_{0}", (int)ascend.ascendBase.type);
        ascendName.Refresh();
        // Runs last, after the ascend reference is set, because it reads the type from it.
        LabelBonus1Name();
    }

    public void ShowInfo()
    {
        // Fills the confirmation with the premium sell price and the refund, then adds Sell to the
        // yes action on every call.
        sellPopup.SetInfo(AscendManager.GetAscendSellPrice(), AscendManager.GetAscendAllCosts(ascend.ascendBase.upgradeid));
        sellPopup.Show();
        sellPopup.yesButtonAction += Sell;
    }

    public void Sell()
    {
        // Selling is refused while the team members controller is playing its animation.
        if (ascendController.animActive)
        {
            return;
        }

        sellPopup.gameObject.SetActive(false);
        // Only with enough premium currency is the full ascend cost refunded, the price deducted,
        // the item removed and the ascend sold. Otherwise the confirmation just closes.
        if (PlayerAmountController.Instance.PremiumAmount >= AscendManager.GetAscendSellPrice())
        {
            BigNumber ascendAmount = PlayerAmountController.Instance.AscendAmount;
            ascendAmount += AscendManager.GetAscendAllCosts(ascend.ascendBase.upgradeid);
            PlayerAmountController.Instance.AscendAmount = ascendAmount;

            PlayerAmountController.Instance.PremiumAmount -= AscendManager.GetAscendSellPrice();

            ascendController.RemoveAscendTeamMemberItem(ascend.ascendBase.upgradeid);
            AscendManager.SellAscend((AscendType)ascend.ascendBase.upgradeid);

            sellPopup.Close();
            Close();
        }
        else
        {
            sellPopup.Close();
        }
    }

    public void DontSell()
    {
        sellPopup.Close();
    }

    public void Show()
    {
        GameController.Instance.addBlurOnWindow();
        gameObject.SetActive(true);
        // Registers in the back queue so that Escape calls Close. Close pops the entry again, so
        // popups must close in stack order.
        GUIController.instance.AddToBackQueue(gameObject);
        MenuPanel.instance.lockerController.HideLockers();
    }

    public void Close()
    {
        GameController.Instance.removeBlurOnWindow();
        gameObject.SetActive(false);
        GUIController.instance.RemoveFromBakcQueue();
        MenuPanel.instance.SetLockers();
    }
}
