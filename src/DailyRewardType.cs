/// <summary>
/// None is 0; FirstSoft to Soft are 1 to 5, one more than their slot in the daily icons.
/// </summary>
public enum DailyRewardType {
    None,
    FirstSoft,
    Hard,
    CardPack1,
    RandomBlueprint,
    Soft,
    CardPack2,
    CardPack3,
    CardPack4,
    HardSoft
}
