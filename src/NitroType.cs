/// <summary>
/// Two nitro kinds: critical (0) and skill (1).
/// </summary>
public enum NitroType {
    criticalNitro,
    skillNitro
}
