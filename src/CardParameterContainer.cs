/*
 * Reads the card parameter table, one row per card level, into per-rarity needed counts, card
 * counts and bonuses, and works out each rarity's maximum level. Lookups take a 1-based level and
 * return 0 outside the loaded rows. GetMaxLevel reads maxLevels, which LoadContent fills, so the
 * table must be loaded first.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class CardParameterData
{
    public int normalNeeded;
    public int normalCount;
    public float normalBonus;

    public int rareNeeded;
    public int rareCount;
    public float rareBonus;

    public int epiclNeeded;
    public int epicCount;
    public float epicBonus;

    public int legendaryNeeded;
    public int legendaryCount;
    public float legendaryBonus;

    public CardParameterData() {}
}

public class CardParameterContainer : ContentContainer
{
    private static CardParameterContainer instance;
    private List<CardParameterData> levels;
    private Dictionary<CardType, int> maxLevels;

    private CardParameterContainer()
    {
        contentName = "card_parameters";
        levels = new List<CardParameterData>();
        maxLevels = new Dictionary<CardType, int>();
    }

    public static CardParameterContainer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CardParameterContainer();
            }
            return instance;
        }
    }

    protected override void LoadContent(string[] count, string[] lines)
    {
        // Normal and Rare can reach every level, so their maximum is the number of data rows;
        // lines[0] is the header.
        maxLevels.Add(CardType.Normal, lines.Length - 1);
        maxLevels.Add(CardType.Rare, lines.Length - 1);

        for (int lineId = 1; lineId < lines.Length; lineId++)
        {
            string[] line = lines[lineId].Split('\t');

            CardParameterData data = new CardParameterData();
            // Columns 2 to 13 hold the needed count, card count and bonus for each rarity from
            // normal to legendary. Columns 0 and 1 are not read.
            data.normalNeeded = int.Parse(line[2]);
            data.normalCount = int.Parse(line[3]);
            data.normalBonus = float.Parse(line[4], CultureInfo.InvariantCulture);

            data.rareNeeded = int.Parse(line[5]);
            data.rareCount = int.Parse(line[6]);
            data.rareBonus = float.Parse(line[7], CultureInfo.InvariantCulture);

            data.epiclNeeded = int.Parse(line[8]);
            data.epicCount = int.Parse(line[9]);
            data.epicBonus = float.Parse(line[10], CultureInfo.InvariantCulture);

            data.legendaryNeeded = int.Parse(line[11]);
            data.legendaryCount = int.Parse(line[12]);
            data.legendaryBonus = float.Parse(line[13], CultureInfo.InvariantCulture);

            if (data.epicCount == 0 && !maxLevels.ContainsKey(CardType.Epic))
            {
                maxLevels.Add(CardType.Epic, lineId - 1);
            }
            if (data.legendaryCount == 0 && !maxLevels.ContainsKey(CardType.Legendary))
            {
                maxLevels.Add(CardType.Legendary, lineId - 1);
            }

            levels.Add(data);
        }
    }

    public int GetMaxLevel(CardType type)
    {
        // The dictionary indexer throws KeyNotFoundException for a rarity with no entry.
        return maxLevels[type];
    }

    public int CardsNeeded(CardType type, int level)
    {
        int count = 0;
        // Level N reads levels[N - 1]. Level 0, negatives and levels past the last row return 0,
        // and GetCardsOnLevel and GetBonus use the same bounds.
        if (level > levels.Count || level < 1)
            return count;

        // A CardType outside these four cases also returns 0.
        switch (type)
        {
            case CardType.Normal:
                count = levels[level - 1].normalNeeded;
                break;
            case CardType.Rare:
                count = levels[level - 1].rareNeeded;
                break;
            case CardType.Epic:
                count = levels[level - 1].epiclNeeded;
                break;
            case CardType.Legendary:
                count = levels[level - 1].legendaryNeeded;
                break;
        }
        return count;
    }

    public int GetCardsOnLevel(CardType type, int level)
    {
        int count = 0;
        if (level > levels.Count || level < 1)
            return count;

        switch (type)
        {
            case CardType.Normal:
                count = levels[level - 1].normalCount;
                break;
            case CardType.Rare:
                count = levels[level - 1].rareCount;
                break;
            case CardType.Epic:
                count = levels[level - 1].epicCount;
                break;
            case CardType.Legendary:
                count = levels[level - 1].legendaryCount;
                break;
        }
        return count;
    }

    public float GetBonus(CardType type, int level)
    {
        float bonus = 0f;
        if (level > levels.Count || level < 1)
            return bonus;

        switch (type)
        {
            case CardType.Normal:
                bonus = levels[level - 1].normalBonus;
                break;
            case CardType.Rare:
                bonus = levels[level - 1].rareBonus;
                break;
            case CardType.Epic:
                bonus = levels[level - 1].epicBonus;
                break;
            case CardType.Legendary:
                bonus = levels[level - 1].legendaryBonus;
                break;
        }
        return bonus;
    }
}
