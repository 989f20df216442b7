/// <summary>
/// Skills activated.
/// </summary>
public class SkillAchievment : AchievmentBase
{
    /// <summary>
    /// The base is given the Skill type; nothing else is set.
    /// </summary>
    public SkillAchievment() : base(AchievmentType.Skill)
    {
    }

    /// <summary>
    /// Passes on PlayerDataController's skill-use count as it stands.
    /// </summary>
    protected override BigNumber GetValue()
    {
        return PlayerDataController.SkillUsedCount;
    }
}
