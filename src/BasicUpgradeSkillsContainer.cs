/*
 * Singleton content container named basic_upgrades_skills. It holds one UpgradeSkillData per
 * upgrade, in list order, and answers cost, bonus, required-level and bonus-type lookups by
 * upgrade type and skill level.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasicUpgradeSkillsContainer : ContentContainer
{
    private static BasicUpgradeSkillsContainer instance;

    private List<UpgradeSkillData> skills;

    private BasicUpgradeSkillsContainer()
    {
        contentName = "basic_upgrades_skills";
        skills = new List<UpgradeSkillData>();
    }

    public static BasicUpgradeSkillsContainer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BasicUpgradeSkillsContainer();
            }
            return instance;
        }
    }

    /// <summary>
    /// Creates one UpgradeSkillData per element of count, passing it its index and the full lines
    /// array, so list position i belongs to upgrade type i.
    /// </summary>
    protected override void LoadContent(string[] count, string[] lines)
    {
        for (int i = 0; i < count.Length; i++)
        {
            UpgradeSkillData skillData = new UpgradeSkillData();
            skillData.Load(i, lines);

            skills.Add(skillData);
        }
    }

    public int GetSkillsCount()
    {
        return skills.Count;
    }

    /// <summary>
    /// Skill levels are 1-based here, so level 1 reads entry 0 of the skill's data. The type is
    /// cast to int and used as a list index, so the list order must follow the enum.
    /// </summary>
    public BigNumber GetCost(BasicUpgradeType type, int level)
    {
        return skills[(int)type].GetCost(level - 1);
    }

    public float GetBonus(BasicUpgradeType type, int level)
    {
        return skills[(int)type].GetBonus(level - 1);
    }

    public int GetReqLevel(BasicUpgradeType type, int level)
    {
        return skills[(int)type].GetReqLevel(level - 1);
    }

    public BasicUpgradeSkillBonusType GetBonusType(BasicUpgradeType type, int level)
    {
        return skills[(int)type].GetBonusType(level - 1);
    }

    public UpgradeSkillData GetSkill(BasicUpgradeType type)
    {
        return skills[(int)type];
    }

    public UpgradeSkillData GetSkill(int type)
    {
        return skills[type];
    }
}
