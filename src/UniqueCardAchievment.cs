/// <summary>
/// Different cards owned.
/// </summary>
public class UniqueCardAchievment : AchievmentBase
{
    public UniqueCardAchievment() : base(AchievmentType.UniqueCard)
    {
    }

    protected override BigNumber GetValue()
    {
        // Asks CardManager.Instance at each call; this class keeps no count of its own.
        return CardManager.Instance.GetUniqueCardsCount();
    }
}
