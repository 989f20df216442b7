
/// <summary>
/// Tracks the stored gear score and its all-time peak, and derives a total gear score and tap
/// damage from upgrades, the active skill, the car performance bonus and achievement levels. Both
/// derived values are cached behind dirty flags. Init hooks SetScoresDirty to skill, car,
/// achievement and blueprint events, so the next read recomputes and fires the change events.
/// Stored values load on first access, and Clear drops them so the next read reloads.
/// </summary>
public class PlayerGearScoreController {

    /// <summary>
    /// Null means the value is not yet loaded from storage.
    /// </summary>
    static BigNumber? gearScoreAmount;
    static BigNumber? gearScoreAmountMax;
    
    public static System.Action<BigNumber> OnTotalGearScoreChanged;
    public static System.Action<BigNumber> OnTapDamageChanged;

    private static BigNumber cachedTotalGearScore;
    private static BigNumber cachedTapDamage;
    
    /// <summary>
    /// Both flags start dirty so the first read computes the caches.
    /// </summary>
    private static bool isTotalGearScoreDirty = true;
    private static bool isTapDamageDirty = true;

    /// <summary>
    /// Each call adds the handlers again, so repeated calls make each event mark the scores dirty
    /// more than once.
    /// </summary>
    public static void Init()
    {
        SkillsManager.ActivateSkillAction += SetScoresDirty;
        CarManager.OnCarBonusChanged += SetScoresDirty;
        AchievmentManager.onAchievementsChanged += SetScoresDirty;
        CarManager.BlueprintAddedEvent += SetScoresDirty;
    }

    public static BigNumber GearScoreAmountMax
    {
        get
        {
            if (gearScoreAmountMax == null)
            {
                LoadMaxGS();
            }
                return gearScoreAmountMax.Value;

        }
        // Only raises the peak and never lowers it, but saves on every assignment; with a peak of
        // 500, assigning 300 keeps 500.
        set
        {
            if (gearScoreAmountMax == null)
            {
                LoadMaxGS();
            }
            if (value > gearScoreAmountMax)
            {
                gearScoreAmountMax = value;
            }
            SaveMaxGS();
        }
    }



    /// <summary>
    /// Cached totals and dirty flags are left untouched.
    /// </summary>
    public static void Clear()
    {
        gearScoreAmount = null;
        gearScoreAmountMax = null;
    }


    public static void SaveMaxGS()
    {
        PlayerPrefsController.SetString("MaxGS", GearScoreAmountMax.GetSaveFormat());
    }

    public static void LoadMaxGS()
    {
        string str = PlayerPrefsController.GetString("MaxGS", "0");
        gearScoreAmountMax = new BigNumber(str);
    }

    public static BigNumber GearScoreAmount
    {
        get
        {
            if (gearScoreAmount == null)
            {
                gearScoreAmount = UnitsDataController.LoadBigNumber(UnitType.GearScore, "0");
            }
            return gearScoreAmount.Value;
        }
        private set
        {
            gearScoreAmount = value;
            UnitsDataController.SaveBigNumber(gearScoreAmount.Value, UnitType.GearScore);
            // Raising the stored score past the peak lifts the peak too.
            if (gearScoreAmount > GearScoreAmountMax)
            {
                GearScoreAmountMax = gearScoreAmount.Value;
            }
        }
    }

    /// <summary>
    /// Returns the smaller of the total and clampValue; a total of 800 with a clamp of 500 gives
    /// 500.
    /// </summary>
    public static BigNumber GetTotalGearScoreClamped(BigNumber clampValue)
    {
        BigNumber tgs = GetTotalGearScore();

        if (tgs>clampValue)
        {
            return clampValue;
        }
        return tgs;
    }

    public static void SetGearScoreDirty()
    {
        isTotalGearScoreDirty = true;
    }
    
    /// <summary>
    /// Order matters: base plus upgrades, times the skill bonus if that skill is active normally or
    /// by ad, times the car bonus, then plus the achievement share. Example: 100 + 50 = 150, a
    /// skill bonus of 2 gives 300, a car bonus of 1.5 gives 450, and 10 levels at 0.01 give 450 +
    /// 45 = 495.
    /// </summary>
    public static void RefreshTotalGearScore()
    {
        cachedTotalGearScore = new BigNumber(GearScoreAmount);
        cachedTotalGearScore += BasicUpgradeParametersManager.GetTotalGearScoreFromUpgrades();
        
        if (SkillsManager.GetSkillActive(SkillID.Skill_1) || SkillsManager.GetSkillAdActive(SkillID.Skill_1))
        {
            cachedTotalGearScore *= SkillsManager.GetSkillBonus(SkillID.Skill_1);
        }
        float carBonus = CarManager.Instance.GetBonus(CarBonusType.Performance);
        // A zero or negative car bonus is skipped rather than multiplied in, so it cannot zero the
        // score.
        if (carBonus > 0)
        {
            cachedTotalGearScore *= carBonus;
        }

        cachedTotalGearScore += cachedTotalGearScore *
                                (AchievmentManager.Instance.GetLevelsSum() *
                                 StartParametersContainer.AchievementPreformancebonus);
        
        if (cachedTotalGearScore > GearScoreAmountMax)
        {
            GearScoreAmountMax = cachedTotalGearScore;
        }

        if (OnTotalGearScoreChanged != null)
        {
            OnTotalGearScoreChanged(cachedTotalGearScore);
        }
        
        isTotalGearScoreDirty = false;
    }

    public static BigNumber GetTotalGearScore()
    {
        if (isTotalGearScoreDirty)
        {
            RefreshTotalGearScore();
        }

        return cachedTotalGearScore;
    }

    /// <summary>
    /// Recomputes regardless of the flag and fires the change event on each call.
    /// </summary>
    public static BigNumber GetForcedTotalGearScore()
    {
        RefreshTotalGearScore();
        return cachedTotalGearScore;
    }

    public static void SetTapDamageDirty()
    {
        isTapDamageDirty = true;
    }

    /// <summary>
    /// Same bonus chain as the total gear score, but it starts from upgrades alone and does no peak
    /// tracking; multiplying by 1 plus the share equals adding the share.
    /// </summary>
    public static void RefreshTapDamage()
    {
        cachedTapDamage = BasicUpgradeParametersManager.GetTapDamageFromUpgrades();
        
        if (SkillsManager.GetSkillActive(SkillID.Skill_1) || SkillsManager.GetSkillAdActive(SkillID.Skill_1))
        {
            cachedTapDamage *= SkillsManager.GetSkillBonus(SkillID.Skill_1);
        }
        float carBonus = CarManager.Instance.GetBonus(CarBonusType.Performance);
        if (carBonus > 0)
        {
            cachedTapDamage *= carBonus;
        }
        
        cachedTapDamage *= 1 + (AchievmentManager.Instance.GetLevelsSum() *
                                StartParametersContainer.AchievementPreformancebonus);
        
        if (OnTapDamageChanged != null)
        {
            OnTapDamageChanged(cachedTapDamage);
        }
        
        isTapDamageDirty = false;
    }

    public static BigNumber GetTapDamage()
    {
        if (isTapDamageDirty)
        {
            RefreshTapDamage();
        }

        return cachedTapDamage;
    }

    public static void SetScoresDirty()
    {
        SetGearScoreDirty();
        SetTapDamageDirty();
    }

    /// <summary>
    /// Recomputes only the values marked dirty, which raises their change events.
    /// </summary>
    public static void RefreshScores()
    {
        GetTotalGearScore();
        GetTapDamage();
    }
}
