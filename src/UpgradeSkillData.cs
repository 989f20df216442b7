/*
 * Holds per-level upgrade skill entries parsed from tab-separated rows, with bounds-checked
 * getters that return zero or None for levels outside the loaded range.
 */
using System.Collections.Generic;

public class UpgradeSkillData
{
    private List<BasicUpgradeSkillData> skills;

    public UpgradeSkillData()
    {
        skills = new List<BasicUpgradeSkillData>();
    }

    public BigNumber GetCost(int level)
    {
        if (level >= 0 && level < skills.Count)
        {
            return skills[level].cost;
        }
        return (BigNumber)0;
    }

    public BasicUpgradeSkillBonusType GetBonusType(int level)
    {
        if (level >= 0 && level < skills.Count)
        {
            return skills[level].type;
        }
        return BasicUpgradeSkillBonusType.None;
    }

    public float GetBonus(int level)
    {
        if (level >= 0 && level < skills.Count)
        {
            return skills[level].bonus;
        }
        return 0;
    }

    public int GetReqLevel(int level)
    {
        if (level >= 0 && level < skills.Count)
        {
            return skills[level].reqLevel;
        }
        return 0;
    }
    /// <summary>
    /// Skips the first two rows. Column 1 is the required level, and offset picks a triple of
    /// columns: offset 1 reads cost from column 5, bonus from 6 and type from 7. Empty cells are
    /// dropped before indexing, so a blank cell shifts later columns left. Entries are appended, so
    /// loading twice duplicates levels.
    /// </summary>
    public void Load(int offset, string[] lines)
    {
        int indexForCost = 2 + offset * 3;
        int indexForBonus = 3 + offset * 3;
        int indexForType = 4 + offset * 3;

        for (int i = 2; i < lines.Length; i++)
        {
            string[] temp = lines[i].Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            int reqLevel = int.Parse(temp[1]);
            BasicUpgradeSkillData data = new BasicUpgradeSkillData();
            data.reqLevel = reqLevel;
            data.cost = new BigNumber(temp[indexForCost]);
            // Invariant culture means the bonus must use a dot as decimal separator whatever the
            // device locale.
            data.bonus = float.Parse(temp[indexForBonus], System.Globalization.CultureInfo.InvariantCulture);
            // Type text not listed here leaves the field at its default value.
            switch (temp[indexForType])
            {
                case "Performance":
                    data.type = BasicUpgradeSkillBonusType.Performance; break;
                case "All Performance":
                    data.type = BasicUpgradeSkillBonusType.AllPerformance; break;
                case "Gold Dropped":
                    data.type = BasicUpgradeSkillBonusType.GoldDropped; break;
                case "Critical Nitro Chance":
                    data.type = BasicUpgradeSkillBonusType.CriticalNitroChance; break;
                case "Critical Nitro Bonus":
                    data.type = BasicUpgradeSkillBonusType.CriticalNitroBonus; break;
            }
            skills.Add(data);
        }
    }
}
