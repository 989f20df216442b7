/// <summary>
/// Values start at 1 and are the ascend id. Skill n's cooldown is 2n - 1 and its duration 2n.
/// </summary>
public enum AscendType {
    Skill1Cooldown = 1,
    Skill1Duration,
    Skill2Cooldown,
    Skill2Duration,
    Skill3Cooldown,
    Skill3Duration,
    Skill4Cooldown,
    Skill4Duration,
    Skill5Cooldown,
    Skill5Duration,
    CritChance,
    SoftForOpponent,
    SoftForBoss,
    MoreAscendResource,
    BonusWhenIdle,
    BossTime,
    LessUpgradeCost,
    SoftForOpponentMultiplier,
    LessStages,
    AscendReward
}
