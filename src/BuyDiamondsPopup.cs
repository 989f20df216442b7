/*
 * Offers diamond packs sized to a shortfall. Show picks a normal pack tier from the diamonds
 * needed and fills one card with it, and always fills the second card with the largest pack, tier
 * 4. Close undoes the back-queue entry and blur that Show adds.
 */
using MIVEFEN.Localization;
using UnityEngine;

public class BuyDiamondsPopup : MonoBehaviour, IClose
{
    public IAPItem iapSmall;
    public IAPItem iapBig;

    public void Show(float requiredDiamonds)
    {
        GUIController.instance.AddToBackQueue(gameObject);
        gameObject.SetActive(true);

        GameController.Instance.addBlurOnWindow();

        //Which package bundle show at start
        int iapToShow = -1;

        // Tiers by amount needed: below 200 is 0, below 500 is 1, below 1200 is 2, below 3200 is
        // 3, otherwise 4. For example, 650 gives tier 2, titled premium_pack3_title. At 3200 or
        // more, both cards show the same pack.
        if (requiredDiamonds < 200)
        {
            iapToShow = 0;
        }
        else if (requiredDiamonds < 500)
        {
            iapToShow = 1;
        }
        else if (requiredDiamonds < 1200)
        {
            iapToShow = 2;
        }
        else if (requiredDiamonds < 3200)
        {
            iapToShow = 3;
        }
        else
        {
            iapToShow = 4;
        }

        //Fill data for normal package
        IAPData iapData = IAPContainer.Instance.GetNormalIAP(iapToShow);
        iapSmall.iapID = iapToShow;

        //Name
        iapSmall.iapName.localizationId = string.Format("premium_pack{0}_title", iapToShow + 1);
        iapSmall.iapName.Refresh();

        //desc
        string desc = LocalizationManager.GetText(iapData.description);
        desc = string.Format(desc, iapData.amount[0]);
        iapSmall.value.SetText(desc, IconIndex.Premium);
        // Without an IAPManager instance, the price text is left unchanged.
        if (IAPManager.instance != null)
        {
            iapSmall.cost.SetText(IAPManager.instance.GetPrice(IAPContainer.Instance.GetNormalProductID(iapSmall.iapID)));
        }

        // The tier indexes diamondPackIcons, so that array needs at least five entries.
        iapSmall.icon.sprite = SpriteHolder.instance.diamondPackIcons[iapToShow];

        //Fill data for extra package
        iapData = IAPContainer.Instance.GetNormalIAP(4);
        iapBig.iapID = 4;

        //Name
        iapBig.iapName.localizationId = string.Format("premium_pack5_title");
        iapBig.iapName.Refresh();

        //Desc
        desc = LocalizationManager.GetText(iapData.description);
        desc = string.Format(desc, iapData.amount[0]);
        iapBig.value.SetText(desc, IconIndex.Premium);
        if (IAPManager.instance != null)
        {
            iapBig.cost.SetText(IAPManager.instance.GetPrice(IAPContainer.Instance.GetNormalProductID(iapBig.iapID)));
        }

        iapBig.icon.sprite = SpriteHolder.instance.diamondPackIcons[4];
    }

    public void Close()
    {
        gameObject.SetActive(false);
        GUIController.instance.RemoveFromBakcQueue();
        GameController.Instance.removeBlurOnWindow();
    }
}
