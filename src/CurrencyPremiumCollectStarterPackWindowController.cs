/*
 * Displays a pack of premium units from amount[0], collect units from amount[1] and a fixed perk
 * chosen by the one-based index in amount[2], titled by which of three currency pack ids it is.
 */
using UnityEngine;

public class CurrencyPremiumCollectStarterPackWindowController : StarterPackWindowController, IClose
{
    public override void Show(int index)
    {
        base.Show(index);
        // base.Show has already called SetBonuses once; this fills the same views again from the
        // same data.
        SetBonuses();
    }

    public override void Close()
    {
        base.Close();
    }

    public override void SetBonuses()
    {
        bonuses[0].Init(UnitType.Premium, data.amount[0]);
        bonuses[1].Init(UnitType.Collect, data.amount[1]);
        FixedPerkData perk = FixedPerksContainer.Instance.GetFixedPerk((int)(data.amount[2] - 1));
        perksBonuses.Init((PerkType)perk.perkId, perk.amount);
    }
	
	
	 protected override void SetTitle()
	{
		 // SetTitle runs at the end of Show, so this localized sprite replaces the premiumSprite
		 // that StarterPackControler assigns before Show.
		 headerImage.sprite = SpriteHolder.instance.GetLocalizedSprite(LanguageSpriteType.CollectPack);
		// The checks are independent ifs; an id outside the three leaves the title unchanged.
		if(data.iapID == "currency_pack_1")
		{
			title.text = MIVEFEN.Localization.LocalizationManager.GetText("pack_hard1_title");
		}
		if(data.iapID == "currency_pack_2")
		{
			title.text = MIVEFEN.Localization.LocalizationManager.GetText("pack_hard2_title");
		}
		if(data.iapID == "currency_pack_3")
		{
			title.text = MIVEFEN.Localization.LocalizationManager.GetText("pack_hard3_title");
		}
	}
}
