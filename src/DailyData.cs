/// <summary>
/// Holds one daily reward's type and amount, and maps reward-type text to the DailyRewardType enum.
/// </summary>
public class DailyData
{

    public DailyRewardType rewardType;
    public float reward;

    public DailyData() { }

    public DailyRewardType ParseRewardType(string data)
    {
        // Matching is exact and case-sensitive, so "soft", null or any unlisted text yields
        // DailyRewardType.None.
        DailyRewardType type = DailyRewardType.None;
        switch (data)
        {
            case "firstSoft": type = DailyRewardType.FirstSoft; break;
            case "hard": type = DailyRewardType.Hard; break;
            case "cardPack1": type = DailyRewardType.CardPack1; break;
            case "randomBlueprint": type = DailyRewardType.RandomBlueprint; break;
            case "Soft": type = DailyRewardType.Soft; break;
            case "cardPack2": type = DailyRewardType.CardPack2; break;
            case "cardPack3": type = DailyRewardType.CardPack3; break;
            case "cardPack4": type = DailyRewardType.CardPack4; break;
        }

        return type;
    }

}
