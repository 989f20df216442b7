using System;

/// <summary>
/// One level of a basic upgrade, stored in BasicUpgradeDataSO. A struct: BasicUpgradeData fills
/// it without new.
/// </summary>
[Serializable]
public struct BasicUpgradeLevelData
{
    public BigNumber gearScore;
    public BigNumber totalCost;
}
