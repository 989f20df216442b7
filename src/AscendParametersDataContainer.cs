/*
 * Singleton that reads the ascend parameter table into a list of per-ascend costs indexed by
 * ascend count, trying the remote copy first and falling back to the bundled one.
 */
using System.Collections.Generic;
using UnityEngine;

public class AscendParametersDataContainer
{
    static AscendParametersDataContainer instance;
    private List<AscendCostData> upgradeData;

    const string contentName = "ascend_parameters";
    private AscendParametersDataContainer()
    {
        upgradeData = new List<AscendCostData>();
    }

    public static AscendParametersDataContainer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AscendParametersDataContainer();
            }
            return instance;
        }
    }

    public List<AscendCostData> GetUpgradeData()
    {
        return upgradeData;
    }

    public void Load()
    {
        string result = ContentManager.LoadContentRemote(contentName);

        if (result == null || result == string.Empty)
        {
            result = ContentManager.LoadContent(contentName);
        }

        string[] lines = result.Split(new char[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < lines.Length; i++)
        {
            // Empty cells are removed before indexing, so columns 1 to 3 are counted among the
            // non-empty cells of the row. Column 0 is not read.
            string[] data = lines[i].Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            AscendCostData newData = new AscendCostData();
            newData.upgradeCount = int.Parse(data[1]);
            newData.upgradeCost = int.Parse(data[2]);
            newData.rerollPremiumCost = int.Parse(data[3]);
            upgradeData.Add(newData);
        }
    }

    public BigNumber GetNewAscendCost(int ascendCount)
    {
        // Ascend counts outside the loaded rows cost 0.
        if (ascendCount >= upgradeData.Count || ascendCount < 0)
            return new BigNumber(0);

        return upgradeData[ascendCount].upgradeCost;
    }
    public BigNumber GetRerollAscendPremiumCost(int ascendCount)
    {
        BigNumber res;
        // Above 21 ascends the premium reroll cost is the fixed 1100 and the list is not
        // consulted. At 21 or below, the cost comes from the row with that index.
        if (ascendCount > 21)
        {
            res = 1100;
        }
        else
        {
            res = upgradeData[ascendCount].rerollPremiumCost;
        }
        return res;
    }
}
