/// <summary>
/// One level of an ascend upgrade. upgradeCost is a field because Load passes it as out.
/// </summary>
public class AscendUpgradeLevelData
{
    public int upgradeCost;
    public float bonusValue;
    public float bonusGold;
}
