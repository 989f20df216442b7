/*
 * Per-level skill values: a BigNumber cost plus bonus, duration and cooldown floats.
 */
using UnityEngine;

[System.Serializable]
public struct SkillLevelData
{
    public BigNumber cost;
    public float bonus;
    public float duration;
    public float cooldown;
}
