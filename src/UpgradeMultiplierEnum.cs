/// <summary>
/// Upgrade batch sizes whose values equal their multiplier; max is 1000.
/// </summary>
public enum UpgradeMultiplierEnum {
    x1 = 1,
    x10 = 10,
    x50 = 50,
    x100 = 100,
    max = 1000
}
