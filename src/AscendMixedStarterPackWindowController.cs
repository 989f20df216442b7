/*
 * Fills an ascend-themed pack window. The up flag picks the tier label. The pack's amount array
 * supplies, in that order, ascend units, premium units and a one-based fixed perk index.
 */
using UnityEngine;
using UnityEngine.UI;

public class AscendMixedStarterPackWindowController : StarterPackWindowController, IClose
{
    public Text titleText;
    public bool up;

    public override void SetBonuses()
    {
        if (up)
        {
            titleText.text = "BASIC";
        }
        else
        {
            titleText.text = "EXPERIENCED";
        }
        headerImage.sprite = SpriteHolder.instance.GetLocalizedSprite(LanguageSpriteType.StarterPackAscend);
        bonuses[0].Init(UnitType.Ascend, data.amount[0]);
        bonuses[1].Init(UnitType.Premium, data.amount[1]);
        // A value of 3 in amount[2] reads fixed perk entry 2.
        FixedPerkData perk = FixedPerksContainer.Instance.GetFixedPerk((int)(data.amount[2] - 1));
        perksBonuses.Init((PerkType)perk.perkId, perk.amount);
    }
}
