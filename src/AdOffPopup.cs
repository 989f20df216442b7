/*
 * Offline-earnings popup. SetReward computes the cash from AddSoftFromOff when the popup opens.
 * Close grants that cash once, guarded by rewardAdd. A matching finished video adds 3 to the
 * collect amount plus the cash, on top of what Close later grants.
 */
using MIVEFEN.Ads;
using UnityEngine;

public class AdOffPopup : AdPopup, IClose
{

    public bool rewardAdd;
    public BigNumber rewardCash;

    public override void ShowAd()
    {
        // Set before base.ShowAd; AdPopup.Show clears it again the next time a popup opens.
        GameController.Instance.offlineAds = true;
        base.ShowAd();
    }

    /// <summary>
    /// Calls base.Close, which skips this class's Close override, so the cash added here is not
    /// added again.
    /// </summary>
    public void Collect()
    {
        PlayerAmountController.Instance.forceUpdate = true;
        PlayerAmountController.Instance.SoftAmount += rewardCash;
        base.Close();
    }

    public override void Close()
    {
        if (!rewardAdd)
        {
            PlayerAmountController.Instance.forceUpdate = true;
            PlayerAmountController.Instance.SoftAmount += rewardCash;
            rewardAdd = true;
        }
        
        base.Close();
    }

    protected override void SetReward()
    {
        rewardAdd = false;
        rewardCash = AddSoftFromOff.GetOfflineSoft();
        rewardText.SetText("+" + rewardCash.GetAmount());
    }

    protected override void RewardedVideoFinished(AdManager.RewardedVideoOffer watchedOfferType)
    {

        if (offerType == watchedOfferType)
        {
            PlayerAmountController.Instance.CollectAmount += 3;

            PlayerAmountController.Instance.forceUpdate = true;
            PlayerAmountController.Instance.SoftAmount += rewardCash;
        }
    }
}
