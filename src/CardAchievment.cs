/// <summary>
/// Cards collected, duplicates included.
/// </summary>
public class CardAchievment : AchievmentBase
{
    public CardAchievment() : base(AchievmentType.Cards)
    {
    }

    protected override BigNumber GetValue()
    {
        return PlayerDataController.MaxCards;
    }
}
