/// <summary>
/// One row of ascend_parameters: the price of the next new crew member by owned count.
/// </summary>
public class AscendCostData
{
    public int upgradeCount;
    public int upgradeCost;
    public int rerollPremiumCost;
}
