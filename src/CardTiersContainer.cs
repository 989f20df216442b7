/*
 * Reads a price for each card rarity from the card tier table and returns it as a BigNumber.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardTiersContainer : ContentContainer
{
    private static CardTiersContainer instance;
    Dictionary<CardType, float> tier;

    private CardTiersContainer()
    {
        contentName = "card_tiers";
        tier = new Dictionary<CardType, float>();
    }

    public static CardTiersContainer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CardTiersContainer();
            }
            return instance;
        }
    }

    protected override void LoadContent(string[] count, string[] lines)
    {
        for (int lineId = 1; lineId < lines.Length; lineId++)
        {
            string[] line = lines[lineId].Split('\t');

            float price = float.Parse(line[2], System.Globalization.CultureInfo.InvariantCulture);

            // Column 1 names the rarity, with "Common" meaning CardType.Normal, and an
            // unrecognised name also falls to Normal. Dictionary.Add throws if two rows resolve to
            // the same type.
            CardType type = CardType.Normal;
            switch (line[1])
            {
                case "Common":
                    type = CardType.Normal;
                    break;
                case "Rare":
                    type = CardType.Rare;
                    break;
                case "Epic":
                    type = CardType.Epic;
                    break;
                case "Legendary":
                    type = CardType.Legendary;
                    break;
            }

            tier.Add(type, price);
        }
    }

    public BigNumber GetPrice(CardType type)
    {
        // The float is passed through its string form to build the BigNumber, and a rarity missing
        // from the table throws KeyNotFoundException.
        return new BigNumber(tier[type].ToString());
    }
}
