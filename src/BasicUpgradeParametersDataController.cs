/*
 * Keeps each basic upgrade's current level in a static dictionary that is loaded from and saved to
 * player preferences. It turns a type and level into a BasicUpgradeParameter whose gear score and
 * total cost come from BasicUpgradeContainer. The manager subclass exposes these lookups and sells
 * levels for soft currency after applying a discount. It also caches two totals: gear score over
 * the DPS types with card and skill bonuses, and tap damage from the Tap upgrade. Init must run
 * first, because every lookup indexes the dictionary it builds. Each purchase or reset recomputes
 * the affected total and marks the player's gear score or tap damage dirty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BasicUpgradeParametersDataController
{
    /// <summary>
    /// Loads the upgrade table before reading saved levels, then raises Tap to at least 1 in memory
    /// only; the stored value changes only through a later SetCurrentUpgradeLv.
    /// </summary>
    protected static void Initialize()
    {
        upgradesLevel = new Dictionary<BasicUpgradeType, int>();
        BasicUpgradeContainer.Instance.Load();
        Load();

        if (upgradesLevel[BasicUpgradeType.Tap] < 1) { upgradesLevel[BasicUpgradeType.Tap] = 1; }

        List<BasicUpgradeData> basicUpgradeData = BasicUpgradeContainer.Instance.GetUpgradesData();
        // The level cap is the number of entries in the first upgrade's data list, and it applies
        // to every type; an empty upgrade list makes the [0] index throw.
        maximalUpgradeLevel = basicUpgradeData[0].GetUpgradeData().Count;
    }

    /// <summary>
    /// Clears the dictionary and refills it with one entry per enum value, casting the indices
    /// 0..n-1 to the enum; a missing preference reads as level 0.
    /// </summary>
    public static void Load()
    {
        upgradesLevel.Clear();
        for (int i = 0; i < Enum.GetValues(typeof(BasicUpgradeType)).Length; i++)
        {
            BasicUpgradeType itemType = (BasicUpgradeType)i;
            int itemTypeUpgradeLevel = PlayerPrefsController.GetInt(itemType.ToString() + "LoadCurrentUpgradeLv", 0);
            upgradesLevel.Add(itemType, itemTypeUpgradeLevel);
        }
    }

    protected static int GetCurrentUpgradeLv(BasicUpgradeType basicUpgradeType)
    {
        return upgradesLevel[basicUpgradeType];
    }

    /// <summary>
    /// Updates memory and writes the level under the same key that Load reads, so it survives a
    /// restart.
    /// </summary>
    protected static void SetCurrentUpgradeLv(BasicUpgradeType basicUpgradeType, int upgradeLv)
    {
        upgradesLevel[basicUpgradeType] = upgradeLv;
        PlayerPrefsController.SetInt(basicUpgradeType.ToString() + "LoadCurrentUpgradeLv", upgradesLevel[basicUpgradeType]);
    }

    public static BasicUpgradeParameter GetBasicUpgradeParameter(BasicUpgradeType basicUpgradeType)
    {
        return GetBasicUpgradeParameter(basicUpgradeType, GetCurrentUpgradeLv(basicUpgradeType));
    }

    protected static int GetMaxUpgrades()
    {
        return maximalUpgradeLevel;
    }

    /// <summary>
    /// Levels above the cap are clamped: asking for level 120 with a cap of 100 returns lv 100 with
    /// level-100 values. At lv 0 the container is not queried, so gearScore and totalCost keep
    /// their default values.
    /// </summary>
    protected static BasicUpgradeParameter GetBasicUpgradeParameter(BasicUpgradeType basicUpgradeType, int upgradeLv)
    {
        BasicUpgradeParameter basicUpgradeParameter = new BasicUpgradeParameter();

        basicUpgradeParameter.valid = true;

        basicUpgradeParameter.lv = upgradeLv;
        if (basicUpgradeParameter.lv > GetMaxUpgrades())
        {
            basicUpgradeParameter.lv = GetMaxUpgrades();
        }
        basicUpgradeParameter.basicUpgradeType = basicUpgradeType;
        if (basicUpgradeParameter.lv != 0)
        {
            basicUpgradeParameter.gearScore = BasicUpgradeContainer.Instance.GetGearScore(basicUpgradeType, basicUpgradeParameter.lv);
            basicUpgradeParameter.totalCost = BasicUpgradeContainer.Instance.GetTotalCost(basicUpgradeType, basicUpgradeParameter.lv);
        }

        return basicUpgradeParameter;
    }

    /// <summary>
    /// Sums the level of every type, Tap included.
    /// </summary>
    public static int GetAllLevelsSum()
    {
        int result = 0;
        foreach (var item in upgradesLevel)
        {
            result += item.Value;
        }

        return result;
    }

    static Dictionary<BasicUpgradeType, int> upgradesLevel = null;
    static int maximalUpgradeLevel;
}
public class BasicUpgradeParametersManager : BasicUpgradeParametersDataController
{
    #region Gear Score Of Upgrades

    /// <summary>
    /// Null until first read; the getter fills it in, and the Update methods overwrite it.
    /// </summary>
    static BigNumber? totalGearScoreFromUpgrades;

    #endregion

    #region Tap Damage Of Upgrades

    static BigNumber? totalTapDamageFromUpgrades;

    #endregion


    public static void Init()
    {
        Initialize();
    }

    #region Gear Score Of Upgrades

    public static BigNumber GetTotalGearScoreFromUpgrades()
    {
        if (!totalGearScoreFromUpgrades.HasValue)
        {
            UpdateTotalGearScoreFromUpgrades();
        }

        return totalGearScoreFromUpgrades.Value;
    }

    public static void UpdateTotalGearScoreFromUpgrades()
    {
        totalGearScoreFromUpgrades = new BigNumber(0);
        // Each type's gear score is scaled by three factors. A card bonus of 0.1, the type's own
        // skill bonus of 0.2 and an all-performance bonus of 0.05 give 1.1 × 1.2 × 1.05 = 1.386.
        // The float multiply rounds this factor to four decimals before applying it.
        foreach (BasicUpgradeType type in BasicUpgradeSkillsManager.dpsUpgradeTypes)
        {
            BigNumber gearScore = GetBasicUpgradeParameter(type).gearScore;
            float cardBonus = 1 + CardManager.Instance.GetBonus(CardType.Normal, (int)type);
            float skillBonus = 1 + BasicUpgradeSkillsManager.GetAllBonus(BasicUpgradeSkillBonusType.Performance, type);
            float parkingBonus = 1 + BasicUpgradeSkillsManager.GetAllBonus(BasicUpgradeSkillBonusType.AllPerformance);
            float bonus = cardBonus * skillBonus * parkingBonus;
            gearScore *= bonus;

            totalGearScoreFromUpgrades += gearScore;
        }

        // Marks the player's gear score for recomputation once the new total is in place.
        PlayerGearScoreController.SetGearScoreDirty();
    }

    #endregion

    #region Tap Damage Of Upgrades
    public static BigNumber GetTapDamageFromUpgrades()
    {
        if (!totalTapDamageFromUpgrades.HasValue)
        {
            UpdateTapDamageFromUpgrades();
        }

        return totalTapDamageFromUpgrades.Value;
    }

    public static void UpdateTapDamageFromUpgrades()
    {
        totalTapDamageFromUpgrades = GetBasicUpgradeParameter(BasicUpgradeType.Tap).gearScore;
        PlayerGearScoreController.SetTapDamageDirty();
    }
    #endregion

    public static BasicUpgradeParameter GetBasicUpgradeParameterByLv(BasicUpgradeType basicUpgradeType, int lv)
    {
        return GetBasicUpgradeParameter(basicUpgradeType, lv);
    }

    public static void SetUpgradeLv(BasicUpgradeType basicUpgradeType, int lv)
    {
        SetCurrentUpgradeLv(basicUpgradeType, lv);
    }

    public static int GetUpgradeLv(BasicUpgradeType basicUpgradeType)
    {
        return GetCurrentUpgradeLv(basicUpgradeType);
    }

    public static bool CanBuy(BasicUpgradeParameter basicUpgradeParameter, int level)
    {
        // The target level is the current level plus the requested count. The price is that
        // level's cumulative cost minus the cumulative cost the given parameter carries, compared
        // as is, without GetUpgradeDiscount.
        int lv = GetUpgradeLv(basicUpgradeParameter.basicUpgradeType) + level;
        BigNumber costAtCurrentItemTypeUpgradeLevel = GetBasicUpgradeParameterByLv(basicUpgradeParameter.basicUpgradeType, lv).totalCost;
        BigNumber totalCostToBuyWithCards = costAtCurrentItemTypeUpgradeLevel - basicUpgradeParameter.totalCost;
        return PlayerAmountController.Instance.SoftAmount >= totalCostToBuyWithCards;
    }

    /// <summary>
    /// The price factor of a part's levels: the ascend LessUpgradeCost bonus off, the rare card bonus on.
    /// </summary>
    public static float GetUpgradeDiscount(BasicUpgradeType basicUpgradeType)
    {
        // With an ascend bonus of 0.2 and a rare card bonus of 0.05, the factor is 1 - 0.2 + 0.05
        // = 0.85.
        return 1 - AscendManager.GetAscendBonus(AscendType.LessUpgradeCost) + CardManager.Instance.GetBonus(CardType.Rare, (int)basicUpgradeType);
    }

    public static void BuyUpgrade(BasicUpgradeParameter basicUpgradeParameter)
    {
        int lv = GetUpgradeLv(basicUpgradeParameter.basicUpgradeType);
        BigNumber costAtCurrentItemTypeUpgradeLevel = GetBasicUpgradeParameterByLv(basicUpgradeParameter.basicUpgradeType, lv).totalCost;
        // The price is the gap between the target's cumulative cost and the current level's. Going
        // from a total of 100 to a total of 250 with factor 0.85 costs 150 × 0.85 = 127.5.
        BigNumber costToTakeOnUpgrade = (basicUpgradeParameter.totalCost - costAtCurrentItemTypeUpgradeLevel);
        float discount = GetUpgradeDiscount(basicUpgradeParameter.basicUpgradeType);
        costToTakeOnUpgrade = costToTakeOnUpgrade * discount;
        if (PlayerAmountController.Instance.SoftAmount >= costToTakeOnUpgrade)
        {
            PlayerAmountController.Instance.forceUpdate = true;
            // Subtracts and reports the price truncated to two decimals, then stores the
            // parameter's level, which GetBasicUpgradeParameter has already clamped to the cap.
            PlayerAmountController.Instance.SoftAmount -= costToTakeOnUpgrade.FloorRoundedValue();

            TournamentManager.SubmitTournamentValue(costToTakeOnUpgrade.FloorRoundedValue(), TournamentManager.softKey, TournamentManager.SubmitType.Add);
            SetUpgradeLv(basicUpgradeParameter.basicUpgradeType, basicUpgradeParameter.lv);
            BasicUpgradeItemsController.instance.BoughtBasicUpgradeItem(basicUpgradeParameter.basicUpgradeType);
        }

        // Runs whether or not the purchase went through; Tap only feeds tap damage, and every
        // other type refreshes the gear-score total.
        if (basicUpgradeParameter.basicUpgradeType == BasicUpgradeType.Tap)
        {
            UpdateTapDamageFromUpgrades();
        }
        else
        {
            UpdateTotalGearScoreFromUpgrades();
        }
    }

    /// <summary>
    /// Saves every type as 0 and then Tap as 1, matching the minimum Initialize applies, and then
    /// rebuilds both cached totals.
    /// </summary>
    public static void ResetBasicUpgradeParameters()
    {
        foreach (BasicUpgradeType basicUpgradeType in Enum.GetValues(typeof(BasicUpgradeType)))
        {
            SetCurrentUpgradeLv(basicUpgradeType, 0);
        }
        SetCurrentUpgradeLv(BasicUpgradeType.Tap, 1);

        UpdateTapDamageFromUpgrades();
        UpdateTotalGearScoreFromUpgrades();
    }
}
