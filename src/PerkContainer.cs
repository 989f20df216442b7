/*
 * PerkData holds a perk's description, amount and cost. PerkContainer fills one per recognised
 * perk type from "perks" and looks them up by type. Rows whose type column is not one of the four
 * known names are dropped.
 */
using System.Collections.Generic;
using System.Globalization;

public class PerkData
{
    public string description;
    public float amount;
    public float cost;

	public PerkData()
	{
	}

	/// <summary>
	/// Exact, case-sensitive matches. Any other text becomes None.
	/// </summary>
	public static PerkType ParseType(string data)
	{
		switch(data)
		{
			case "soft": return PerkType.Soft;
			case "criticalNitro": return PerkType.CriticalNitro;
			case "randomBlueprint": return PerkType.RandomBlueprint;
			case "carChange": return PerkType.CarChange;
			default: return PerkType.None;
		}
	}
}

public class PerkContainer : ContentContainer {
	static PerkContainer instance;
	private Dictionary<PerkType, PerkData> perks;

	private PerkContainer() : base()
	{
		contentName = "perks";
		perks = new Dictionary<PerkType, PerkData>();
	}

	public static PerkContainer Instance
	{
		get
		{
			if(instance==null)
			{
				instance = new PerkContainer();
			}
			return instance;
		}
	}

	protected override void LoadContent(string[] count, string[] lines)
	{
		for(int i=1;i<lines.Length;++i)
		{
			string[] values = lines[i].Split('\t');
			PerkData perk = new PerkData();
			perk.description = values[1];
			float value;
			// A failed parse leaves amount or cost at 0. Thousands separators are allowed, so
			// "1,000" reads as 1000.
			if(float.TryParse(values[3], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
			{
				perk.amount = value;
			}
			if(float.TryParse(values[4], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
			{
				perk.cost = value;
			}

			PerkType type = PerkData.ParseType(values[2]);
			// Dictionary.Add throws on a repeated key, so each known type may appear in only one
			// row.
			if(type != PerkType.None)
			{
				perks.Add(type, perk);
			}
		}
	}

	public float GetAmount(PerkType type)
	{
		if(perks.ContainsKey(type))
		{
			return perks[type].amount;
		}
		return 0f;
	}

	public float GetCost(PerkType type)
	{
		if(perks.ContainsKey(type))
		{
			return perks[type].cost;
		}
		return 0f;
	}

	/// <summary>
	/// Returns null for a missing type, while GetAmount and GetCost return 0 instead.
	/// </summary>
	public PerkData GetPerkData(PerkType type)
	{
		if(perks.ContainsKey(type))
		{
			return perks[type]; 
		}
		return null;
	}
}
