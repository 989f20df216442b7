/*
 * Holds one achievement's levels, each a description, a required amount and a reward, read from a
 * tab-separated table where several achievements sit side by side in groups of three columns. The
 * getters return an empty string or zero for a level outside the loaded range.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievmentLevels
{
    List<AchievmentData> levels;

    public AchievmentLevels()
    {
        levels = new List<AchievmentData>();
    }

    /// <summary>
    /// Rows start at index 2, and offset picks the column group: offset 1 reads columns 5, 6 and 7.
    /// Each row adds one level, so level N comes from table row N + 2.
    /// </summary>
    public void Load(int offset, string[] lines)
    {
        for (int i = 2; i < lines.Length; i++)
        {
            string[] data = lines[i].Split('\t');

            int levelIndex = 2 + (offset * 3);
            int reqIndex = 3 + (offset * 3);
            int rewardIndex = 4 + (offset * 3);

            AchievmentData level;
            level.description = data[levelIndex];
            level.amountReq = new BigNumber(data[reqIndex]);
            level.reward = new BigNumber(data[rewardIndex]);
            levels.Add(level);
        }
    }

    public int GetMaxLevel()
    {
        return levels.Count;
    }

    public string GetDescription(int level)
    {
        if (level < 0 || level >= levels.Count) return string.Empty;
        return levels[level].description;
    }

    public BigNumber GetAmountReq(int level)
    {
        if (level < 0 || level >= levels.Count) return 0;
        return levels[level].amountReq;
    }

    public BigNumber GetReward(int level)
    {
        if (level < 0 || level >= levels.Count) return 0;
        return levels[level].reward;
    }
}
