/*
 * Builds a running total of blueprints per garage level from column 2 of "garage_level", so each
 * entry is the total needed to reach that level.
 */
using System.Collections.Generic;

public class GarageLevelsContainer : ContentContainer
{
	private static GarageLevelsContainer instance;
	private List<int> blueprintsRequired;

	private GarageLevelsContainer() : base()
	{
		contentName = "garage_level";
		blueprintsRequired = new List<int>();
	}

	public static GarageLevelsContainer Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new GarageLevelsContainer();
			}
			return instance;
		}
	}

	protected override void LoadContent(string[] count, string[] lines)
	{
		for(int i = 1; i < lines.Length; ++i)
		{
			string[] values = lines[i].Split('\t');
			int requiredBlueprints = int.Parse(values[2]);
			// The list lags the row index by one, so i-2 is the previous total. Column values 10,
			// 20 and 30 store 10, 30 and 60.
			if (i > 1)
				requiredBlueprints += blueprintsRequired[i-2];
			blueprintsRequired.Add(requiredBlueprints);
		}
	}

	public int GetRequiredBlueprints(int level)
	{
		if(level < 0 || level >= blueprintsRequired.Count)
		{
			return 0;
		}
		return blueprintsRequired[level];
	}

	/// <summary>
	/// Equals the number of data rows. The highest valid index for GetRequiredBlueprints is one
	/// less.
	/// </summary>
	public int GetMaxLevel()
	{
		return blueprintsRequired.Count;
	}
}
