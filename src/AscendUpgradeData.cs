/*
 * Holds one ascend upgrade's cost, bonus value and gold bonus for each level, parsed from a
 * tab-separated table in which each upgrade uses three columns. Load fills the level list and
 * counts the levels that have a cost. The getters take 1-based levels and return 0 outside their
 * range.
 */
using System.Collections.Generic;
using System.Globalization;

public class AscendUpgradeData
{
    string name;
    List<AscendUpgradeLevelData> levelData;

    /// <summary>
    /// Counts rows with a real cost, so rows marked "-" or blank add data without raising it.
    /// </summary>
    int maxLevel;

    public AscendUpgradeData()
    {
        this.name = string.Empty;
        this.levelData = new List<AscendUpgradeLevelData>();
    }

    public AscendUpgradeData(string name)
    {
        this.name = name;
        this.levelData = new List<AscendUpgradeLevelData>();
    }

    public string GetName()
    {
        return name;
    }

    public List<AscendUpgradeLevelData> GetLevelData()
    {
        return levelData;
    }

    public void Load(int upgradeID, string[] lines)
    {
        maxLevel = 0;
        //Start with line 2 as we dont need headers
        for (int i = 2; i < lines.Length; i++)
        {
            string[] numbers = lines[i].Split(new char[] { '\t' });
            //Offset: 2,3,4 for upgrade0, 5,6,7 for upgrade1, ...
            int offset = 2 + 3 * upgradeID;
            //When there are no more values stop the loop
            if (numbers[offset + 1] == string.Empty) break;

            AscendUpgradeLevelData data = new AscendUpgradeLevelData();

            if (numbers[offset] == string.Empty || numbers[offset] == "-")
            {
                data.upgradeCost = 0;
            }
            else
            {
                // A cost that fails to parse stays 0 but still counts as a level.
                int.TryParse(numbers[offset], out data.upgradeCost);
                maxLevel++;
            }


            // float.Parse reads the dots in any culture and throws on text it cannot read.
            data.bonusValue = float.Parse(numbers[offset + 1], CultureInfo.InvariantCulture);
            data.bonusGold = float.Parse(numbers[offset + 2], CultureInfo.InvariantCulture);

            levelData.Add(data);
        }

    }

    public int GetUpgradeCost(int level)// starts with lv 1, not 0
    {
        // Valid levels are 1 to Count − 1. With 5 rows, level 3 reads levelData[2] and level 5
        // returns 0.
        if (level == 0 || level > (levelData.Count - 1))
        {
            return 0;
        }
        return levelData[level - 1].upgradeCost;
    }
    public float GetBonusValue(int level)
    {
        // Reads levels 1 to Count. Level 0 and anything above Count return 0.
        if (level == 0 || level > levelData.Count)
        {
            return 0;
        }
        return levelData[level - 1].bonusValue;
    }
    public float GetBonusGold(int level)
    {
        if (level == 0 || level > levelData.Count)
        {
            return 0;
        }
        return levelData[level - 1].bonusGold;
    }
    public int GetMaxLevel()
    {
        return maxLevel;
    }
}
