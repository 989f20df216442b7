/*
 * Presents two starter packs side by side in one window. Its own IAP data holds, in amount[0] and
 * amount[1], indices of two starter-pack IAPs. SetBonuses resolves each one, picks the matching
 * child window for slot 0 or 1 by IAP type, copies the data in and lets the child fill its bonuses
 * and price. BuyUp and BuyDown then purchase the product of slot 0 or slot 1.
 */
using UnityEngine;

public class DoubleStarterPackController : StarterPackWindowController, IClose
{
    /// <summary>
    /// Allocated in Show and filled by SetBonuses; BuyUp and BuyDown read it, so they need a prior
    /// Show.
    /// </summary>
    private StarterPackWindowController[] starterPacks;

    public StarterPackControler controller;
    public MixedCollectStarterPackWindowController []mixedCollectStarterPackWindowController;
    public AscendMixedStarterPackWindowController[] ascendMixedStarterPackWindowController;

    public override void Show(int index)
    {
        // Must be created before base.Show, because base.Show calls SetBonuses, which writes into
        // this array.
        starterPacks = new StarterPackWindowController[2];
        base.Show(index);
    }

    public override void SetBonuses()
    {
        IAPData data1 = IAPContainer.Instance.GetStarterPackIAP((int)data.amount[0]);
        starterPacks[0] = SelestStarterPackWindow(data1,0);
        // The children are not opened through their own Show here, so data is assigned directly
        // and the id is passed to SetPrice explicitly rather than read from the child's iapID
        // field.
        starterPacks[0].data = data1;
        starterPacks[0].SetBonuses();
        starterPacks[0].SetPrice(data1.iapID);

        IAPData data2 = IAPContainer.Instance.GetStarterPackIAP((int)data.amount[1]);
        starterPacks[1] = SelestStarterPackWindow(data2,1);
        starterPacks[1].data = data2;
        starterPacks[1].SetBonuses();
        starterPacks[1].SetPrice(data2.iapID);
    }


    /// <summary>
    /// Uses the same connectivity and login gate as the base Buy, each failing step returning
    /// early, but buys slot 0's product.
    /// </summary>
    public void BuyUp()
    {
        if (!ConnectivityManager.Instance.IsInternetConnected())
        {
            GUIController.instance.noInternetPopup.Show();
            return;
        }

        if (!SocialMedia.IsLoggedToGoogle())
        {
            SocialMedia.LoginToGoogle();
            return;
        }
        if (IAPManager.instance != null)
        {
            IAPManager.instance.BuyProduct(starterPacks[0].data.iapID);
        }
    }

    /// <summary>
    /// Same gate as BuyUp, for slot 1's product.
    /// </summary>
    public void BuyDown()
    {
        if (!ConnectivityManager.Instance.IsInternetConnected())
        {
            GUIController.instance.noInternetPopup.Show();
            return;
        }

        if (!SocialMedia.IsLoggedToGoogle())
        {
            SocialMedia.LoginToGoogle();
            return;
        }
        if (IAPManager.instance != null)
        {
            IAPManager.instance.BuyProduct(starterPacks[1].data.iapID);
        }
    }

    /// <summary>
    /// The slot index picks which element of the child arrays is used, so each type needs two
    /// children, one per slot. Types other than MixedCollect and MixedAscend return null.
    /// </summary>
    private StarterPackWindowController SelestStarterPackWindow(IAPData data,int index)
    {
        StarterPackWindowController window = null;
        switch (data.type)
        {
            case IAPType.None:
                break;
            case IAPType.MixedCollect:
                window = mixedCollectStarterPackWindowController[index];
                window.headerImage.sprite = controller.premiumSprite;
                break;
            case IAPType.MixedAscend:
                window = ascendMixedStarterPackWindowController[index];
                window.headerImage.sprite = controller.ascendSprite;
                break;
        }
        return window;
    }
	
	protected override void SetTitle()
	{
		// Any id other than the two double pack ids falls through to the ascend title.
		if(data.iapID == "double_pack_1")
		{
			title.text = MIVEFEN.Localization.LocalizationManager.GetText("pack_collect3_title");
		}
		else if(data.iapID == "double_pack_2")
		{
			title.text = MIVEFEN.Localization.LocalizationManager.GetText("pack_collect4_title");
		}
		else
		{
			title.text = MIVEFEN.Localization.LocalizationManager.GetText("pack_ascend2_title");
		}
	}
}
