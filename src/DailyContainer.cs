/*
 * Loads one reward type and amount per data row of "daily_rewards" and serves them by one-based
 * day number, so day 1 reads the first data row.
 */
using System.Collections.Generic;

public class DailyContainer : ContentContainer
{
	static DailyContainer instance;
	List<DailyData> dailyList;

	DailyContainer() : base()
	{
		contentName = "daily_rewards";
		dailyList = new List<DailyData>();
	}

	public static DailyContainer Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new DailyContainer();
			}
			return instance;
		}
	}

	/// <summary>
	/// Only columns 2 and 3 are read; columns 0 and 1 are ignored.
	/// </summary>
	protected override void LoadContent(string[] count, string[] lines)
	{
		for(int i = 1; i < lines.Length; ++i)
		{
			string[] values = lines[i].Split('\t');
			DailyData data = new DailyData();
			data.rewardType = data.ParseRewardType(values[2]);
			data.reward = float.Parse(values[3], System.Globalization.CultureInfo.InvariantCulture);
			dailyList.Add(data);
		}
	}

	/// <summary>
	/// Days outside 1 to Count yield None here and 0 in GetReward.
	/// </summary>
	public DailyRewardType GetRewardType(int day)
	{
		if(day < 1 || day > dailyList.Count)
		{
			return DailyRewardType.None;
		}
		return dailyList[day-1].rewardType;
	}

	public float GetReward(int day)
	{
		if(day < 1 || day > dailyList.Count)
		{
			return 0f;
		}
		return dailyList[day - 1].reward;
	}
}
