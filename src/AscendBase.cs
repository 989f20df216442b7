/*
 * Snapshot of one ascend upgrade's level, next-level cost, and current and next bonuses, filled by
 * AscendManager.GetAscendBaseById.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AscendBase
{
    public int upgradeid;
    public int upgradelv;
    public BigNumber ascendUpgradeCost;
    public float currentBonus;
    public float currentSoftMultiplierBonus;
    public float nextBonus;
    public float nextSoftMultiplierBonus;
    public AscendType type;
}
