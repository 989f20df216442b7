/*
 * Describes one in-app purchase and grants its contents to the player. AddReward picks a grant
 * routine by type. Each routine reads the amount list by position and adds to the player's
 * currency totals, perk counts and car ownership through their singleton managers. A double pack
 * resolves two starter packs to their own purchase entries and grants each in turn.
 */
using System.Collections.Generic;


public class IAPData
{
    public int id;
    public string name;
    public string description;
    public string iapID;
    public IAPType type;
    public bool consumable;
    /// <summary>
    /// Values are positional and their meaning depends on type: for CurrencyPremiumCollect, index 0
    /// is premium, 1 is collect and 2 is a 1-based fixed perk id. The list must be long enough for
    /// the chosen type, or indexing throws.
    /// </summary>
    public List<float> amount;

    public IAPData()
    {
        id = 0;
        name = string.Empty;
        description = string.Empty;
        iapID = string.Empty;
        type = IAPType.None;
        consumable = false;
        amount = new List<float>();
    }
    /// <summary>
    /// Takes a 0-based fixed perk index and adds that perk's configured amount to its perk type.
    /// </summary>
    private void AddFixedPerk(int id)
    {
        FixedPerkData data = FixedPerksContainer.Instance.GetFixedPerk(id);
        PerkManager.Instance.Add((PerkType)data.perkId, data.amount);
    }
    private void AddCurrencyPremium()
    {
        BigNumber premiumCurrency = (BigNumber)amount[0];
        PlayerAmountController.Instance.PremiumAmount += premiumCurrency;
    }
    private void AddCurrencyPremiumCollect()
    {
        BigNumber premiumCurrency = (BigNumber)amount[0];
        PlayerAmountController.Instance.PremiumAmount += premiumCurrency;
        BigNumber collectCurrency = (BigNumber)amount[1];
        PlayerAmountController.Instance.CollectAmount += collectCurrency;
        // Perk ids are stored 1-based as floats, so a stored 3 becomes index 2; the cast
        // truncates, so 3.9 also gives 2.
        AddFixedPerk((int)amount[2] - 1);
    }
    private void AddMixedCar()
    {
        BigNumber premiumCurrency = (BigNumber)amount[0];
        PlayerAmountController.Instance.PremiumAmount += premiumCurrency;
        AddFixedPerk((int)amount[1] - 1);
        int carId = (int)amount[2];
        // Grants the number of blueprints reported missing for this car, then unlocks it and makes
        // it the current car.
        int count = CarManager.Instance.GetMissingBlueprints(carId);
        CarManager.Instance.AddBlueprints(carId, count);
        CarManager.Instance.UnlockCar(carId);
        CarManager.Instance.SetCurrentCar(carId);
    }
    private void AddMixedCollect()
    {
        BigNumber premiumCurrency = (BigNumber)amount[0];
        PlayerAmountController.Instance.PremiumAmount += premiumCurrency;
        BigNumber collectCurrency = (BigNumber)amount[1];
        PlayerAmountController.Instance.CollectAmount += collectCurrency;
        AddFixedPerk((int)amount[2] - 1);
    }
    private void AddMixedAscend()
    {
        BigNumber ascendCurrency = (BigNumber)amount[0];
        PlayerAmountController.Instance.AscendAmount += ascendCurrency;
        BigNumber premiumCurrency = (BigNumber)amount[1];
        PlayerAmountController.Instance.PremiumAmount += premiumCurrency;
        AddFixedPerk((int)amount[2] - 1);
    }
    private void AddMixedGuild()
    {
    }
    /// <summary>
    /// amount[0] and amount[1] are 1-based starter pack ids; the rewards come from each pack's own
    /// purchase entry, not from this one.
    /// </summary>
    private void AddDoublePack()
    {
        StarterPackData firstPack = StarterPackContainer.Instance.GetStarterPack((int)amount[0] - 1);
        IAPData firstIap = IAPContainer.Instance.GetIAP(firstPack.iapID);
        StarterPackData secondPack = StarterPackContainer.Instance.GetStarterPack((int)amount[1] - 1);
        IAPData secondIap = IAPContainer.Instance.GetIAP(secondPack.iapID);
        firstIap.AddReward();
        secondIap.AddReward();
    }

    /// <summary>
    /// None and MixedGuild grant nothing, and a type with no case here is ignored.
    /// </summary>
    public void AddReward()
    {
        switch (type)
        {
            case IAPType.CurrencyPremium:
                AddCurrencyPremium(); break;
            case IAPType.CurrencyPremiumCollect:
                AddCurrencyPremiumCollect(); break;
            case IAPType.MixedCar:
                AddMixedCar(); break;
            case IAPType.None:
                break;
            case IAPType.MixedCollect:
                AddMixedCollect(); break;
            case IAPType.MixedAscend:
                AddMixedAscend(); break;
            case IAPType.MixedGuild:
                AddMixedGuild(); break;
            case IAPType.DoublePack:
                AddDoublePack(); break;
        }
    }
}
