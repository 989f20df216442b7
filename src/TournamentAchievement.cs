/// <summary>
/// Best tournament result kept by PlayerDataController.
/// </summary>
public class TournamentAchievement : AchievmentBase
{
    public TournamentAchievement() : base(AchievmentType.Tournament)
    {
    }

    protected override BigNumber GetValue()
    {
        return PlayerDataController.MaxTournament;
    }
}
