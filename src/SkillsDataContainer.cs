using System.Collections.Generic;
using System.Globalization;

public class SkillData
{
	List<SkillLevelData> skillData;
	public int maxLevel;

	public SkillData()
	{
		skillData = new List<SkillLevelData>();
	}

	public void Load(int id, string[] lines)
	{
		maxLevel = 0;
		for(int i = 2; i < lines.Length; ++i)
		{
			string[] values = lines[i].Split('\t');
			// Skill blocks start at column 2, so skill 1 reads columns 6, 7, 8 and 9.
			int costIndex = 4 * id + 2;
			int bonusIndex = 4 * id + 3;
			int durationIndex = 4 * id + 4;
			int cooldownIndex = 4 * id + 5;

			SkillLevelData data;
			data.cost = new BigNumber(values[costIndex]);
			data.bonus = float.Parse(values[bonusIndex], CultureInfo.InvariantCulture);
			data.duration = float.Parse(values[durationIndex], CultureInfo.InvariantCulture);
			data.cooldown = float.Parse(values[cooldownIndex], CultureInfo.InvariantCulture);
			// maxLevel counts rows with a non-empty cost cell, but every row is still added, so
			// the list can be longer than maxLevel.
			if(!string.IsNullOrEmpty(values[costIndex]))
			{
				maxLevel++;
			}
			skillData.Add(data);
		}
	}

	public List<SkillLevelData> GetData()
	{
		return skillData;
	}

	/// <summary>
	/// These getters do not check bounds. Callers must pass a level below the number of loaded
	/// rows.
	/// </summary>
	public BigNumber GetCost(int level)
	{
		return skillData[level].cost;
	}

	public float GetBonus(int level)
	{
		return skillData[level].bonus;
	}

	public float GetDuration(int level)
	{
		return skillData[level].duration;
	}

	public float GetCooldown(int level)
	{
		return skillData[level].cooldown;
	}
}

public class SkillsDataContainer : ContentContainer {
	static SkillsDataContainer instance;
	private SkillData[] skills;
	private int maxLevel;
	private int skillsCount;

	SkillsDataContainer() : base()
	{
		contentName = "skills_parameters";
	}

	public static SkillsDataContainer Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new SkillsDataContainer();
			}
			return instance;
		}
	}

	protected override void LoadContent(string[] count, string[] lines)
	{
		// The number of non-empty header cells sets the number of skills.
		skillsCount = count.Length;
		skills = new SkillData[skillsCount];

		maxLevel = 0;
		for (int i = 0; i < skillsCount; ++i)
		{
			skills[i] = new SkillData();
			skills[i].Load(i, lines);
		}
		// Skill 0's level count serves for every skill, so at least one header cell is needed.
		maxLevel = skills[0].maxLevel;
	}

	public SkillData[] GetData()
	{
		return skills;
	}

	public int GetMaxUpgradeLv()
	{
		return maxLevel;
	}

	public int GetSkillsCount()
	{
		return skillsCount;
	}

	//Methods
	public BigNumber GetSkillCost(int skillId, int upgradelv)
	{
		// Levels from 0 to the maximum are accepted. skillId is not checked.
		if(GetMaxUpgradeLv() < upgradelv || upgradelv <0)
		{
			return (BigNumber)0;
		}
		return skills[skillId].GetCost(upgradelv);
	}

	public float GetSkillDuration(int skillId, int upgradelv)
	{
		// This bound and the two below accept levels 0 to 35 and return 0 outside that range.
		if(35 < upgradelv || upgradelv <0)
		{
			return 0;
		}
		return skills[skillId].GetDuration(upgradelv);
	}

	public float GetSkillCooldown(int skillId, int upgradelv)
	{
		if(35 < upgradelv || upgradelv <0)
		{
			return 0;
		}
		return skills[skillId].GetCooldown(upgradelv);
	}

	public float GetSkillBonus(int skillId, int upgradelv)
	{
		if(35 < upgradelv || upgradelv <0)
		{
			return 0;
		}
		return skills[skillId].GetBonus(upgradelv);
	}
}
