/*
 * Serializable copy of a BasicUpgradeData: the upgrade type plus one entry per level, each holding
 * its total cost and gear score as a new BigNumber, in the same level order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UpgradeData 
{
    [SerializeField]
    public BasicUpgradeType type;
    [SerializeField]
    public List<UpgradeLevelData> upgrades;

    public UpgradeData(BasicUpgradeData data) 
    {
        type = data.type;
        upgrades = new List<UpgradeLevelData>();

        // Keeps index i aligned with the source's level i.
        for (int i = 0; i < data.upgrades.Count; i++) 
        {
            upgrades.Add(new UpgradeLevelData(data.upgrades[i]));
        }
    }
}

[Serializable]
public struct UpgradeLevelData 
{
    public BigNumber totalCost;
    public BigNumber gearScore;

    public UpgradeLevelData(BasicUpgradeLevelData basicUpgradeLevelData) 
    {
        totalCost = new BigNumber(basicUpgradeLevelData.totalCost);
        gearScore = new BigNumber(basicUpgradeLevelData.gearScore);
    }
}
