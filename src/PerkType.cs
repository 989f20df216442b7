/// <summary>
/// Perk kinds numbered from 1, so the default 0 matches no member.
/// </summary>
public enum PerkType {
    Soft = 1,
    CriticalNitro = 2,
    RandomBlueprint = 3,
    CarChange = 4,
    None = 5
}
