/// <summary>
/// Holds one starter pack's purchase id and the counts, thresholds and time limits read by
/// StarterPackContainer, with some times already scaled by 60.
/// </summary>
public class StarterPackData
{
    public string iapID;
    public int activeTime;
    public int sessionNumber;
    public int sessionTime;
    public int ascendNumber;
    public int ascendTime;
    public int premiumTreshold;
    public int collectTreshold;
    public int lastTimePremium;
    public int lastTimeCollect;
    public int timeAfterPurchase;
    public int timeAfterPurchaseStarterPack;
    public int timeAfterShowStarterPack;

    public StarterPackData()
    {

    }
}
