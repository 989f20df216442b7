/// <summary>
/// Game mode, with Null (0) as the value of any unset field.
/// </summary>
public enum GameModeEnum {
    Null, //0
    Normal, //1
    Farming //2
}
