/// <summary>
/// The blueprint drop chances of one car row.
/// </summary>
public class BlueprintData
{
    public float adChance;
    public float dailyChance;
}
