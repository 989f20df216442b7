/*
 * Tracks each skill's upgrade level and activation flags in a static list indexed by skill ID,
 * filled by Init from per-skill player prefs keys. OwnedSkill is a struct, so every change reads
 * an entry, edits that copy and writes it back into the list. Reported levels add a Legendary card
 * bonus to the purchased level, and stat lookups turn a level into a zero-based index into
 * SkillsDataContainer's tables. UpgradeSkill spends soft currency, raises the level and persists
 * it. Listeners hear about upgrades through UpgradeAction and about activation changes through
 * ActivateSkillAction. Init must run before any indexed access.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-skill runtime state. Only the level is read from prefs; the three flags exist only in
/// memory.
/// </summary>
public struct OwnedSkill
{
    public int level;
    public bool isActive;
    public bool isAdActive;
    public bool canRun;

    public OwnedSkill(int level, bool active, bool adActive, bool canRun)
    {
        this.level = level;
        isActive = active;
        isAdActive = adActive;
        this.canRun = canRun;
    }
}

public class SkillsManager
{
    /// <summary>
    /// Entry i belongs to skill ID i and to the prefs key Skill_i_lv.
    /// </summary>
    private static List<OwnedSkill> ownedSkillsLevel;

    public static event System.Action UpgradeAction;
    public static event System.Action ActivateSkillAction;

    public static void Init() 
    {
        // Each Init replaces the whole list, which drops any activation flags set earlier.
        ownedSkillsLevel = new List<OwnedSkill>();
        SkillsDataContainer.Instance.Load();

        LoadOwnedSkills();
        if (UpgradeAction != null)
            UpgradeAction.Invoke();
    }

    private static void LoadOwnedSkills() 
    {
        for (int i = 0; i < SkillsDataContainer.Instance.GetSkillsCount(); i++) 
        {
            int lv = PlayerPrefsController.GetInt("Skill_" + i + "_lv", 0);
            // New entries start inactive and not ad-activated, with canRun true.
            ownedSkillsLevel.Add(new OwnedSkill(lv, false, false, true));
        }
    }

    public static bool GetSkillCanRun(int skillId)
    {
        return ownedSkillsLevel[skillId].canRun;
    }

    public static bool GetSkillCanRun(SkillID skillId)
    {
        return ownedSkillsLevel[(int)skillId].canRun;
    }

    public static void ActiveAdSkill(int skillId, bool active)
    {
        // Editing the local struct alone would change nothing; the write-back on the next line is
        // what stores the change.
        OwnedSkill skill = ownedSkillsLevel[skillId];
        skill.isAdActive = active;
        ownedSkillsLevel[skillId] = skill;

        if (ActivateSkillAction != null)
            ActivateSkillAction.Invoke();
    }

    /// <summary>
    /// Sets the paid activation flag and canRun together in a single write-back.
    /// </summary>
    public static void ActiveSkill(int skillId, bool active, bool canRun)
    {
        OwnedSkill skill = ownedSkillsLevel[skillId];
        skill.isActive = active;
        skill.canRun = canRun;
        ownedSkillsLevel[skillId] = skill;

        if (ActivateSkillAction != null)
            ActivateSkillAction.Invoke();
    }
    public static void ActiveSkill(SkillID skillId, bool active, bool canRun)
    {
        OwnedSkill skill = ownedSkillsLevel[(int)skillId];
        skill.isActive = active;
        skill.canRun = canRun;
        ownedSkillsLevel[(int)skillId] = skill;

        if (ActivateSkillAction != null)
            ActivateSkillAction.Invoke();
    }

    public static bool GetSkillActive(int skillId)
    {
        return ownedSkillsLevel[skillId].isActive;
    }

    public static bool GetSkillActive(SkillID skillId)
    {
        return ownedSkillsLevel[(int)skillId].isActive;
    }

    public static bool GetSkillAdActive(SkillID skillId)
    {
        return ownedSkillsLevel[(int)skillId].isAdActive;
    }

    /// <summary>
    /// Normal checks only the paid flag, Ad only the ad flag, and any other method accepts either.
    /// </summary>
    public static bool GetSkillActive(SkillID skillId, SkillActivationMethod method)
    {
        OwnedSkill skill = ownedSkillsLevel[(int)skillId];

        if (method == SkillActivationMethod.Normal)
            return skill.isActive;
        else if (method == SkillActivationMethod.Ad)
            return skill.isAdActive;
        else
            return skill.isActive || skill.isAdActive;
    }

    public static int GetSkillLv(int skillId)
    {
        // Out-of-range IDs report level 0 instead of throwing.
        if (skillId >= ownedSkillsLevel.Count || skillId < 0)
        {
            return 0;
        }

        int level = ownedSkillsLevel[skillId].level;
        // Adds the Legendary card bonus for this skill to the purchased level, so the reported
        // level can exceed what is saved in prefs.
        level += (int)CardManager.Instance.GetBonus(CardType.Legendary, skillId);
        return level;
    }

    public static void SetSkillLv(int skillId, int lv)
    {
        PlayerPrefsController.SetInt("Skill_" + skillId + "_lv", lv);
    }

    public static BigNumber GetSkillUpgradeCost(int skillId)
    {
        // get upgrade lv by playerprefs
        int skillLvPrefs = GetSkillLv(skillId) - CardManager.Instance.GetLevel(CardType.Legendary, skillId);
        // The stored level goes straight in as the index, so at stored level 2 the cost comes from
        // index 2. That is the same entry GetSkillCost(id, 3) reads.
        return SkillsDataContainer.Instance.GetSkillCost(skillId, skillLvPrefs);
    }

    public static BigNumber GetSkillCost(int skillId, int upgradelv)
    {
        // Level-based overloads shift to zero-based indexes, so level 1 reads index 0.
        return SkillsDataContainer.Instance.GetSkillCost(skillId, upgradelv - 1);
    }

    public static float GetSkillDuration(int skillId)
    {
        // Uses the combined level, card bonus included.
        return SkillsDataContainer.Instance.GetSkillDuration(skillId, GetSkillLv(skillId) - 1);
    }

    public static float GetSkillDuration(int skillId, int upgradelv)
    {
        return SkillsDataContainer.Instance.GetSkillDuration(skillId, upgradelv - 1);
    }

    public static float GetSkillCooldown(int skillId)
    {
        return SkillsDataContainer.Instance.GetSkillCooldown(skillId, GetSkillLv(skillId) - 1);
    }

    public static float GetSkillCooldown(int skillId, int upgradelv)
    {
        return SkillsDataContainer.Instance.GetSkillCooldown(skillId, upgradelv - 1);
    }

    public static float GetSkillBonus(int skillId)
    {
        return SkillsDataContainer.Instance.GetSkillBonus(skillId, GetSkillLv(skillId) - 1);
    }

    public static float GetSkillBonus(int skillId, int level)
    {
        return SkillsDataContainer.Instance.GetSkillBonus(skillId, level - 1);
    }

    public static float GetSkillBonus(SkillID skillId)
    {
        return SkillsDataContainer.Instance.GetSkillBonus((int)skillId, GetSkillLv((int)skillId) - 1);
    }

    public static float GetSkillBonusForNextLevel(int skillId)
    {
        // Passing the current level unshifted reads the next level's entry. Level 3 reads index 3,
        // the level-4 bonus.
        return SkillsDataContainer.Instance.GetSkillBonus(skillId, GetSkillLv(skillId));
    }

    public static float GetSkillBonusForNextLevel(SkillID skillId)
    {
        return SkillsDataContainer.Instance.GetSkillBonus((int)skillId, GetSkillLv((int)skillId));
    }

    public static float Skill_BoostValueUpgradeIncrease(int id)
    {
        int level = 0;
        level = GetSkillLv(id);

        // Level 0 returns the first level's bonus. Level 3 returns bonus(index 3) minus
        // bonus(index 2), the gain from the next upgrade. Level 35 returns 0.
        if (level == 0)
        {
            return SkillsDataContainer.Instance.GetSkillBonus(id, 0);
        }
        else if (level == 35)
        {
            return 0;
        }
        else
        {
            return SkillsDataContainer.Instance.GetSkillBonus(id, level) - SkillsDataContainer.Instance.GetSkillBonus(id, level - 1);
        }
    }

    public static bool CanUpgradeSkillBySoft(int skillId)
    {
        // Compares against the full cost, while UpgradeSkill deducts the floor-rounded value.
        return PlayerAmountController.Instance.SoftAmount >= GetSkillUpgradeCost(skillId);
    }

    public static bool CanUpgradeSkillBecauseOfSkillLv(int skillId)
    {
        // The strict comparison lets the stored level reach the maximum. With a maximum of 35,
        // stored level 34 can upgrade and 35 cannot.
        return SkillsDataContainer.Instance.GetMaxUpgradeLv() > (GetSkillLv(skillId) - CardManager.Instance.GetLevel(CardType.Legendary, skillId)); // skill and card levels
    }

    public static bool UpgradeSkill(int skillId)
    {
        if (CanUpgradeSkillBySoft(skillId) && CanUpgradeSkillBecauseOfSkillLv(skillId))
        {
            // The cost is read before the level changes, because it depends on the current level.
            BigNumber upgradeCost = GetSkillUpgradeCost(skillId);

            OwnedSkill skill = ownedSkillsLevel[skillId];
            skill.level++;
            ownedSkillsLevel[skillId] = skill;

            // set skill lv to prefs
            SetSkillLv(skillId, GetSkillLv(skillId) - CardManager.Instance.GetLevel(CardType.Legendary, skillId));

            // apply costs
            PlayerAmountController.Instance.forceUpdate = true;
            // Deducts the floor-rounded cost, and the same value is then submitted to the
            // tournament under the soft key with Add type.
            PlayerAmountController.Instance.SoftAmount -= upgradeCost.FloorRoundedValue();

            // set tournament key
            TournamentManager.SubmitTournamentValue(upgradeCost.FloorRoundedValue(), TournamentManager.softKey, TournamentManager.SubmitType.Add);


            if (UpgradeAction != null)
                UpgradeAction.Invoke();

            return true;
        }

        // Returns false with no level, currency or event change when either check fails.
        return false;
    }

    public static void ResetSkills()
    {
        for (int i = 0; i < SkillsDataContainer.Instance.GetSkillsCount(); i++)
        {
            // Writes only to prefs. The in-memory list keeps its old levels until Init runs again.
            SetSkillLv(i, 0);
        }
    }

}
