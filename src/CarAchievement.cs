/// <summary>
/// Cars unlocked.
/// </summary>
public class CarAchievement : AchievmentBase
{
    /// <summary>
    /// The Cars value becomes the id the base uses to look up this achievement's level and
    /// requirement.
    /// </summary>
    public CarAchievement() : base(AchievmentType.Cars)
    {
    }

    protected override BigNumber GetValue()
    {
        return CarManager.Instance.GetUnlockCarsCount();
    }
}
