/// <summary>
/// A basic upgrade at a given level. A struct, so an unset one reads as not valid.
/// </summary>
public struct BasicUpgradeParameter
{
    public BasicUpgradeType basicUpgradeType;
    public int lv;
    public BigNumber totalCost;
    public BigNumber gearScore;
    public bool valid;
}
