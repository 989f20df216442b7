/*
 * Fills a collect-themed pack window. Premium units come from amount[0] and collect units from
 * amount[1], with collect displayed first. A fixed perk comes from the one-based index in
 * amount[2].
 */
using UnityEngine;
using UnityEngine.UI;

public class MixedCollectStarterPackWindowController : StarterPackWindowController, IClose
{
    public override void SetBonuses()
    {
        headerImage.sprite = SpriteHolder.instance.GetLocalizedSprite(LanguageSpriteType.StarterPackCollect);
        bonuses[0].Init(UnitType.Collect, data.amount[1]);
        bonuses[1].Init(UnitType.Premium, data.amount[0]);
        FixedPerkData perk = FixedPerksContainer.Instance.GetFixedPerk((int)(data.amount[2] - 1));
        perksBonuses.Init((PerkType)perk.perkId, perk.amount);
    }
	
	
	public Text titleText;
	protected override void SetTitle()
	{
		// Ids outside the four collector packs, including an unset iapID, leave titleText
		// unchanged.
		switch (iapID)
		{
			case "collector_pack_1":
				titleText.text = "NORMAL";
				break;
			case "collector_pack_2":
				titleText.text = "ADVANCED";
				break;
			case "collector_pack_3":
				titleText.text = "EXPERT";
				break;
			case "collector_pack_4":
				titleText.text = "MASTER";
				break;
			default:
			break;
		}
	}
}
