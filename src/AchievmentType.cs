/// <summary>
/// The value is the achievement id: the row block in the achievments table and the "Achievment"
/// prefs key suffix. GrandPrix is 3: AchievmentPaneController shows id 3 as a league title.
/// </summary>
public enum AchievmentType {
    Performance,
    CollectSoft,
    NormalOpponent,
    GrandPrix,
    Tap,
    Skill,
    Nitro,
    Ascend,
    Cards,
    UniqueCard,
    Trophy,
    Cars,
    Tournament
}
