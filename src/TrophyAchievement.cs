/// <summary>
/// Trophies collected.
/// </summary>
public class TrophyAchievement : AchievmentBase
{
    public TrophyAchievement() : base(AchievmentType.Trophy)
    {
    }

    protected override BigNumber GetValue()
    {
        // Read anew from PlayerDataController at every call; nothing is cached in this class.
        return PlayerDataController.TrophyCount;
    }
}
