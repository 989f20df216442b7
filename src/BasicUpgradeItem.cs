/*
 * Drives one row of the basic-upgrade list. The row shows the upgrade's level, its card levels,
 * its current and next-step gear score, and a buy button. That button buys ordinary levels, or
 * buys the milestone skill once the upgrade reaches a milestone level. BasicUpgradeItemsController
 * creates each row, calls Init, and later feeds it targets through UpdateValues or
 * UpdateBasicUpgradeItem; purchases go back through the controller's BuyUpgrade. UpdateBonuses and
 * UpdateCardBonuses cache the bonus multipliers in fields that UpdateValues reads, so they must
 * run before values are drawn. RefreshBuyButton remembers the last look it drew and redraws only
 * when that look changes or ResetButtonState clears it.
 */
using System.Collections;
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

public class BasicUpgradeItem : MonoBehaviour, IGuiControl
{
    /// <summary>
    /// Target from the last UpdateValues call. After the controller has bought and refreshed the
    /// row, the purchase paths re-run UpdateValues with it.
    /// </summary>
    private BasicUpgradeParameter toBuy;
    private float bonusPerformance = 1.0f;
    private float bonusFromCards = 1.0f;
    /// <summary>
    /// Product of bonusPerformance and bonusFromCards, applied to every gear score shown; only
    /// UpdateBonuses recomputes it.
    /// </summary>
    private float globalBonus = 1.0f;
    private float cardCostBonus = 1.0f;
    /// <summary>
    /// Set in OnEnable and cleared by the first UpdateValues that finds this upgrade at level 0.
    /// </summary>
    private bool shouldScroll;

    public BasicUpgradeItemsController controller;
    public LocalizedLabel nameDisplay;
    public ColorfulText gearScore;
    public ColorfulText levelText;
    public LocalizedLabel gearScoreToUpgrade;
    public TextManager priceToUpgrade;
    public Button buyButton;
    public BasicUpgradeType basicUpgradeType;
    public BasicUpgradeParameter basicUpgradeParameter;
    /// <summary>
    /// The target level the buy button acts on. UpdateValues overwrites it, and so does every
    /// CanBuyLevel call with a valid target, including the probe calls made by the controller's
    /// MaxLevel.
    /// </summary>
    public BasicUpgradeParameter basicUpgradeParameterToBuy;

    public Image icon;

    public Text commonLevel;
    public Text rareLevel;

    private string commonLevelString;
    private string rareLevelString;
    public CanvasGroup fadeElement;
    public Color milestoneColor;
    public Color milestoneGray;
    public Animation milestoneButtonAnimation;
    public Animation upgradeAnimation;
    public AudioSource upgradeButtonSound;
    public MilestoneIconsController milestoneIconsController;
    public GameObject particle;
    /// <summary>
    /// Last drawn button look: null means nothing drawn yet, true means the affordable look (green
    /// or orange), false means gray. RefreshBuyButton skips redrawing while the look is unchanged.
    /// </summary>
    private bool? normalButtonState;
    private bool? milestoneButtonState;
    /// <summary>
    /// Init replaces this with a localized format. It is used with an empty argument as a label
    /// prefix, and with an amount for the gain text.
    /// </summary>
    private string damageFormat = "DMG {0}";

    public void ShowInfo()
    {
        // The info panel opens only for upgrade types that have milestone skills.
        if (BasicUpgradeSkillsManager.HasUpgradeSkills(basicUpgradeType))
        {
            GUIController.instance.ShowUpgradeInfo(basicUpgradeType);
        }
    }

