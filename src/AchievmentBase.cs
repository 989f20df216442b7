/// <summary>
/// One achievement's measure. Each subclass reads its own game counter; the base compares it with
/// the requirement of the achievement's current level, as AchievmentManager holds them.
/// </summary>
public abstract class AchievmentBase
{
    private readonly int id;

    protected AchievmentBase(AchievmentType type)
    {
        id = (int)type;
    }

    /// <summary>
    /// The counter this achievement measures.
    /// </summary>
    protected abstract BigNumber GetValue();

    private bool IsMaxLevel()
    {
        return AchievmentManager.Instance.GetLevel(id) >= AchievmentsContainer.Instance.GetMaxLevel(id);
    }

    /// <summary>
    /// True when a level is left and the counter has reached its requirement.
    /// </summary>
    public bool CanUpgrade()
    {
        return !IsMaxLevel() && GetValue() >= AchievmentManager.Instance.GetAmountReq(id);
    }

    /// <summary>
    /// The platform achievement of the current level unlocks on the same requirement.
    /// </summary>
    public bool CanUpgradeExternal()
    {
        return CanUpgrade();
    }

    /// <summary>
    /// Share of the current requirement reached, e.g. 30 of 120 gives 0.25; 1 once every level is
    /// collected.
    /// </summary>
    public float GetProgress()
    {
        if (IsMaxLevel())
        {
            return 1;
        }
        return (float)(GetValue() / AchievmentManager.Instance.GetAmountReq(id));
    }

    /// <summary>
    /// "value/requirement", e.g. "30/120"; only the value once every level is collected.
    /// </summary>
    public string GetProgressText()
    {
        if (IsMaxLevel())
        {
            return GetValue().GetAmount();
        }
        return string.Format("{0}/{1}", GetValue().GetAmount(), AchievmentManager.Instance.GetAmountReq(id).GetAmount());
    }
}
