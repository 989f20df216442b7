/// <summary>
/// League reached, counted as PlayfabManager ranks friends: 50 races a league, MaxRace 120 gives 3.
/// </summary>
public class GrandPrixAchievment : AchievmentBase
{
    public GrandPrixAchievment() : base(AchievmentType.GrandPrix)
    {
    }

    protected override BigNumber GetValue()
    {
        return (PlayerDataController.MaxRace - 1) / 50 + 1;
    }
}
