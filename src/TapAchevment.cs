/// <summary>
/// Taps made.
/// </summary>
public class TapAchevment : AchievmentBase
{
    /// <summary>
    /// The base is given the Tap type, nothing else.
    /// </summary>
    public TapAchevment() : base(AchievmentType.Tap)
    {
    }

    /// <summary>
    /// Passes on PlayerDataController's tap count as it stands.
    /// </summary>
    protected override BigNumber GetValue()
    {
        return PlayerDataController.TapCount;
    }
}