    public void UpdateCardBonuses()
    {
        cardCostBonus = CardManager.Instance.GetBonus(CardType.Rare, (int)basicUpgradeParameter.basicUpgradeType);

        commonLevelString = CardManager.Instance.GetLevel(CardType.Normal, (int)basicUpgradeType).ToString();
        rareLevelString = CardManager.Instance.GetLevel(CardType.Rare, (int)basicUpgradeType).ToString();

        // Stored as 1 plus the bonus so it can multiply directly; a normal-card bonus of 0.2 gives
        // 1.2.
        bonusFromCards = 1f + CardManager.Instance.GetBonus(CardType.Normal, (int)basicUpgradeParameter.basicUpgradeType);

        // Card levels and bonuses may have changed, so the cached looks are cleared and the next
        // RefreshBuyButton redraws.
        ResetButtonState();
    }

    public void ResetButtonState()
    {
        normalButtonState = null;
        milestoneButtonState = null;
    }

    public void UpdateBonuses()
    {
        // Runs first so bonusFromCards is current before the product. Example: a performance bonus
        // of 0.5 and a card bonus of 0.2 give 1.5 × 1.2 = 1.8.
        UpdateCardBonuses();
        bonusPerformance = 1f + BasicUpgradeSkillsManager.GetAllBonus(BasicUpgradeSkillBonusType.Performance, basicUpgradeParameter.basicUpgradeType);
        globalBonus = bonusPerformance * bonusFromCards;
    }

    public void Init(BasicUpgradeParameter _basicUpgradeParameter, BasicUpgradeParameter _basicUpgradeParameterToBuy)
    {
        basicUpgradeType = _basicUpgradeParameter.basicUpgradeType;
        var basicUpgradeTypeInt = (int)basicUpgradeType;
        // Title keys are numbered one above the enum value; Tap uses its own key instead.
        basicUpgradeTypeInt += 1;

        if (_basicUpgradeParameter.basicUpgradeType == BasicUpgradeType.Tap)
        {
            nameDisplay.Refresh("basic_tapp_upgrade_title");
        }
        else
        {
            nameDisplay.Refresh($"basicupgrades_upgrade_title_{basicUpgradeTypeInt}");
        }

        // Tap and the other types use different localized formats.
        damageFormat = LocalizationManager.GetText(_basicUpgradeParameter.basicUpgradeType == BasicUpgradeType.Tap ? "dmg_screen" : "pr_screen");

        // Must run before RefreshMilestoneIcons, which reads the basicUpgradeParameter set here.
        UpdateBasicUpgradeItem(_basicUpgradeParameter, _basicUpgradeParameterToBuy);
        RefreshMilestoneIcons();

        icon.sprite = SpriteHolder.instance.GetBasicUpgradeIcon(basicUpgradeType);
        icon.SetNativeSize();

        // Types without milestone skills pass null, and the icons controller then hides all its
        // icons.
        UpgradeSkillData upgradeSkills = BasicUpgradeSkillsManager.HasUpgradeSkills(basicUpgradeType) ? BasicUpgradeSkillsContainer.Instance.GetSkill(basicUpgradeType) : null;
        milestoneIconsController.Init(upgradeSkills);
    }

