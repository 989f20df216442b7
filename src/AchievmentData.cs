/// <summary>
/// One level of an achievement. A struct: AchievmentLevels fills it without new.
/// </summary>
public struct AchievmentData
{
    public string description;
    public BigNumber amountReq;
    public BigNumber reward;
}
