/// <summary>
/// Highest cash balance ever held.
/// </summary>
public class CashAchievment : AchievmentBase
{
    public CashAchievment() : base(AchievmentType.CollectSoft)
    {
    }

    protected override BigNumber GetValue()
    {
        return PlayerAmountController.Instance.SoftAmountMax;
    }
}