    public void UpdateValues(BasicUpgradeParameter _basicUpgradeParameterToBuy)
    {
        toBuy = _basicUpgradeParameterToBuy;

        var gearScoreTimesBonus = globalBonus;

        bool hasUpgradeSkills = BasicUpgradeSkillsManager.HasUpgradeSkills(basicUpgradeParameter.basicUpgradeType);

        var reqLevel = BasicUpgradeSkillsManager.GetReqLevel(basicUpgradeParameter.basicUpgradeType);

        if (!hasUpgradeSkills)
        {
            // Without milestone skills there is no required level, so int.MaxValue makes the level
            // checks pass.
            reqLevel = int.MaxValue;
        }


        // The gain text is written only while the level has not passed the required level and the
        // target is valid. In the milestone state RefreshBuyButton writes milestone text into the
        // same label.
        if (reqLevel >= BasicUpgradeParametersManager.GetUpgradeLv(basicUpgradeType) && _basicUpgradeParameterToBuy.valid)
        {
            basicUpgradeParameterToBuy = _basicUpgradeParameterToBuy;
            var value = basicUpgradeParameterToBuy.totalCost - basicUpgradeParameter.totalCost;
            value = value - value * AscendManager.GetAscendCostBonus() * cardCostBonus;

            // Example: a gear score of 100 now and 150 at the target, with globalBonus 1.8, shows
            // +90.
            var addedGearScore = basicUpgradeParameterToBuy.gearScore - basicUpgradeParameter.gearScore;
            addedGearScore *= gearScoreTimesBonus; 


            var good = "+" + GetFormattedDamage(addedGearScore);
            gearScoreToUpgrade.RefreshExplicit(good);
        }

        // With milestone skills the price checked here is the skill cost; otherwise it is the cost
        // difference to the target.
        var price = hasUpgradeSkills ? BasicUpgradeSkillsManager.GetCost(basicUpgradeParameter.basicUpgradeType)
            : _basicUpgradeParameterToBuy.totalCost - basicUpgradeParameter.totalCost;

        // A zero price hides the buy button and the milestone effect; any other price shows the
        // button again.
        if (price == 0.0)
        {
            milestoneButtonAnimation.Stop();
            milestoneButtonAnimation.gameObject.SetActive(false);
            buyButton.gameObject.SetActive(false);
        }
        else
        {
            if (!buyButton.gameObject.activeSelf)
            {
                buyButton.gameObject.SetActive(true);
            }
        }

        // The shown total comes from the data controller's current parameter for this type, times
        // globalBonus.
        var gearScore = BasicUpgradeParametersDataController.GetBasicUpgradeParameter(basicUpgradeParameter.basicUpgradeType).gearScore;
        gearScore *= gearScoreTimesBonus;

        // The format gets an empty argument so only its label text is used; the amount is passed
        // separately.
        this.gearScore.SetText(string.Format(damageFormat, string.Empty), gearScore.GetAmount());
        commonLevel.text = commonLevelString;
        rareLevel.text = rareLevelString;

        // Unbought upgrades are drawn at 0.4 alpha. The first such refresh after OnEnable sets the
        // list's vertical normalized position to 0, its bottom.
        if (BasicUpgradeParametersManager.GetUpgradeLv(basicUpgradeType) == 0)
        {
            fadeElement.alpha = 0.4f;
            if (shouldScroll)
            {
                controller.scroll.verticalNormalizedPosition = 0f;
                shouldScroll = false;
            }
        }
        else
        {
            fadeElement.alpha = 1;
        }
    }

    private string MilestoneName()
    {
        // Localized name of the next milestone's bonus; any other bonus type gives an empty
        // string.
        switch (BasicUpgradeSkillsManager.GetBonusTypeForNextLevel(basicUpgradeParameter.basicUpgradeType))
        {
            case BasicUpgradeSkillBonusType.Performance:
                return LocalizationManager.GetText("basicupgrades_milestones_name_1");
            case BasicUpgradeSkillBonusType.AllPerformance:
                return LocalizationManager.GetText("basicupgrades_milestones_name_2");
            case BasicUpgradeSkillBonusType.CriticalNitroChance:
                return LocalizationManager.GetText("basicupgrades_milestones_name_4");
            case BasicUpgradeSkillBonusType.CriticalNitroBonus:
                return LocalizationManager.GetText("basicupgrades_milestones_name_5");
            case BasicUpgradeSkillBonusType.GoldDropped:
                return LocalizationManager.GetText("basicupgrades_milestones_name_3");
            default:
                return string.Empty;
        }
    }

