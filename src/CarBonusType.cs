/// <summary>
/// None is 0, so an unset bonus reads as None.
/// </summary>
public enum CarBonusType {
    None,
    Performance,
    IdleGold,
    LongerSkillDuration,
    BonusCollectCurrency,
    GuildPoints,
    TournamentPerformance
}
