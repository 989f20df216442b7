/*
 * Holds the gear score and total cost of each level of one basic upgrade, loaded from a
 * tab-separated table in which each upgrade type owns a group of three columns. Lookups take
 * 1-based levels.
 */
using System.Collections.Generic;

[System.Serializable]
public class BasicUpgradeData
{
    public BasicUpgradeType type;
    public List<BasicUpgradeLevelData> upgrades;

    public BasicUpgradeData()
    {
        this.upgrades = new List<BasicUpgradeLevelData>();
    }

    public BasicUpgradeData(BasicUpgradeType t)
    {
        this.type = t;
        this.upgrades = new List<BasicUpgradeLevelData>();
    }

    public void Load(string[] lines)
    {
        // The enum value of type selects the column group.
        Load((int)type, lines);
    }

    public void Load(int offset, string[] lines)
    {
        for (int i = 2; i < lines.Length; i++)
        {
            // Empty cells are removed before indexing, so a blank cell in a row shifts all later
            // columns left.
            string[] numbers = lines[i].Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            // Offset 2, for example, reads the gear score from column 8 and the total cost from
            // column 9.
            int gearScoreColumn = 2 + 3 * offset;
            int totalCostColumn = 3 + 3 * offset;

            BasicUpgradeLevelData data;
            data.gearScore = new BigNumber(numbers[gearScoreColumn]);
            data.totalCost = new BigNumber(numbers[totalCostColumn]);

            upgrades.Add(data);
        }
    }

    public List<BasicUpgradeLevelData> GetUpgradeData()
    {
        return upgrades;
    }

    public BigNumber GetTotalCost(int level)
    {
        // Levels above the table read the last row. The level must be at least 1, because level 0
        // would index -1. For example, 5 rows and level 8 read upgrades[4].
        if (level > upgrades.Count)
        {
            level = upgrades.Count; //it's better to return the last item's cost...
        }
        return upgrades[level - 1].totalCost;
    }

    public BigNumber GetGearScore(int level)
    {
        if (level > upgrades.Count)
        {
            level = upgrades.Count; //it's better to return the last item's cost...
        }
        return upgrades[level - 1].gearScore;
    }
}