    private string MilestoneValue()
    {
        var value = BasicUpgradeSkillsManager.GetBonusForNextLevel(basicUpgradeParameter.basicUpgradeType);

        // Critical nitro bonus is shown as a plain number, and critical chance already as a
        // percent. Other bonuses are fractions, so 0.25 becomes 25%.
        if (BasicUpgradeSkillsManager.GetBonusTypeForNextLevel(basicUpgradeParameter.basicUpgradeType)
            == BasicUpgradeSkillBonusType.CriticalNitroBonus)
        {
            return value.ToString();
        }
        else if (BasicUpgradeSkillsManager.GetBonusTypeForNextLevel(basicUpgradeParameter.basicUpgradeType)
            == BasicUpgradeSkillBonusType.CriticalNitroChance)
        {
            return $"{value}%";
        }

        return $"{value * 100}%";
    }

    /// <summary>
    /// An invalid target always counts as affordable. A valid target is stored in
    /// basicUpgradeParameterToBuy, and soft currency is compared with the cost difference times the
    /// type's discount.
    /// </summary>
    public bool CanBuyLevel(BigNumber softAmount, BasicUpgradeParameter _basicUpgradeParameterToBuy)
    {
        if (_basicUpgradeParameterToBuy.valid)
        {
            basicUpgradeParameterToBuy = _basicUpgradeParameterToBuy;

            return softAmount >= (_basicUpgradeParameterToBuy.totalCost - basicUpgradeParameter.totalCost) * BasicUpgradeParametersManager.GetUpgradeDiscount(basicUpgradeParameter.basicUpgradeType);
        }
        return true;
    }

    string GetFormattedDamage(BigNumber val)
    {
        return string.Format(damageFormat, val.GetAmount());
    }
    public void UpdateBasicUpgradeItem(BasicUpgradeParameter _basicUpgradeParameter, BasicUpgradeParameter _basicUpgradeParameterToBuy)
    {
        // With an invalid target nothing changes, not even basicUpgradeParameter.
        if (_basicUpgradeParameterToBuy.valid)
        {
            basicUpgradeParameter = _basicUpgradeParameter;

            levelText.SetText(LocalizationManager.GetText("basicupgrades_upgrade_lvl"), basicUpgradeParameter.lv.ToString());

            // Gear score × (1 + skill bonus); 100 with a 0.5 bonus gives 150.
            var gearScoreTimesBonus = basicUpgradeParameter.gearScore
                * BasicUpgradeSkillsManager.GetBonus(basicUpgradeParameter.basicUpgradeType)
                + basicUpgradeParameter.gearScore;

            this.gearScore.SetText(string.Format(damageFormat, string.Empty), gearScoreTimesBonus.GetAmount());

            UpdateValues(_basicUpgradeParameterToBuy);
        }
    }

    private void RefreshMilestoneIcons()
    {
        // Icons below this skill level take the milestone color, the rest gray.
        int level = BasicUpgradeSkillsManager.GetLevel(basicUpgradeParameter.basicUpgradeType);
        milestoneIconsController.Refresh(level);
    }

    private IEnumerator UpgradePart()
    {
        // A repeated tap restarts the press animation from the beginning.
        if (upgradeAnimation.isPlaying)
        {
            upgradeAnimation.Rewind();
            upgradeAnimation.Stop();
        }

        upgradeAnimation.Play("Unlock_Ugrade_Press");
        upgradeButtonSound.Play();

        // Scaled-time delay, so the press animation and sound start before the purchase changes
        // the row.
        yield return new WaitForSeconds(0.3f);

        // The controller's BuyUpgrade ends in UpdateBasicUpgradeItem, which sets toBuy to the new
        // target before UpdateValues(toBuy) runs here.
        BasicUpgradeItemsController.instance.BuyUpgrade(this);
        UpdateValues(toBuy);
        RefreshMilestoneIcons();
        RefreshBuyButton();
        BasicUpgradeItemsController.instance.RefreshUpgradeButtons();
    }

