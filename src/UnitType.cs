/// <summary>
/// Unit kinds for amounts: soft, gear score, ascend, premium and collect.
/// </summary>
public enum UnitType {
    Soft,
    GearScore,
    Ascend,
    Premium,
    Collect
}
