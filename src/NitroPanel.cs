/*
 * Runs the nitro gauge. nitroAmount (0 to 100) decides which gear multiplier applies;
 * nitroCritAmount is a critical boost that pins nitroAmount at 100 while it drains. NitroTapAction
 * rolls a crit chance on each tap and either adds crit nitro or raises nitroAmount by a step
 * capped below 100. Update drains both values, redraws the bar and needle, and toggles fire and
 * sound. Init builds seven gears from start parameters, lays out the dial, and starts a coroutine
 * that re-animates gears when the multiplier changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN.Localization;

public class NitroPanel : MonoBehaviour, IGuiControl
{
    public static NitroPanel instance;
    /// <summary>
    /// Gear gauge from 0 to 100, compared with each gear's percentRequire.
    /// </summary>
    public float nitroAmount;
    /// <summary>
    /// Critical boost; taps clamp it to GetCriticalNitroValueMax and Update drains it per second.
    /// </summary>
    public float nitroCritAmount;
    public List<CarGear> carGears;
    public GameObject nitroValueCenter;
    public GeometryImage nitroBar;
    public Text nitroText;
    public ArrowController arrowController;
    public NitroDevidersSeter nitroDevider;
    public Animation flareAnimation;
    public Animation nitroAnimation;

    public GameObject nitroParticle;

    public GameObject fire;
    public bool animationBlock = false;
    public CanvasGroup group;

    public GearAnimationController gearAnimationController;

    public AudioFade nitroSound;
    private bool soundActive;

    private void Awake()
    {
        instance = this;
    }

    private int gearCount;
    /// <summary>
    /// Alpha drops to 0 after 0.5 s; OnShow cancels that pending call, so a quick hide then show
    /// leaves the panel visible.
    /// </summary>
    public void OnHide()
    {
        Invoke("Hide", 0.5f);
    }

    private void Hide()
    {
        group.alpha = 0;
    }

    public void OnShow()
    {
        CancelInvoke("Hide");
        group.alpha = 1;
    }

    /// <summary>
    /// Gears 1 to 7 read their multiplier and threshold from start parameters. Until this runs
    /// carGears is null and the multiplier stays 1.
    /// </summary>
    public void Init()
    {

        carGears = new List<CarGear>();
        for (int i = 1; i <= 7; i++)
        {
            CarGear carGear = new CarGear();
            carGear.gear = i;
            carGear.nitroMultiplier = StartParametersManager.GetGearSpeedMultiplier(carGear.gear);
            carGear.percentRequire = StartParametersManager.GetGearPercentRequire(carGear.gear);
            carGears.Add(carGear);
        }
        fire.SetActive(false);
        soundActive = false;

        gearCount = carGears.Count;
        
        nitroDevider.SetDeviers(carGears);
        StartCoroutine("AnimateGears");
    }

    public void ChangeNitroParticleState(bool state)
    {
        nitroParticle.SetActive(state);
    }
    
    /// <summary>
    /// Last multiplier seen, so OnNitroMultChanged fires only when the value changes.
    /// </summary>
    float lastMultiplier = 1f;

    /// <summary>
    /// Polls once a frame and calls the gear animation only when the multiplier differs from the
    /// previous frame. The first frame always animates, since the loop starts from 0 and the
    /// multiplier is at least 1.
    /// </summary>
    IEnumerator AnimateGears()
    {
        float lastNitroMultipler = 0f;
        while (true)
        {
            float nitroScore = GetNitroGrearScoreMultiplier();

            if (lastNitroMultipler != nitroScore)
            {
                gearAnimationController.Animation(carGears, nitroScore, nitroDevider);
            }
            lastNitroMultipler = nitroScore;

            yield return null;
        }
    }
    /// <summary>
    /// Starts at -1 so the first Update always redraws the bar.
    /// </summary>
    float lastNitroPercent = -1f;
    private void Update()
    {
        // Bar fill is half the crit fraction. Crit 30 of a 60 max gives 0.5, so fill 0.25 and a
        // needle at 180 - 90 = 90 degrees; full crit gives fill 0.5 and needle 0.
        float currentPercent = nitroCritAmount / StartParametersManager.GetCriticalNitroValueMax();
        if (lastNitroPercent != currentPercent)
        {
            nitroBar.fillAmount = currentPercent * 0.5f;
            nitroValueCenter.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180 - 180 * currentPercent));
        }

        lastNitroPercent = currentPercent;

        arrowController.UpdateArrow(nitroAmount);
        
        SetFire();
        SetNitroSound();

        // Visuals above still update while the game is stopped; only the draining below is
        // skipped.
        if (GameController.Instance.GameStop)
            return;

        // While crit remains, nitroAmount is held at 100 and nitro time is counted. The last step
        // can take crit below zero, which ends it on the next frame. Only then does nitroAmount
        // decay, floored at 0.
        if (nitroCritAmount > 0)
        {
            nitroCritAmount -= StartParametersManager.GetCriticalNitroValueLossPerSecond() * Time.deltaTime;
            PlayerDataController.NitroTimeCount += Time.deltaTime;
            nitroAmount = 100;
        }
        else if (nitroAmount > 0)
        {
            nitroAmount -= StartParametersManager.GetGearChangeDownPerSecond() * Time.deltaTime;
            if (nitroAmount < 0)
                nitroAmount = 0;
        }

    }

    /// <summary>
    /// Plays the flare only when crit nitro is at or above its maximum.
    /// </summary>
    private void PlayeFlareAnimation()
    {
        if (nitroCritAmount >= StartParametersManager.GetCriticalNitroValueMax())
        {
            flareAnimation.Play();
        }
    }

    /// <summary>
    /// Fire shows while crit is positive, the menu is closed and animations aren't blocked. The
    /// activeSelf checks stop SetActive being called every frame.
    /// </summary>
    private void SetFire()
    {
        if (nitroCritAmount > 0 && !fire.activeSelf && !MenuPanel.instance.isShow && !animationBlock)
        {
            fire.SetActive(true);
        }
        else if (nitroCritAmount <= 0 || MenuPanel.instance.isShow || animationBlock)
        {
            if (fire.activeSelf)
            {
                fire.SetActive(false);
            }
        }
    }

    /// <summary>
    /// soundActive makes StartPlay and EndPlay each run once per crit period.
    /// </summary>
    private void SetNitroSound()
    {
        if (nitroCritAmount > 0 && !soundActive)
        {
            nitroSound.StartPlay();
            soundActive = true;
        }
        else if (nitroCritAmount <= 0 && soundActive)
        {
            soundActive = false;
            nitroSound.EndPlay();
        }
    }

    /// <summary>
    /// Returns a percent. Before the tutorial's BeatFirstOpponent step the chance is 0; at that
    /// step each call adds a tap, and only the fifth returns 100. Every other case uses the base
    /// chance plus the upgrade bonus.
    /// </summary>
    private float GetCriticNitroChance()
    {
        float chance = 0f;

        if (TutorialController.tutorialFinished)
        {
            chance = StartParametersManager.GetCriticalNitroChance() + BasicUpgradeSkillsManager.GetAllBonus(BasicUpgradeSkillBonusType.CriticalNitroChance);
        }
        else
        {
            TutorialStep step = TutorialController.GetStep();

            if (step < TutorialStep.BeatFirstOpponent)
            {
                chance = 0;
            }
            else if (step == TutorialStep.BeatFirstOpponent)
            {
                TutorialController.nitroTaps += 1;
                if (TutorialController.nitroTaps == 5)
                {
                    chance = 100f;
                }
                else
                {
                    chance = 0;
                }
            }
            else
            {
                chance = StartParametersManager.GetCriticalNitroChance() + BasicUpgradeSkillsManager.GetAllBonus(BasicUpgradeSkillBonusType.CriticalNitroChance);
            }
        }

        return chance;
    }

    /// <summary>
    /// Forces a crit with no roll, no clamp to the maximum, no boost count and no skill effects.
    /// </summary>
    public void NitroTapForce()
    {
        if (!nitroAnimation.isPlaying && !animationBlock)
        {
            nitroAnimation.Play();
        }
        float critNitroAmount = StartParametersManager.GetCriticalNitroValue() + BasicUpgradeSkillsManager.GetAllBonus(BasicUpgradeSkillBonusType.CriticalNitroBonus);
        nitroCritAmount += critNitroAmount;
        string tapText = LocalizationManager.GetText("tap_nitrous");
        GUIController.instance.CreateTapText(string.Format(tapText, critNitroAmount), TapTextType.Nitrous);
        nitroAmount = 100;
        TutorialStep step = TutorialController.GetStep();
        if (step == TutorialStep.BeatFirstOpponent)
        {
                TutorialController.ChangeStep(TutorialType.Basic);
        }
    }

    /// <summary>
    /// Returns true on a crit. The roll passes when chance &gt;= Random.Range(0, 100), so a chance
    /// of 100 always passes.
    /// </summary>
    public bool NitroTapAction()
    {
        bool result = false;
        float chance = GetCriticNitroChance();
        if (chance >= UnityEngine.Random.Range(0f, 100f))
        {
            if (!nitroAnimation.isPlaying && !animationBlock)
            {
                nitroAnimation.Play();
            }
            PlayerDataController.TotalBoostCount += 1;

            float critNitroAmount = StartParametersManager.GetCriticalNitroValue() + BasicUpgradeSkillsManager.GetAllBonus(BasicUpgradeSkillBonusType.CriticalNitroBonus);
            TutorialStep step = TutorialController.GetStep();
            if (step == TutorialStep.BeatFirstOpponent)
            {
                // At the BeatFirstOpponent tutorial step a crit always adds 100.
                critNitroAmount = 100f;
            }
            nitroCritAmount += critNitroAmount;
            result = true;
            // The clamp comes before the Skill_4 bonus, so the bonus can push past the maximum
            // until the clamp below. The tap text shows the amount with that bonus included.
            if (nitroCritAmount > StartParametersManager.GetCriticalNitroValueMax())
            {
                nitroCritAmount = StartParametersManager.GetCriticalNitroValueMax();
            }
            if (SkillsManager.GetSkillActive(SkillID.Skill_4))
            {
                nitroCritAmount += SkillsManager.GetSkillBonus(SkillID.Skill_4);
                critNitroAmount += SkillsManager.GetSkillBonus(SkillID.Skill_4);
            }
            string tapText = LocalizationManager.GetText("tap_nitrous");
            GUIController.instance.CreateTapText(string.Format(tapText, critNitroAmount), TapTextType.Nitrous);
            nitroAmount = 100;
            if (step == TutorialStep.BeatFirstOpponent)
            {
                TutorialController.ChangeStep(TutorialType.Basic);
            }
        }
        else
        {
            // A normal tap adds a fixed step capped at 99.9, so only a crit reaches 100: 95 plus a
            // step of 10 gives 99.9.
            if (nitroAmount < 100)
            {
                nitroAmount += StartParametersManager.GetGearChangeUpPerTap();
                if (nitroAmount >= 100)
                {
                    nitroAmount = 99.9f;
                }
            }
        }

        if (nitroCritAmount > StartParametersManager.GetCriticalNitroValueMax())
        {
            nitroCritAmount = StartParametersManager.GetCriticalNitroValueMax();
        }

        // While Skill_5 is active or ad-active, every tap, crit or not, pays soft currency. The
        // first opponent's reward is doubled under bonus cash, multiplied by the skill bonus and
        // floored.
        if (SkillsManager.GetSkillActive(SkillID.Skill_5) || SkillsManager.GetSkillAdActive(SkillID.Skill_5))
        {
            if (OpponentsController.Instance.opponents != null && OpponentsController.Instance.opponents.Count >= 1)
            {
                var opponentController = OpponentsController.Instance.opponents[0];
                BigNumber currentReward = GameManager.RewardForOpponent(opponentController.opponent);
                if (GameController.Instance.BonuCashIsActive)
                    currentReward *= 2;

                var skillReward = currentReward * SkillsManager.GetSkillBonus(SkillID.Skill_5);
                PlayerAmountController.Instance.SoftAmount += skillReward.FloorRoundedValue();
            }
        }

        return result;
    }

    /// <summary>
    /// Highest multiplier among gears whose threshold nitroAmount meets, default 1. With thresholds
    /// 0, 20 and 40, a nitroAmount of 35 qualifies the first two gears. Each call can also raise
    /// OnNitroMultChanged.
    /// </summary>
    public float GetNitroGrearScoreMultiplier()
    {
        float result = 1;


        if (carGears != null)
        {
            foreach (CarGear g in carGears)
            {
                if (nitroAmount >= g.percentRequire && result < g.nitroMultiplier)
                {
                    result = g.nitroMultiplier;
                }
            }
        }
        if (lastMultiplier != result)
        {
            lastMultiplier = result;
            if (OnNitroMultChanged != null)
            {
                OnNitroMultChanged();
            }
        }
        return result;
    }

    public static Action OnNitroMultChanged;

    /// <summary>
    /// Always returns 1, whatever the gauge state.
    /// </summary>
    public float GetCachedMult()
    {
        return 1f;
    }

}

/// <summary>
/// One gear's number, its score multiplier and the nitro percent needed to reach it.
/// </summary>
public class CarGear
{
    public int gear;
    public float nitroMultiplier;
    public float percentRequire;
}