    private IEnumerator UnlockMilestone()
    {
        if (upgradeAnimation.isPlaying)
        {
            // Setting the clip time to 0 and sampling snaps the object to the clip's first frame
            // before it stops.
            upgradeAnimation[upgradeAnimation.clip.name].time = 0;
            upgradeAnimation.Sample();
            upgradeAnimation.Stop();
        }

        upgradeAnimation.Play("Unlock_Milestone_Press");
        // A coroutine runs up to its first yield at once, so this comes before the caller's
        // BuyBasicUpgradeSkill. GetLevel therefore still returns the old level and picks the icon
        // of the milestone being bought.
        milestoneIconsController.Unlock(basicUpgradeParameter.basicUpgradeType);

        yield return null;

        // BuyUpgrade disabled the button before starting this coroutine; it is enabled again one
        // frame later.
        buyButton.interactable = true;
    }

    /// <summary>
    /// Same steps as UpgradePart, without animation, sound or delay.
    /// </summary>
    private void ForceUpgrade()
    {
        BasicUpgradeItemsController.instance.BuyUpgrade(this);
        UpdateValues(toBuy);
        RefreshMilestoneIcons();
        RefreshBuyButton();
        BasicUpgradeItemsController.instance.RefreshUpgradeButtons();
    }

    public void BuyUpgrade(bool force = false)
    {
        var hasUpgradeSkills = BasicUpgradeSkillsManager.HasUpgradeSkills(basicUpgradeParameter.basicUpgradeType);

        var reqLevel = BasicUpgradeSkillsManager.GetReqLevel(basicUpgradeParameter.basicUpgradeType);

        if (!hasUpgradeSkills)
        {
            reqLevel = int.MaxValue;
        }


        // Ordinary levels are bought while the level is below the required level and the current
        // skill is bought, or whenever the type has no skills. Otherwise a milestone skill is
        // bought if allowed.
        if ((reqLevel > BasicUpgradeParametersManager.GetUpgradeLv(basicUpgradeType)
              && BasicUpgradeSkillsManager.BasicUpgradeSkillIsBought(basicUpgradeParameter.basicUpgradeType))
            || !hasUpgradeSkills)
        {
            if (CanBuyLevel(PlayerAmountController.Instance.SoftAmount, basicUpgradeParameterToBuy))
            {
                // Clears the cached looks so the refresh after purchase redraws the button.
                ResetButtonState();

                if (force)
                {
                    ForceUpgrade();
                }
                else
                {
                    StartCoroutine("UpgradePart");
                }
            }
        }
        else if (BasicUpgradeSkillsManager.CanBuyBasicUpgradeSkill(basicUpgradeType))
        {
            // Stays disabled until UnlockMilestone enables it a frame later.
            buyButton.interactable = false;

            StartCoroutine("UnlockMilestone");
            BasicUpgradeSkillsManager.BuyBasicUpgradeSkill(basicUpgradeType);
            BasicUpgradeParametersManager.UpdateTotalGearScoreFromUpgrades();
        }

        // These refreshes run on every path, even when nothing was bought. For the animated
        // purchase they run once now and again after the delayed buy.
        UpdateValues(toBuy);
        BasicUpgradeItemsController.instance.RefreshUpgradeButtons();
        RefreshMilestoneIcons();
        RefreshBuyButton();
    }

