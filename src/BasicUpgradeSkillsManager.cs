/*
 * Tracks the bought level of each upgrade's skill track in a static dictionary keyed by the int
 * value of the upgrade type, loaded from and saved to player preferences. Prices, bonuses,
 * required levels and bonus types come from BasicUpgradeSkillsContainer, usually for the owned
 * level or the one after it. Buying spends soft currency, reports it to the tournament, saves the
 * new level and raises onSkillChanged, while AscendReset zeroes all tracks. Init must run before
 * any other member, since it loads the container and builds the dictionary the rest read.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class BasicUpgradeSkillsManager
{
    /// <summary>
    /// Upgrade types whose gear scores are summed into the total built by
    /// BasicUpgradeParametersManager.
    /// </summary>
    public static readonly BasicUpgradeType[] dpsUpgradeTypes = new BasicUpgradeType[]
    {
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

    /// <summary>
    /// Maps the int value of a BasicUpgradeType to the bought skill level; 0 means none bought.
    /// </summary>
    private static Dictionary<int, int> ownedSkills;

    /// <summary>
    /// Raised after a skill purchase and after AscendReset; null when nothing has subscribed.
    /// </summary>
    public static Action onSkillChanged;

    public static void Init()
    {
        BasicUpgradeSkillsContainer.Instance.Load();

        ownedSkills = new Dictionary<int, int>();

        LoadOwnedSkills();
    }

    private static void LoadOwnedSkills()
    {
        // Loads only as many types as the container has skills, using a preference key built from
        // the type's name; a missing key gives 0.
        int count = BasicUpgradeSkillsContainer.Instance.GetSkillsCount();
        for (int i = 0; i < count; i++)
        {
            int skillLvl = PlayerPrefsController.GetInt("BasicUpgradeSkill" + (BasicUpgradeType)i, 0);
            ownedSkills.Add(i, skillLvl);
        }
    }

    /// <summary>
    /// Tap is the only type without a skill track.
    /// </summary>
    public static bool HasUpgradeSkills(BasicUpgradeType basicUpgradeType)
    {
        if (basicUpgradeType == BasicUpgradeType.Tap)
        {
            return false;
        }
        return true;
    }

    public static float GetBonus(BasicUpgradeType basicUpgradeSkill)
    {
        int level;
        bool contains = BasicUpgradeSkillsManager.ownedSkills.TryGetValue((int)basicUpgradeSkill, out level);
        if (contains)
        {
            return BasicUpgradeSkillsContainer.Instance.GetBonus(basicUpgradeSkill, level);
        }
        return 0;
    }
    /// <summary>
    /// Requires only that the type is loaded; the level passed in is used as is and is not checked
    /// against the owned level.
    /// </summary>
    public static float GetBonus(BasicUpgradeType basicUpgradeSkill, int level)
    {
        if (BasicUpgradeSkillsManager.ownedSkills.ContainsKey((int)basicUpgradeSkill))
        {
            return BasicUpgradeSkillsContainer.Instance.GetBonus(basicUpgradeSkill, level);
        }
        return 0;
    }

    public static float GetBonusForNextLevel(BasicUpgradeType basicUpgradeSkill)
    {
        int level;
        bool contains = BasicUpgradeSkillsManager.ownedSkills.TryGetValue((int)basicUpgradeSkill, out level);
        if (contains)
        {
            return BasicUpgradeSkillsContainer.Instance.GetBonus(basicUpgradeSkill, level + 1);
        }
        return 0;
    }

    public static int GetLevel(BasicUpgradeType basicUpgradeSkill)
    {
        int level;
        bool contains = BasicUpgradeSkillsManager.ownedSkills.TryGetValue((int)basicUpgradeSkill, out level);
        if (contains)
        {
            return level;
        }
        return 0;
    }

    /// <summary>
    /// Level 0 also counts as bought, so this is true for any loaded type whose saved level is not
    /// negative.
    /// </summary>
    public static bool BasicUpgradeSkillIsBought(BasicUpgradeType basicUpgradeSkill)
    {
        int level;
        bool contains = ownedSkills.TryGetValue((int)basicUpgradeSkill, out level);
        if (contains && level >= 0)
        {
            return true;
        }

        return false;
    }
    public static bool BasicUpgradeSkillIsBought(BasicUpgradeType basicUpgradeSkill, int level)
    {
        int boughtLevel;
        bool contains = ownedSkills.TryGetValue((int)basicUpgradeSkill, out boughtLevel);
        if (contains && boughtLevel >= level)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the required level for the next skill level: with owned level 2 it asks for level 3,
    /// which the container reads at entry 2.
    /// </summary>
    public static int GetReqLevel(BasicUpgradeType type)
    {
        int currentLevel;
        bool contains = BasicUpgradeSkillsManager.ownedSkills.TryGetValue((int)type, out currentLevel);
        if (contains)
        {
            return BasicUpgradeSkillsContainer.Instance.GetReqLevel(type, currentLevel + 1);
        }
        return 0;
    }

    /// <summary>
    /// Subtracts one before the container subtracts one again, so level 3 reads entry 1.
    /// </summary>
    public static int GetReqLevelForLevel(BasicUpgradeType type, int level)
    {
        return BasicUpgradeSkillsContainer.Instance.GetReqLevel(type, level - 1);
    }

    /// <summary>
    /// Indexes the dictionary directly, so a type that was not loaded throws KeyNotFoundException.
    /// </summary>
    public static BigNumber GetCost(BasicUpgradeType basicUpgradeSkill)
    {
        int level = ownedSkills[(int)basicUpgradeSkill];
        return BasicUpgradeSkillsContainer.Instance.GetCost(basicUpgradeSkill, level + 1);
    }

    public static bool BuyBasicUpgradeSkill(BasicUpgradeType basicUpgradeSkill)
    {
        int level = ownedSkills[(int)basicUpgradeSkill];

        BigNumber sum = BasicUpgradeSkillsContainer.Instance.GetCost(basicUpgradeSkill, level + 1);

        // Compares against the full price, but subtracts and reports it truncated to two decimals.
        if (sum <= PlayerAmountController.Instance.SoftAmount)
        {
            PlayerAmountController.Instance.forceUpdate = true;
            PlayerAmountController.Instance.SoftAmount -= sum.FloorRoundedValue();

            TournamentManager.SubmitTournamentValue(sum.FloorRoundedValue(), TournamentManager.softKey, TournamentManager.SubmitType.Add);

            // Updates memory and preferences together, under the key that LoadOwnedSkills reads.
            level++;
            BasicUpgradeSkillsManager.ownedSkills[(int)basicUpgradeSkill] = level;

            PlayerPrefsController.SetInt("BasicUpgradeSkill" + basicUpgradeSkill, level);

            if (onSkillChanged != null)
            {
                onSkillChanged();
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool CanBuyBasicUpgradeSkill(BasicUpgradeType basicUpgradeSkill)
    {
        int level = ownedSkills[(int)basicUpgradeSkill];

        BigNumber sum = BasicUpgradeSkillsContainer.Instance.GetCost(basicUpgradeSkill, level + 1);

        if (sum <= PlayerAmountController.Instance.SoftAmount)
        {
            return true;
        }

        return false;
    }

    public static BasicUpgradeSkillBonusType GetBonusType(BasicUpgradeType basicUpgradeSkill)
    {
        int level = ownedSkills[(int)basicUpgradeSkill];
        return BasicUpgradeSkillsContainer.Instance.GetBonusType(basicUpgradeSkill, level);
    }

    public static BasicUpgradeSkillBonusType GetBonusType(BasicUpgradeType basicUpgradeSkill, int level)
    {
        return BasicUpgradeSkillsContainer.Instance.GetBonusType(basicUpgradeSkill, level);
    }

    public static BasicUpgradeSkillBonusType GetBonusTypeForNextLevel(BasicUpgradeType basicUpgradeSkill)
    {
        int level = ownedSkills[(int)basicUpgradeSkill];
        return BasicUpgradeSkillsContainer.Instance.GetBonusType(basicUpgradeSkill, level + 1);
    }

    /// <summary>
    /// Adds up bonuses of the given type over every loaded track. For each track, j runs from 0 to
    /// the owned level inclusive and passes j - 1, so owned level 2 queries entries -1, 0 and 1.
    /// </summary>
    public static float GetAllBonus(BasicUpgradeSkillBonusType basicUpgradeSkillsBonusType)
    {
        float result = 0;
        for (int i = 0; i < BasicUpgradeSkillsContainer.Instance.GetSkillsCount(); i++)
        {
            if (BasicUpgradeSkillsManager.ownedSkills.ContainsKey(i))
            {
                int level = BasicUpgradeSkillsManager.ownedSkills[i];
                UpgradeSkillData upgradeSkillData = BasicUpgradeSkillsContainer.Instance.GetSkill(i);
                for (int j = 0; j <= level; j++)
                {
                    if (upgradeSkillData.GetBonusType(j - 1) == basicUpgradeSkillsBonusType)
                    {
                        result += upgradeSkillData.GetBonus(j - 1);
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Walks the same way as the overload above, but over a single upgrade's track; an unloaded
    /// type gives 0.
    /// </summary>
    public static float GetAllBonus(BasicUpgradeSkillBonusType basicUpgradeSkillsBonusType, BasicUpgradeType basicUpgradeType)
    {
        float result = 0;

        int level;
        int upgradeSkillType = (int)basicUpgradeType;
        bool contains = BasicUpgradeSkillsManager.ownedSkills.TryGetValue(upgradeSkillType, out level);

        if (contains)
        {
            UpgradeSkillData upgradeSkillData = BasicUpgradeSkillsContainer.Instance.GetSkill(upgradeSkillType);
            for (int j = 0; j <= level; j++)
            {
                if (upgradeSkillData.GetBonusType(j - 1) == basicUpgradeSkillsBonusType)
                {
                    result += upgradeSkillData.GetBonus(j - 1);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Writes 0 for every enum value. The indexer assignment inserts missing keys, so this also
    /// adds types that LoadOwnedSkills skipped.
    /// </summary>
    public static void AscendReset()
    {
        foreach (BasicUpgradeType basicUpgradeSkill in Enum.GetValues(typeof(BasicUpgradeType)))
        {
            PlayerPrefsController.SetInt("BasicUpgradeSkill" + basicUpgradeSkill, 0);
            ownedSkills[(int)basicUpgradeSkill] = 0;
        }
        if (onSkillChanged != null)
        {
            onSkillChanged();
        }
    }
}
