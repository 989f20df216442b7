/// <summary>
/// Turn direction; Right is 0, the default, and Left is 1.
/// </summary>
public enum TurnDirection {
    Right,
    Left
}
