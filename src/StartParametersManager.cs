/*
 * Static facade over start-up tuning values. Starting currency amounts, gear shift rates, critical
 * nitro settings and tournament ascend multipliers come from StartParametersContainer, and
 * per-gear values come from CarGearsContainer. Init loads only the start parameter container; gear
 * lookups go through CarGearsContainer's own instance. Most methods pass values through unchanged,
 * and only the critical nitro chance combines base, ascend and skill bonuses.
 */
using UnityEngine;

public class StartParametersManager : StartParametersContainer
{
    public static void Init()
    {
        StartParametersContainer.GetInstance.Load();
    }

    public static BigNumber GetStartSoftCurrency()
    {
        return StartParametersContainer.GetStartSoftCurrencyData();
    }

    public static BigNumber GetStartPremiumCurrency()
    {
        return StartParametersContainer.GetStartPremiumCurrencyData();
    }

    public static BigNumber GetStartAscendCurrency()
    {
        return StartParametersContainer.GetStartAscendCurrencyData();
    }

    public static BigNumber GetStartCollectCurrency()
    {
        return StartParametersContainer.GetStartCollectCurrencyData();
    }


    public static float GetGearChangeUpPerTap()
    {
        return StartParametersContainer.GetGearChangeUpPerTapData();
    }

    public static float GetGearChangeDownPerSecond()
    {
        return StartParametersContainer.GetGearChangeDownPerSecondData();
    }

    public static float GetCriticalNitroChance()
    {
        // The ascend bonus is scaled by 100 and added to the base. A base of 5 with an ascend
        // bonus of 0.02 gives 7, and an active Skill_3 with bonus 3 raises it to 10.
        float res = StartParametersContainer.CriticalNitroChance() + 100f * AscendManager.GetAscendBonusByType(AscendType.CritChance);
        // This overload checks only the paid activation flag, so an ad-only activation of Skill_3
        // adds nothing.
        if (SkillsManager.GetSkillActive(SkillID.Skill_3))
            res += SkillsManager.GetSkillBonus(SkillID.Skill_3);

        return res;
    }

    public static float GetCriticalNitroValue()
    {
        return StartParametersContainer.GetCriticalNitroValueData();
    }

    public static float GetCriticalNitroValueLossPerSecond()
    {
        return StartParametersContainer.GetCriticalNitroValueLossPerSecondData();
    }

    public static float GetCriticalNitroValueMax()
    {
        return StartParametersContainer.GetCriticalNitroValueMaxData();
    }

    public static float ChanceForGoldForOpponentMultiplier()
    {
        return StartParametersContainer.ChanceForGoldForOpponentMultiplierData();
    }

    public static float GetGearPercentRequire(int gear)
    {
        // The gear index is passed through unchanged.
        return CarGearsContainer.GetInstance.GetGearPercentRequaire(gear);
    }

    public static float GetGearSpeedMultiplier(int gear)
    {
        return CarGearsContainer.GetInstance.GetGearSpeedMultiplier(gear);
    }

    public static float GetLastGearMultiplier()
    {
        return CarGearsContainer.GetInstance.GetLastGearMultiplier();
    }

    public static float TournamentAscendMultiplier()
    {
        return StartParametersContainer.TournamentAscendMultiplierData();
    }

    public static float GrandPrixAscendMultiplier()
    {
        return StartParametersContainer.GrandPrixAscendMultiplierData();
    }
}
