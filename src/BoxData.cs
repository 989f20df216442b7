/*
 * Holds the parameters of one box: its collect cost, how many cards it gives, and for each rarity
 * a chance, a guaranteed count and a maximum. These are filled from one table row that has already
 * been split.
 */
using System.Globalization;
using UnityEngine;

[System.Serializable]
public class BoxData
{
    public BigNumber collectCost;

    public int cardCount;

    public float normalChanse;
    public int normalGuarenteed;
    public int normalMax;

    public float rareChanse;
    public int rareGuarenteed;
    public int rareMax;

    public float epicChanse;
    public int epicGuarenteed;
    public int epicMax;

    public float legendaryChanse;
    public int legendaryGuarenteed;
    public int legendaryMax;

    public BoxData() {}

    /// <summary>
    /// Reads fragments 2 to 15 in a fixed order, three per rarity from normal to legendary. Chances
    /// are parsed with the invariant culture, so a '.' decimal separator works on any device
    /// locale.
    /// </summary>
    public void Load(string[] fragments)
    {
        collectCost = new BigNumber(fragments[2]);
        cardCount = int.Parse(fragments[3]);
        normalChanse = float.Parse(fragments[4], CultureInfo.InvariantCulture);
        normalGuarenteed = int.Parse(fragments[5]);
        normalMax = int.Parse(fragments[6]);
        rareChanse = float.Parse(fragments[7], CultureInfo.InvariantCulture);
        rareGuarenteed = int.Parse(fragments[8]);
        rareMax = int.Parse(fragments[9]);
        epicChanse = float.Parse(fragments[10], CultureInfo.InvariantCulture);
        epicGuarenteed = int.Parse(fragments[11]);
        epicMax = int.Parse(fragments[12]);
        legendaryChanse = float.Parse(fragments[13], CultureInfo.InvariantCulture);
        legendaryGuarenteed = int.Parse(fragments[14]);
        legendaryMax = int.Parse(fragments[15]);
    }
}
