/// <summary>
/// None is 0; the value indexes the milestone icons.
/// </summary>
public enum BasicUpgradeSkillBonusType {
    None,
    Performance,
    AllPerformance,
    GoldDropped,
    CriticalNitroChance,
    CriticalNitroBonus
}
