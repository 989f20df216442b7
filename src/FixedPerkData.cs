/// <summary>
/// One row of fixed_perks. A struct: FixedPerksContainer fills it without new.
/// </summary>
public struct FixedPerkData
{
    public int perkId;
    public int amount;
}
