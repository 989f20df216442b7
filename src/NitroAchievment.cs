/// <summary>
/// Seconds driven on nitro, whole seconds only.
/// </summary>
public class NitroAchievment : AchievmentBase
{
    public NitroAchievment() : base(AchievmentType.Nitro)
    {
    }

    protected override BigNumber GetValue()
    {
        return (int)PlayerDataController.NitroTimeCount;
    }
}
