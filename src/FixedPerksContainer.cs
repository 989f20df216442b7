/*
 * Loads perk id and amount pairs from "fixed_perks" and serves them by zero-based row position.
 * Column 0 is not read.
 */
using System.Collections.Generic;

public class FixedPerksContainer : ContentContainer
{
	private static FixedPerksContainer instance;
	private List<FixedPerkData> fixedPerks;

	private FixedPerksContainer() : base()
	{
		contentName = "fixed_perks";
		fixedPerks = new List<FixedPerkData>();
	}

	public static FixedPerksContainer Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new FixedPerksContainer();
			}
			return instance;
		}
	}

	protected override void LoadContent(string[] count,string[] lines)
	{
		for(int i=1;i<lines.Length;++i)
		{
			string[] values = lines[i].Split('\t');
			// Assigning every field before use without new only compiles because FixedPerkData is
			// a struct.
			FixedPerkData item;
			item.perkId = int.Parse(values[1]);
			item.amount = int.Parse(values[2]);
			fixedPerks.Add(item);
		}
	}

	public int GetCount()
	{
		return fixedPerks.Count;
	}

	public int GetPerkId(int fixedPerkId)
	{
		if(fixedPerkId < 0 || fixedPerkId >= fixedPerks.Count)
		{
			return 0;
		}
		return fixedPerks[fixedPerkId].perkId;
	}

	public int GetAmount(int fixedPerkId)
	{
		if(fixedPerkId < 0 || fixedPerkId >= fixedPerks.Count)
		{
			return 0;
		}
		return fixedPerks[fixedPerkId].amount;
	}

	/// <summary>
	/// An out-of-range id returns a default struct whose fields are zero.
	/// </summary>
	public FixedPerkData GetFixedPerk(int fixedPerkId)
	{
		if (fixedPerkId < 0 || fixedPerkId >= fixedPerks.Count)
		{
			return new FixedPerkData();
		}
		return fixedPerks[fixedPerkId];
	}
}
