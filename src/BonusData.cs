/// <summary>
/// One bonus slot of a car. A struct: CarData sets its fields without creating it.
/// </summary>
public struct BonusData
{
    public CarBonusType type;
    public float value;
}
