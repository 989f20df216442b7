/*
 * Singleton container holding one AscendUpgradeData per entry of count. Each is built from its
 * count entry and loaded from the shared table, using its own position as the offset. Lookups pass
 * an upgrade type and level through to that object.
 */
using System.Collections.Generic;
using UnityEngine;

public class AscendUpgradeContainer : ContentContainer
{
    static AscendUpgradeContainer instance;
    List<AscendUpgradeData> upgrades;

    private AscendUpgradeContainer()
    {
        contentName = "ascend_upgrades_parameters";
        upgrades = new List<AscendUpgradeData>();
    }

    public static AscendUpgradeContainer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AscendUpgradeContainer();
            }
            return instance;
        }
    }

    public List<AscendUpgradeData> GetUpgrades()
    {
        return upgrades;
    }

    protected override void LoadContent(string[] count, string[] lines)
    {
        for (int i = 0; i < count.Length; i++)
        {
            // upgrades[i] is the object just added only while the list starts empty, as it does
            // after construction.
            upgrades.Add(new AscendUpgradeData(count[i]));
            upgrades[i].Load(i, lines);
        }
    }

    /// <summary>
    /// Types are 1-based: type N reads upgrades[N - 1], and types above the upgrade count return 0.
    /// The bonus and max-level getters below use the same mapping.
    /// </summary>
    public int GetUpgradeCost(int type, int level)
    {
        if (type <= upgrades.Count)
        {
            return upgrades[type - 1].GetUpgradeCost(level);
        }
        else return 0;
    }

    public float GetUpgradeBonusValue(int type, int level)
    {
        if (type <= upgrades.Count)
        {
            return upgrades[type - 1].GetBonusValue(level);
        }
        else return 0;
    }

    public float GetUpgradeBonusGold(int type, int level)
    {
        if (type <= upgrades.Count)
        {
            return upgrades[type - 1].GetBonusGold(level);
        }
        else return 0;
    }

    public int GetMaxLevel(int type)
    {
        if (type <= upgrades.Count)
        {
            return upgrades[type - 1].GetMaxLevel();
        }
        else return 0;
    }
}
