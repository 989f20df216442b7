/// <summary>
/// Opponents beaten.
/// </summary>
public class NormalOpponentAchievment : AchievmentBase
{
    /// <summary>
    /// The base is given the NormalOpponent type; nothing else is set here.
    /// </summary>
    public NormalOpponentAchievment() : base(AchievmentType.NormalOpponent)
    {
    }

    /// <summary>
    /// The value is PlayerDataController's beaten-opponent count, unchanged.
    /// </summary>
    protected override BigNumber GetValue()
    {
        return PlayerDataController.DefeatedOpponents;
    }
}
