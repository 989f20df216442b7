/// <summary>
/// The value is the achievement id: the row block in the achievments table and the "Achievment"
/// prefs key suffix.
/// </summary>
public enum AchievmentType {
    Performance,
    CollectSoft,
    NormalOpponent,
    Tap,
    Skill,
    Cards,
    UniqueCard,
    Ascend,
    Nitro,
    GrandPrix,
    Trophy,
    Cars,
    Tournament
}
