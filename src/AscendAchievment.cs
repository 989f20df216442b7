/// <summary>
/// Ascends made.
/// </summary>
public class AscendAchievment : AchievmentBase
{
    /// <summary>
    /// The Ascend value becomes the id the base uses to look up level and requirement.
    /// </summary>
    public AscendAchievment() : base(AchievmentType.Ascend)
    {
    }

    protected override BigNumber GetValue()
    {
        return PlayerDataController.AscendsCount;
    }
}
