/*
 * Groups the rows of "external_achievements" by achievement type. Column 6 of each row is appended
 * to that type's id list in file order, so a row's position among its type's rows is the level
 * GetId expects. Types are parsed from column 0 by exact string match.
 */
using System.Collections.Generic;

public class ExternalAchievementsContainer : ContentContainer
{
	static ExternalAchievementsContainer instance = null;
	private Dictionary<AchievmentType, ExternalAchievementData> externalAchievements;

	ExternalAchievementsContainer() : base()
	{
		contentName = "external_achievements";
		externalAchievements = new Dictionary<AchievmentType, ExternalAchievementData>();
	}

	public static ExternalAchievementsContainer Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new ExternalAchievementsContainer();
			}
			return instance;
		}
	}

	protected override void LoadContent(string[] count, string[] lines)
	{
		for(int i = 1; i < lines.Length; ++i)
		{
			string[] values = lines[i].Split('\t');
			// Unrecognised type names map to Ascend, so those rows add ids to Ascend's list.
			AchievmentType type = ParseType(values[0]);
			if(externalAchievements.ContainsKey(type))
			{
				externalAchievements[type].googleIds.Add(values[6]);
			}
			else
			{
				ExternalAchievementData data = new ExternalAchievementData();
				data.googleIds.Add(values[6]);
				externalAchievements.Add(type, data);
			}
		}
	}

	/// <summary>
	/// An unknown type yields an empty string. The level must lie between 0 and the number of ids
	/// loaded for that type, or the list indexer throws.
	/// </summary>
	public string GetId(AchievmentType type,int level)
	{
		if(externalAchievements.ContainsKey(type))
		{
			return externalAchievements[type].googleIds[level];
		}
		return string.Empty;
	}

	/// <summary>
	/// Matching is exact and case-sensitive, and every other string falls back to Ascend.
	/// </summary>
	private AchievmentType ParseType(string value)
	{
		switch(value)
		{
			case "Performance":return AchievmentType.Performance;
			case "CollectSoft": return AchievmentType.CollectSoft;
			case "NormalOpponent": return AchievmentType.NormalOpponent;
			case "GrandPrix": return AchievmentType.GrandPrix;
			case "Tap": return AchievmentType.Tap;
			case "Skill": return AchievmentType.Skill;
			case "Nitro": return AchievmentType.Nitro;
			case "Ascend": return AchievmentType.Ascend;
			case "Cards": return AchievmentType.Cards;
			case "UniqueCard": return AchievmentType.UniqueCard;
			case "Trophy": return AchievmentType.Trophy;
			case "Cars": return AchievmentType.Cars;
		}
		return AchievmentType.Ascend;
	}
}
