/// <summary>
/// The look of one boss car. A struct: BossCarContainer fills it without new.
/// </summary>
public struct BossCarData
{
    public int modelIndex;
    public int decalIndex;
    public int colorIndex;
}