    public void RefreshBuyButton()
    {
        // Cancels any CancelAnimations call still pending from OnHide.
        OnShow();

        var milestoneLevel = BasicUpgradeSkillsManager.GetReqLevel(basicUpgradeParameter.basicUpgradeType);
        var hasUpgradeSkill = BasicUpgradeSkillsManager.HasUpgradeSkills(basicUpgradeParameter.basicUpgradeType);
        // Normal-level branch. Clearing milestoneButtonState makes a later return to the milestone
        // branch redraw.
        if (milestoneLevel > BasicUpgradeParametersManager.GetUpgradeLv(basicUpgradeType) || !hasUpgradeSkill)
        {
            var upgradePrice = basicUpgradeParameterToBuy.totalCost - basicUpgradeParameter.totalCost;
            // Same discounted price that CanBuyLevel checks.
            upgradePrice = upgradePrice * BasicUpgradeParametersManager.GetUpgradeDiscount(basicUpgradeParameter.basicUpgradeType);

            milestoneButtonState = null;

            if (PlayerAmountController.Instance.SoftAmount >= upgradePrice)
            {
                // Already drawn as affordable, so nothing is redrawn.
                if (normalButtonState != null && (bool)normalButtonState)
                {
                    return;
                }

                normalButtonState = true;

                buyButton.image.sprite = SpriteHolder.instance.greenButtonSprite;
                // The format leaves a literal {0} before the amount; TextManager receives it with
                // the cash icon index.
                priceToUpgrade.SetText(string.Format("{0}{1}", "{0}", upgradePrice.GetAmount()), IconIndex.Cash, -5);

                milestoneButtonAnimation.gameObject.SetActive(false);
                milestoneButtonAnimation.Stop();
            }
            else
            {
                if (normalButtonState != null && !(bool)normalButtonState)
                {
                    return;
                }

                normalButtonState = false;

                buyButton.image.sprite = SpriteHolder.instance.grayButtonSprite;
                priceToUpgrade.SetText(string.Format("{0}{1}", "{0}", upgradePrice.GetAmount()), IconIndex.GrayCash, -5);

                milestoneButtonAnimation.gameObject.SetActive(false);
                milestoneButtonAnimation.Stop();
            }
        }
        else
        {
            // Milestone branch; clearing normalButtonState makes the next normal-level draw
            // happen.
            normalButtonState = null;

            if (BasicUpgradeSkillsManager.CanBuyBasicUpgradeSkill(basicUpgradeType))
            {
                if (milestoneButtonState != null && (bool)milestoneButtonState)
                {
                    return;
                }

                milestoneButtonState = true;

                gearScoreToUpgrade.RefreshExplicit($"+{MilestoneValue()} {MilestoneName()}");

                buyButton.image.sprite = SpriteHolder.instance.orangeButtonSprite;
                priceToUpgrade.SetText(string.Format("{0}{1}", "{0}",
                    BasicUpgradeSkillsManager.GetCost(basicUpgradeParameter.basicUpgradeType).GetAmount()), IconIndex.Cash, -5);

                // The effect plays only while the buy button is visible; UpdateValues hides the
                // button when the price is zero.
                if (buyButton.gameObject.activeSelf)
                {
                    milestoneButtonAnimation.gameObject.SetActive(true);
                    milestoneButtonAnimation.Play();
                }
            }
            else
            {
                if (milestoneButtonState != null && !(bool)milestoneButtonState)
                {
                    return;
                }

                milestoneButtonState = false;

                gearScoreToUpgrade.RefreshExplicit($"+{MilestoneValue()} {MilestoneName()}");

                buyButton.image.sprite = SpriteHolder.instance.grayButtonSprite;
                priceToUpgrade.SetText(string.Format("{0}{1}", "{0}",
                    BasicUpgradeSkillsManager.GetCost(basicUpgradeParameter.basicUpgradeType).GetAmount()), IconIndex.GrayCash, -5);

                milestoneButtonAnimation.gameObject.SetActive(false);
                milestoneButtonAnimation.Stop();
            }
        }

    }

    private void OnEnable()
    {
        
        // Lets the next UpdateValues scroll the list if this upgrade is still at level 0.
        shouldScroll = true;
    }

    private void OnDisable()
    {
        CancelAnimations();
    }

    public void OnHide()
    {
        // Stops the milestone effect after 0.5 s, unless OnShow or RefreshBuyButton cancels the
        // call first.
        Invoke("CancelAnimations", 0.5f);
    }

    private void CancelAnimations()
    {
        milestoneButtonAnimation.gameObject.SetActive(false);
        milestoneButtonAnimation.Stop();
    }

    public void OnShow()
    {
        CancelInvoke("CancelAnimations");
    }
}
