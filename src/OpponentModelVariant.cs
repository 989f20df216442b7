/// <summary>
/// Opponent model variants: normal, special, and three boss contexts.
/// </summary>
public enum OpponentModelVariant {
    Normal,
    Special,
    BossStage,
    BossLeague,
    BossTournament
}
