/// <summary>
/// Highest performance (PR) ever reached.
/// </summary>
public class PerformanceAchievment : AchievmentBase
{
    public PerformanceAchievment() : base(AchievmentType.Performance)
    {
    }

    protected override BigNumber GetValue()
    {
        return PlayerGearScoreController.GearScoreAmountMax;
    }
}
