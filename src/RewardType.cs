/// <summary>
/// Reward kinds, with Soft (0) as the default value.
/// </summary>
public enum RewardType {
    Soft,
    Hard,
    RandomCard,
    Collect,
    CardPack,
    Skill5,
    Skill1,
    CashMultipler
}
