/*
 * Singleton that serves basic upgrade data from a ScriptableObject asset loaded through Resources
 * rather than from a text table. Load fetches the asset once, and every getter reads its
 * basicUpgrades list.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class BasicUpgradeContainer : BaseSOContainer
{
    static BasicUpgradeContainer instance;
    private static readonly string folderPath = "Assets/Res/Data/TSV/";
    private BasicUpgradeDataSO basicUpgradeData;

    private BasicUpgradeContainer()
    {
        contentName = "basic_upgrades_parameters";
    }

    public static BasicUpgradeContainer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BasicUpgradeContainer();
            }
            return instance;
        }
    }

    public sealed override void Load()
    {
        // The null check makes repeated Load calls reuse the asset already loaded. init is set
        // only when the asset is first requested.
        if(basicUpgradeData ==null)
        {
            basicUpgradeData = Resources.Load<BasicUpgradeDataSO>("ScriptableObjects/BasicUpgradeDataSO");
            init = true;
        }
    }

    public List<BasicUpgradeData> GetUpgradesData()
    {
        return basicUpgradeData.basicUpgrades;
    }

    public BasicUpgradeData GetUpgradesData(BasicUpgradeType type)
    {
        // The enum value is used as a list index, so the order of BasicUpgradeType must match the
        // order of basicUpgrades in the asset.
        return basicUpgradeData.basicUpgrades[(int)type];
    }

    public BigNumber GetTotalCost(BasicUpgradeType type, int level)
    {
        return basicUpgradeData.basicUpgrades[(int)type].GetTotalCost(level: level);
    }

    public BigNumber GetGearScore(BasicUpgradeType type, int level)
    {
        return basicUpgradeData.basicUpgrades[(int)type].GetGearScore(level: level);
    }
}
