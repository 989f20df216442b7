/*
 * Serializable record of one skill level: its required level, cost, bonus amount and bonus type.
 */
using System;

[Serializable]
public class BasicUpgradeSkillData
{
    public int reqLevel;
    public BigNumber cost;
    public float bonus;
    public BasicUpgradeSkillBonusType type;
}
