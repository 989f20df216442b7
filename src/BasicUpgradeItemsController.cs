/*
 * Builds and runs the scrolling list of basic-upgrade rows, one per entry of upgradeTypeOrder,
 * along with the x1/x10/x100/max buy multiplier. Init spawns the rows. Show refreshes bonuses and
 * buttons and subscribes to currency, skill, card and achievement events; Close removes those
 * subscriptions, so the two must stay paired. Rows after the first stay hidden until the row
 * before them has level 1 or more, so active rows always form an unbroken run at the start. In max
 * mode MaxLevel finds the highest affordable level offset, and BuyUpgrade buys an item's stored
 * target and then gives it its next target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BasicUpgradeItemsController : MenuObject
{
    /// <summary>
    /// Set in Awake; rows call back through it when buying and refreshing.
    /// </summary>
    public static BasicUpgradeItemsController instance;

    private UpgradeMultiplierEnum upgradeMultiplierEnum = UpgradeMultiplierEnum.x1;

    public MIVEFEN.Localization.LocalizedLabel UpgradeMultiplierInfo;
    
    public GameObject prefabBasicUpgradeItem;
    public VerticalLayoutGroup verticalLayoutGroup;

    public TextManager softValue;
    public BigNumberAnimator softAnimator;
    /// <summary>
    /// Init spawns rows in this order, so BasicUpgradeItemsList indices match it.
    /// </summary>
    public static readonly BasicUpgradeType[] upgradeTypeOrder = {
        BasicUpgradeType.Tap,
        BasicUpgradeType.SteeringWheel,
        BasicUpgradeType.Engine,
        BasicUpgradeType.Gears,
        BasicUpgradeType.Brakes,
        BasicUpgradeType.Wheels,
        BasicUpgradeType.Tires,
        BasicUpgradeType.Rims,
        BasicUpgradeType.Suspension,
        BasicUpgradeType.Intercooler,
        BasicUpgradeType.Suppresor,
        BasicUpgradeType.Clutch,
        BasicUpgradeType.Flywheel,
        BasicUpgradeType.IntakeSystem,
        BasicUpgradeType.Accelerator,
        BasicUpgradeType.Electronics,
        BasicUpgradeType.Injector,
        BasicUpgradeType.ExhaustSystem,
        BasicUpgradeType.Aerodynamics,
        BasicUpgradeType.Spoiler,
        BasicUpgradeType.Alternator,
        BasicUpgradeType.BatteryAndCables,
        BasicUpgradeType.WeightReduction,
        BasicUpgradeType.Pistons,
        BasicUpgradeType.ABS,
        BasicUpgradeType.Turbocharger
    };
    public ScrollRect scroll;

    private List<BasicUpgradeItem> BasicUpgradeItemsList = new List<BasicUpgradeItem>();

    public BasicUpgradeItem GetBasicUpgradeItem(int index)
    {
        return BasicUpgradeItemsList[index];
    }

    void Awake()
    {
        instance = this;
    }

    public override void Close()
    {
        base.Close();
        PlayerAmountController.Instance.SoftAction -= RefreshUpgradeButtons;
        PlayerAmountController.Instance.SoftAction -= RefreshSoftValue;
        BasicUpgradeSkillsManager.onSkillChanged -= UpdateGearScoreBonus;
        CardManager.Instance.RefreshAction -= OnCardRefresh;
        AchievmentManager.onAchievementsChanged -= UpdateGearScoreBonus;
        softAnimator.StopAnimation();

        DisableButtonEffects();
    }

    private void OnCardRefresh(bool obj)
    {
        foreach (var upgradeItem in BasicUpgradeItemsList)
        {
            // Refreshes only card levels and card bonuses; globalBonus changes when UpdateBonuses
            // runs.
            upgradeItem.UpdateCardBonuses();
        }
    }

    private void DisableButtonEffects()
    {
        for (int i = 0; i < BasicUpgradeItemsList.Count; i++)
        {
            var upgradeItem = BasicUpgradeItemsList[i];
            // Rows are revealed in order, so the first inactive row ends the active run.
            if (!upgradeItem.gameObject.activeInHierarchy)
                break;

            upgradeItem.OnHide();
        }
    }

    public void RefreshUpgradeButtons()
    {
        // Targets and prices are recomputed before any button is redrawn.
        UpdateBasicUpgradeCost();
        for (int i = 0; i < BasicUpgradeItemsList.Count; i++)
        {
            var upgradeItem = BasicUpgradeItemsList[i];

            upgradeItem.RefreshBuyButton();

            // Example: with Tap at level 3 and SteeringWheel at 0, Tap is refreshed, SteeringWheel
            // is activated and refreshed, then the loop stops because its level is 0.
            if (i < upgradeTypeOrder.Length - 1
                && BasicUpgradeParametersManager.GetUpgradeLv(upgradeTypeOrder[i]) > 0)
            {
                if (!BasicUpgradeItemsList[i + 1].gameObject.activeSelf)
                {
                    BasicUpgradeItemsList[i + 1].gameObject.SetActive(true);
                }
            }
            else
            {
                break;
            }
        }
    }

    public void RefreshSoftValue()
    {
        softAnimator.SetDesiredNumber(PlayerAmountController.Instance.SoftAmount);
    }


    private void Update()
    {
        if (softAnimator.IsAnimating())
        {
            // The doubled braces leave a literal {0} ahead of the animated amount, passed with the
            // cash icon index.
            softValue.SetText(string.Format("{{0}}  {0}",
            softAnimator.ComputedValueString()), IconIndex.Cash);
        }
    }

    public void Init()
    {
        foreach (var upgradeType in upgradeTypeOrder)
        {
            // Only Tap stays visible while at level 0.
            SpawnUpgradeItem(upgradeType, upgradeType == BasicUpgradeType.Tap);
        }

        RefreshUpgradeButtons();
        RefreshSoftValue();
    }

    private void SpawnUpgradeItem(BasicUpgradeType upgradeType, bool isFirst)
    {
        var itemPart = Instantiate(prefabBasicUpgradeItem, verticalLayoutGroup.transform);
        var upgradeItemTransform = itemPart.GetComponent<RectTransform>();

        var posInScroll = upgradeItemTransform.localPosition;
        // After instantiation under the layout group, the row's z position is set to 0 and its
        // scale to 1.
        posInScroll.z = 0;
        upgradeItemTransform.localPosition = posInScroll;
        itemPart.transform.localScale = new Vector3(1, 1, 1);

        var basicUpgradeItem = itemPart.GetComponent<BasicUpgradeItem>();
        basicUpgradeItem.controller = this;
        BasicUpgradeItemsList.Add(basicUpgradeItem);

        var upgradeLevel = BasicUpgradeParametersManager.GetUpgradeLv(upgradeType);
        // The target is the current level plus the multiplier's integer value.
        basicUpgradeItem.Init(BasicUpgradeParametersManager.GetBasicUpgradeParameterByLv(upgradeType, upgradeLevel), BasicUpgradeParametersManager.GetBasicUpgradeParameterByLv(upgradeType, upgradeLevel + (int)upgradeMultiplierEnum));
        if (BasicUpgradeParametersManager.GetUpgradeLv(upgradeType) == 0 && !isFirst)
        {
            basicUpgradeItem.gameObject.SetActive(false);
        }
    }

    public void UpdateGearScoreBonus()
    {
        foreach (var upgradeItem in BasicUpgradeItemsList)
        {
            upgradeItem.UpdateBonuses();
        }
    }

    public void SwitchUpgradeMultiplier()
    {
        switch (upgradeMultiplierEnum)
        {
            case UpgradeMultiplierEnum.x1:
                upgradeMultiplierEnum = UpgradeMultiplierEnum.x10;
                break;
            case UpgradeMultiplierEnum.x10:
                upgradeMultiplierEnum = UpgradeMultiplierEnum.x100;
                break;
            case UpgradeMultiplierEnum.x100:
                upgradeMultiplierEnum = UpgradeMultiplierEnum.max;
                break;
            case UpgradeMultiplierEnum.max:
                upgradeMultiplierEnum = UpgradeMultiplierEnum.x1;
                break;
        }

        // The label key is built from the enum name, for example basicupgrades_multiplier_x10.
        UpgradeMultiplierInfo.localizationId = $"basicupgrades_multiplier_{upgradeMultiplierEnum.ToString()}";
        UpgradeMultiplierInfo.Refresh();
        RefreshUpgradeButtons();
    }

    /// <summary>
    /// Finds the largest affordable level offset. It probes offset 1000, moves up by the step after
    /// an affordable probe and down otherwise, halves the step each round (500, 250, … 1), and
    /// stops one round after the step reaches 1. Example with exactly 700 affordable levels: 1000
    /// no, 500 yes, 750 no, 625 yes, 688 yes, 720 no, 704 no, 696 yes, 700 yes, 702 no, 701 no; the
    /// result is 700.
    /// </summary>
    private int MaxLevel(BasicUpgradeItem basicUpgrade)
    {
        var maxJumpFromStart = 1000;
        var previous = maxJumpFromStart;
        var startValue = maxJumpFromStart;
        var currentValue = 1;
        var iterate = true;
        var made = false;
        var logJump = 1;
        float log = maxJumpFromStart;

        // Counts the halvings from 1000 to below 1, capping the search at 12 rounds; the made flag
        // ends it after 11.
        while (log > 1f)
        {
            log /= 2f;
            logJump += 1;
        }

        logJump += 1;

        var maxSoft = PlayerAmountController.Instance.SoftAmount;

        while (iterate == true && logJump > 0)
        {
            previous = Mathf.Clamp(Mathf.CeilToInt(previous / 2f), 1, maxJumpFromStart);

            // Each affordable probe with a valid target also overwrites the item's
            // basicUpgradeParameterToBuy.
            if (basicUpgrade.CanBuyLevel(maxSoft, BasicUpgradeParametersManager.GetBasicUpgradeParameterByLv(basicUpgrade.basicUpgradeType, basicUpgrade.basicUpgradeParameter.lv + startValue)))
            {
                currentValue = startValue;
                startValue += previous;
            }
            else
            {
                startValue -= previous;
            }

            if (made)
            {
                iterate = false;
            }
            if (previous == 1)
            {
                made = true;
            }

            logJump--;
        }

        // The result is never below 1.
        return currentValue == 0 ? 1 : currentValue;
    }

    public void UpdateBasicUpgradeCost()
    {
        var multiplierInt = (int)upgradeMultiplierEnum;
        foreach (var upgradeItem in BasicUpgradeItemsList)
        {
            if (upgradeMultiplierEnum == UpgradeMultiplierEnum.max)
            {
                // In max mode each row gets its own affordable offset.
                multiplierInt = MaxLevel(upgradeItem);
            }

            // Forces the row's next RefreshBuyButton to redraw.
            upgradeItem.ResetButtonState();
            upgradeItem.UpdateValues(BasicUpgradeParametersManager.GetBasicUpgradeParameterByLv(upgradeItem.basicUpgradeType, upgradeItem.basicUpgradeParameter.lv + multiplierInt));
            // Rows after the first level-0 row are hidden and are not updated.
            if (BasicUpgradeParametersManager.GetUpgradeLv(upgradeItem.basicUpgradeType) == 0)
            {
                break;
            }
        }
    }

    public UpgradeMultiplierEnum GetUpgradeMultiplierEnum()
    {
        return upgradeMultiplierEnum;
    }

    public void BuyUpgrade(BasicUpgradeItem basicUpgradeItem)
    {
        BasicUpgradeParametersManager.BuyUpgrade(basicUpgradeItem.basicUpgradeParameterToBuy);

        var upgradeType = basicUpgradeItem.basicUpgradeType;
        var multiplierInt = (int)upgradeMultiplierEnum;

        var currentLevel = BasicUpgradeParametersManager.GetUpgradeLv(upgradeType);

        var basicUpgradeParameter = BasicUpgradeParametersManager.GetBasicUpgradeParameterByLv(upgradeType, currentLevel);
        if (upgradeMultiplierEnum == UpgradeMultiplierEnum.max)
        {
            // The item must hold the new current level first, because MaxLevel probes from
            // basicUpgradeParameter.lv.
            basicUpgradeItem.UpdateBasicUpgradeItem(basicUpgradeParameter, BasicUpgradeParametersManager.GetBasicUpgradeParameterByLv(upgradeType, currentLevel + 1));
            multiplierInt = MaxLevel(basicUpgradeItem);
        }
        var basicUpgradeParameterToBuy = BasicUpgradeParametersManager.GetBasicUpgradeParameterByLv(upgradeType, currentLevel + multiplierInt);

        basicUpgradeItem.UpdateBasicUpgradeItem(basicUpgradeParameter, basicUpgradeParameterToBuy);
    }

    private BasicUpgradeItem GetBasicUpgradeItemByBasicUpgradeType(BasicUpgradeType basicUpgradeType)
    {
        foreach (var upgradeItem in BasicUpgradeItemsList)
        {
            if (upgradeItem.basicUpgradeType == basicUpgradeType)
            {
                return upgradeItem;
            }
        }
        // Returns null when no row has this type.
        return null;
    }

    public void BoughtBasicUpgradeItem(BasicUpgradeType type)
    {
        
    }

    public override void Show()
    {
        base.Show();
        UpdateGearScoreBonus();
        RefreshUpgradeButtons();
        softValue.SetText(string.Format("{{0}}  {0}",
            softAnimator.SetValue(PlayerAmountController.Instance.SoftAmount)), IconIndex.Cash);

        // Close removes each subscription added here; showing twice without a Close would add each
        // handler twice.
        PlayerAmountController.Instance.SoftAction += RefreshUpgradeButtons;
        PlayerAmountController.Instance.SoftAction += RefreshSoftValue;
        BasicUpgradeSkillsManager.onSkillChanged += UpdateGearScoreBonus;
        CardManager.Instance.RefreshAction += OnCardRefresh;
        AchievmentManager.onAchievementsChanged += UpdateGearScoreBonus;
    }
}
