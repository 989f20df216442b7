/*
 * Loads purchasable products from "iaps" and splits them into two lists. Plain premium-currency
 * products go to normal, and every other type goes to starterPacks. Lookups work by position in
 * normal, by the id field among starter packs, or by store purchase id across both lists.
 */
using System.Collections.Generic;
using System.Globalization;

public class IAPContainer : ContentContainer
{
	private static IAPContainer instance;
	List<IAPData> starterPacks;
	List<IAPData> normal;

	private IAPContainer() : base()
	{
		contentName = "iaps";
		normal = new List<IAPData>();
		starterPacks = new List<IAPData>();
	}

	public static IAPContainer Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new IAPContainer();
			}
			return instance;
		}
	}

	/// <summary>
	/// Exact matches only. Any other text becomes None.
	/// </summary>
	private IAPType ParseType(string text)
	{
		switch(text)
		{
			case "currency_premium": return IAPType.CurrencyPremium;
			case "mixed_car": return IAPType.MixedCar;
			case "currency_premium_collect": return IAPType.CurrencyPremiumCollect;
			case "mixed_collect": return IAPType.MixedCollect;
			case "mixed_ascend": return IAPType.MixedAscend;
			case "mixed_guild": return IAPType.MixedGuild;
			case "double_pack": return IAPType.DoublePack;
			default: return IAPType.None;
		}
	}

	/// <summary>
	/// Each ';'-separated part becomes one amount. AllowThousands under the invariant culture reads
	/// commas as group separators, and a failed parse adds 0, so "100;1,500;x" adds 100, 1500 and
	/// 0.
	/// </summary>
	private void ParseAmount(IAPData item, string data)
	{
		string[] values = data.Split(';');
		for(int i=0;i<values.Length;++i)
		{
			float value = 0f;
			float.TryParse(values[i], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value);
			item.amount.Add(value);
		}
	}

	protected override void LoadContent(string[] count, string[] lines)
	{
		for(int i=1;i<lines.Length;++i)
		{
			string[] values = lines[i].Split('\t');

            IAPData item = new IAPData();
            item.id = int.Parse(values[0]);
            item.name = values[1];
            item.description = values[2];
            item.iapID = values[3];
            item.type = ParseType(values[4]);
            ParseAmount(item,values[5]);
            // Only "0" marks a product as non-consumable; any other text in column 8 counts as
            // consumable.
            if(values[8] == "0")
            {
                item.consumable = false;
            }
            else
            {
                item.consumable = true;
            }
			// Types other than CurrencyPremium, None included, go to starterPacks.
			if(item.type== IAPType.CurrencyPremium)
			{
				normal.Add(item);
			}
			else
			{
				starterPacks.Add(item);
			}
		}
	}
	
	/// <summary>
	/// An out-of-range position yields an empty string.
	/// </summary>
	public string GetNormalProductID(int index)
	{
		if(index < 0 || index >= normal.Count)
		{
			return string.Empty;
		}
		return normal[index].iapID;
	}

	public int GetNormalIAPSCount()
	{
		return normal.Count;
	}

	public int GetStarterPackCount()
	{
		return starterPacks.Count;
	}

	public IAPData GetNormalIAP(int index)
	{
		if(index <0 || index >= normal.Count)
		{
			return null;
		}
		return normal[index];
	}

	/// <summary>
	/// The argument is compared with each pack's id field, not used as a list position. An
	/// unmatched id returns null.
	/// </summary>
	public IAPData GetStarterPackIAP(int index)
	{
		for(int i=0;i<starterPacks.Count;++i)
		{
			if(starterPacks[i].id == index)
			{
				return starterPacks[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Searches normal before starterPacks, so if both hold the same purchase id, the normal
	/// product is returned.
	/// </summary>
	public IAPData GetIAP(string id)
	{
		for(int i=0;i<normal.Count;++i)
		{
			if(normal[i].iapID == id)
			{
				return normal[i];
			}
		}

		for(int i=0;i<starterPacks.Count;++i)
		{
			if(starterPacks[i].iapID == id)
			{
				return starterPacks[i];
			}
		}

		return null;
	}

    /// <summary>
    /// Only starterPacks is searched, so every non-CurrencyPremium product counts.
    /// </summary>
    public bool IsStarterPack(string id)
    {
        for(int i=0;i<starterPacks.Count;++i)
        {
            if(starterPacks[i].iapID == id)
            {
                return true;
            }
        }
        return false;
    }
}
