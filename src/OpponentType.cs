/// <summary>
/// Opponent category, either Normal (0) or Boss (1).
/// </summary>
public enum OpponentType {
    Normal,
    Boss
}
