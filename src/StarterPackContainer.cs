/*
 * Loads the display conditions for each starter pack from "starterpack_conditions" and serves them
 * by row position or by purchase id. Several time columns are multiplied by timeMultiplier as they
 * are parsed.
 */
using System.Collections.Generic;

public class StarterPackContainer : ContentContainer
{
    /// <summary>
    /// A cell of 5 in a scaled column stores 300.
    /// </summary>
    private const int timeMultiplier = 60;
    private static StarterPackContainer instance;
    List<StarterPackData> starterPacks;

    StarterPackContainer() : base()
	{
		contentName = "starterpack_conditions";
        starterPacks = new List<StarterPackData>();
	}

	public static StarterPackContainer Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new StarterPackContainer();
			}
			return instance;
		}
	}

	protected override void LoadContent(string[] count, string[] lines)
	{
		for(int i=1;i<lines.Length;++i)
		{
			string[] values = lines[i].Split('\t');
            StarterPackData data = new StarterPackData();
            data.iapID = values[1];
            // Only the active, session, ascend and after-purchase/after-show times are scaled. The
            // counts, thresholds and lastTime columns are stored as written.
            data.activeTime = int.Parse(values[2]) * timeMultiplier;
            data.sessionNumber = int.Parse(values[3]);
            data.sessionTime = int.Parse(values[4]) * timeMultiplier;
            data.ascendNumber = int.Parse(values[5]);
            data.ascendTime = int.Parse(values[6]) * timeMultiplier;
            data.premiumTreshold = int.Parse(values[7]);
            data.collectTreshold = int.Parse(values[8]);
            data.lastTimePremium = int.Parse(values[9]);
            data.lastTimeCollect = int.Parse(values[10]);
            data.timeAfterPurchase = int.Parse(values[11]) * timeMultiplier;
            data.timeAfterPurchaseStarterPack = int.Parse(values[12]) * timeMultiplier;
            data.timeAfterShowStarterPack = int.Parse(values[13]) * timeMultiplier;
            starterPacks.Add(data);
		}
	}

    public int GetStarterPacksCount()
    {
        return starterPacks.Count;
    }

    public int GetStarterPackIndex(string packName)
    {
        // List.FindIndex returns -1 when no pack has this purchase id.
        return starterPacks.FindIndex(p => p.iapID == packName);
    }

    /// <summary>
    /// An out-of-range index yields null.
    /// </summary>
    public StarterPackData GetStarterPack(int index)
    {
        if(index < 0 || index >= starterPacks.Count)
        {
            return null;
        }
        return starterPacks[index];
    }
}
