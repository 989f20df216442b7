/// <summary>
/// Tutorial topics, with None last (7) rather than the default 0.
/// </summary>
public enum TutorialType {
    Basic,
    Upgrade,
    Skills,
    Ascending,
    Cards,
    Cars,
    BossLose,
    None
}
