/*
 * Singleton content container that turns the loaded achievements table into one AchievmentLevels
 * per entry of count, and each achievement's position is also its column offset. Lookups take an
 * achievement id and a level, and return zero or an empty string when the id is outside the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievmentsContainer : ContentContainer
{
    private static AchievmentsContainer instance;
    List<AchievmentLevels> achievments;

    private AchievmentsContainer()
    {
        contentName = "achievments";
        achievments = new List<AchievmentLevels>();
    }

    public static AchievmentsContainer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AchievmentsContainer();
            }
            return instance;
        }
    }

    protected override void LoadContent(string[] count, string[] lines)
    {
        // Entry i of count becomes achievement id i and reads column group i, so the order of
        // count fixes both the ids and the columns read.
        for (int i = 0; i < count.Length; i++)
        {
            AchievmentLevels levels = new AchievmentLevels();
            levels.Load(i, lines);
            achievments.Add(levels);
        }
    }

    public int GetMaxLevel(int id)
    {
        // An unknown id reports 0 levels rather than failing.
        if(id < 0 || id >= achievments.Count)
        {
            return 0;
        }
        return achievments[id].GetMaxLevel();
    }  

    public int GetAchievmentsCount()
    {
        return achievments.Count;
    }

    public string GetDescription(int id, int level)
    {
        if (id < 0 || id >= achievments.Count)
        {
            return string.Empty;
        }
        return achievments[id].GetDescription(level);
    }

    public BigNumber GetAmountReq(int id, int level)
    {
        if (id < 0 || id >= achievments.Count)
        {
            return 0;
        }
        return achievments[id].GetAmountReq(level);
    }

    public BigNumber GetReward(int id, int level)
    {
        if (id < 0 || id >= achievments.Count)
        {
            return 0;
        }
        return achievments[id].GetReward(level);
    }
}
