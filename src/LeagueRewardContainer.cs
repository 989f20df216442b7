/*
 * LeagueData holds a reward amount and two multipliers, all zero until set. LeagueReward loads one
 * entry per data row of "progres_reward" from columns 3 to 5 and serves them by zero-based
 * position.
 */
using System.Collections.Generic;
using System.Globalization;

public class LeagueData
{
	public float amount;
	public float collectMultiplier;
	public float ascendMultiplier;
	public LeagueData()
	{
		amount = collectMultiplier = ascendMultiplier = 0f;
	}
}

public class LeagueReward :ContentContainer
{
	private static LeagueReward instance;
	List<LeagueData> leagueList;

	LeagueReward() : base()
	{
		contentName = "progres_reward";
		leagueList = new List<LeagueData>();
	}

	public static LeagueReward Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new LeagueReward();
			}
			return instance;
		}
	}

	protected override void LoadContent(string[] count, string[] lines)
	{
		for(int i = 1; i < lines.Length; ++i)
		{
			string[] values = lines[i].Split('\t');
			LeagueData data = new LeagueData();
			// Parsed with the invariant culture, so the cells need dot decimals.
			data.amount = float.Parse(values[3], CultureInfo.InvariantCulture);
			data.collectMultiplier = float.Parse(values[4], CultureInfo.InvariantCulture);
			data.ascendMultiplier = float.Parse(values[5], CultureInfo.InvariantCulture);
			leagueList.Add(data);
		}
	}

	/// <summary>
	/// An out-of-range index yields null, so callers must check before reading fields.
	/// </summary>
	public LeagueData GetLeaguedata(int index)
	{
		if(index < 0 || index >= leagueList.Count)
		{
			return null;
		}
		return leagueList[index];
	}
}
