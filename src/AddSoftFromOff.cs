/*
 * Computes offline soft-currency earnings. SaveOpponentInfo stores the server time and the current
 * opponent's gear score and reward in prefs as "time|gear|reward". AddOfflineSoft shows the
 * offline popup only after at least 600 seconds away, with internet access and the card tutorial
 * finished. GetOfflineSoft splits the time away into windows of timeToBeat seconds. Each window
 * earns one opponent reward scaled by car and ascend bonuses, and windows under the cash
 * multiplier count twice.
 */
using System;

public class AddSoftFromOff
{
    private const string prefsKey = "ApplicationOffData";
    private const float timeSinceQuit = 600;

    public static void SaveOpponentInfo()
    {
        // A boss at the front is replaced by the last defeated opponent. Bonus opponents store
        // their reward without the bonus multiplier.
        OpponentController opponentController = OpponentsController.Instance.opponents[0];
        Opponent opponent = opponentController.opponent;
        if (opponent.type == OpponentType.Boss)
        {
            opponent = StagesManager.GetLastDefeatedOpponent(); 
        }

        string gearScore = opponent.gearScore.GetSaveFormat();
        string rewardSoft;
        if (opponent.bonusOpponent)
        {
            rewardSoft = (opponent.rewardSoft / GameController.BonusOpponentMultiplier()).GetSaveFormat();
        }
        else
        {
            rewardSoft = opponent.rewardSoft.GetSaveFormat();        
        }
        string data = string.Format("{0}|{1}|{2}", PlayfabManager.Instance.ServerTime, gearScore, rewardSoft);
        PlayerPrefsController.SetString(prefsKey, data);
    }

    public static void ClearOpponentInfo()
    {
        PlayerPrefsController.SetString(prefsKey, string.Empty);
    }

    public static void AddOfflineSoft()
    {
        // The ascend flag suppresses the popup for one return and is cleared here.
        if (AscendManager.ascendFlag)
        {
            AscendManager.ascendFlag = false;
            return;
        }

        float timeSince = GetTimeSinceExit();
        bool internetAvaible = ConnectivityManager.Instance.IsInternetConnected();
        bool tutorialFinished = TutorialController.GetCardTutorialFinish();
        if (timeSince >= timeSinceQuit && internetAvaible && tutorialFinished)
        {
            GUIController.instance.adOffPopup.Show();
        }
    }

    /// <summary>
    /// Returns seconds between the saved server time and now, or 0 when nothing is saved.
    /// </summary>
    public static float GetTimeSinceExit()
    {
        string data = PlayerPrefsController.GetString(prefsKey, string.Empty);
        if (!string.IsNullOrEmpty(data))
        {
            string[] splited = data.Split('|');
            DateTime startTime = DateTime.Parse(splited[0]);
            return (float) (PlayfabManager.Instance.ServerTime - startTime).TotalSeconds;
        }
        return 0;
    }

    /// <summary>
    /// Example: 1000 s away, 200 s doubled, timeToBeat 10, reward 5, all bonuses neutral. The
    /// doubled part is 20 windows × 5 = 100, the remaining 800 s give 80 × 5 = 400, and the total
    /// is 400 + 2 × 100 = 600, then floored.
    /// </summary>
    public static BigNumber GetOfflineSoft()
    {
        string data = PlayerPrefsController.GetString(prefsKey, string.Empty);
        if (!string.IsNullOrEmpty(data))
        {
            string[] splited = data.Split('|');
            float time = GetTimeSinceExit();
            float doubleCashTime = GetDoubleCashTime(time);
            float timeToBeat = GetTimeToBeat(new BigNumber(splited[1]));
            BigNumber opponentReward = new BigNumber(splited[2]);
            BigNumber bonusCash = GetBonusCash(doubleCashTime, timeToBeat, opponentReward);
            time -= doubleCashTime;
            if (time < 0)
            {
                time = 0;
            }
            BigNumber finalCash = GetBonusCash(time, timeToBeat, opponentReward);
            finalCash += bonusCash * 2;
            return (BigNumber) finalCash.FloorRoundedValue();
        }
        return (BigNumber)0;
    }

    public static string GetOfflineSoftAfterSecounds(float secounds)
    {
        // Between two opponents none is on the road; the saved current one is quoted then.
        Opponent opponent = OpponentsController.Instance.opponents.Count > 0 ? OpponentsController.Instance.opponents[0].opponent : StagesManager.LoadCurrentOpponent();
        if (opponent.type == OpponentType.Boss)
        {
            opponent = StagesManager.GetLastDefeatedOpponent();
        }
        BigNumber gearScore = opponent.gearScore;
        BigNumber rewardSoft = opponent.rewardSoft;
        // Time to beat is the opponent's gear score divided by the player's forced total, with a
        // minimum of 1 second.
        float timeToBeat = (float)(gearScore / PlayerGearScoreController.GetForcedTotalGearScore());
        if (timeToBeat < 1)
        {
            timeToBeat = 1;
        }
        // Only whole windows count: 25 s with timeToBeat 10 gives 2.
        float multiplyer = (int) (secounds/timeToBeat);
        return (rewardSoft * multiplyer).GetAmount();
    }

    private static BigNumber GetBonusCash(float time, float timeToBeat, BigNumber opponentReward)
    {
        float multiplyer = (int)(time / timeToBeat);
        float carBonusSoft = CarManager.Instance.GetBonus(CarBonusType.IdleGold);
        // The car bonus multiplier is at least 1; the ascend idle bonus is added to it.
        if (carBonusSoft < 1)
        {
            carBonusSoft = 1;
        }
        float ascendBonusSoft = AscendManager.GetAscendBonusByType(AscendType.BonusWhenIdle);
        BigNumber toAdd = multiplyer * (opponentReward * (carBonusSoft + ascendBonusSoft));
        // The ascend soft bonus is a fraction added on top: 0.5 turns 100 into 150.
        toAdd += toAdd * AscendManager.GetSoftBonus();
        return toAdd;
    }

    private static float GetTimeToBeat(BigNumber gearscore)
    {
        float timeToBeat = (float)(gearscore / PlayerGearScoreController.GetForcedTotalGearScore());
        if (timeToBeat < 1)
        {
            timeToBeat = 1;
        }
        return timeToBeat;
    }

    /// <summary>
    /// Treats the saved time as the moment the cash multiplier ends. If that is still ahead, the
    /// whole span counts as doubled. If it ended e seconds ago, the doubled part is seconds minus
    /// e, or 0 when e ≥ seconds. Example: 1000 s away, ended 300 s ago, gives 700.
    /// </summary>
    private static float GetDoubleCashTime(float secounds)
    {
        string data = PlayerPrefsController.GetString("CashMultiplerTime", string.Empty);
        DateTime startTime;
        if (string.IsNullOrEmpty(data))
        {
            startTime = PlayfabManager.Instance.ServerTime;
            return 0;
        }
        else
        {
            startTime = DateTime.Parse(data);
        }
        float doubleCahTime = 0;
        if (startTime >= PlayfabManager.Instance.ServerTime)
        {
            doubleCahTime = secounds;
        }
        else
        {
            doubleCahTime = (float)(startTime - PlayfabManager.Instance.ServerTime).TotalSeconds;
            doubleCahTime *= -1;
            if (doubleCahTime >= secounds)
            {
                doubleCahTime = 0;
            }
            else
            {
                doubleCahTime = secounds - doubleCahTime;
            }
        }
        return doubleCahTime;
    }
}
