/*
 * Tracks a looping series of daily login rewards. The number of days collected and the loop
 * counter are stored in player prefs. A day counts as new once the server clock, shifted back
 * twelve hours, falls on a later date than the stored collection time. Init must run first to load
 * the reward table and progress. GetActiveDaily and NewDaily reload the stored time,
 * CanCollectDaily uses the copy already in memory, and CollectDaily advances the index, saves
 * progress and time, and grants the DailyContainer reward for the new index. SetNotification
 * schedules reminders for noon server time.
 */
using System;
using UnityEngine;

public class DailyManager
{
    private static DailyManager instance;

    private const string lastDailyTimeLabel = "LastDailyTime";
    /// <summary>
    /// Held in the same shifted frame as the server checks (server time minus twelve hours), so a
    /// new day begins at 12:00 server time.
    /// </summary>
    private DateTime lastDailyTime;

    private const string lastDailyLabel = "LastDaily";
    /// <summary>
    /// Days collected in the current loop; CollectDaily raises it to 1..20 before the reward for
    /// that number is granted.
    /// </summary>
    private int lastDaily;

    private bool firstDailyAdded;
    private const string notifId = "notifications_daily";
    private const string NotifTitleId = "notifications_title_daily";

    public bool canShowDaily;
    /// <summary>
    /// Starts at 1 and is read and written under "dailyLoop" directly through PlayerPrefs, not
    /// through PlayerPrefsController.
    /// </summary>
    private int dailyLoop;

    private DailyManager()
    {
        lastDaily = 0;
        firstDailyAdded = false;
        canShowDaily = true;
        dailyLoop = 1;
    }

    public static DailyManager Instance
    {
        get
        {
            if (instance == null)
                instance = new DailyManager();

            return instance;
        }
    }

    void SaveLastDaily()
    {
        // After day 20, the saved index resets to 0 and the loop counter advances. The in-memory
        // lastDaily keeps 20 until the reward has been granted.
        if (lastDaily > 19)
        {
            PlayerPrefsController.SetInt(lastDailyLabel, 0);
            dailyLoop++;
            PlayerPrefs.SetInt("dailyLoop", dailyLoop);
        }
        else
        {
            PlayerPrefsController.SetInt(lastDailyLabel, lastDaily);
        }
    }

    void LoadLastDaily()
    {
        // With nothing saved, the in-memory value is kept as the default, which is 0 after
        // construction.
        lastDaily = PlayerPrefsController.GetInt(lastDailyLabel, lastDaily);
    }

    void SaveLastDailyTime()
    {
        // Saved already shifted back twelve hours so later date comparisons use the same noon
        // boundary. ToString here and DateTime.Parse in LoadLastDailyTime both use the current
        // culture.
        lastDailyTime = PlayfabManager.Instance.ServerTime.Add(new TimeSpan(-12, 0, 0));
        PlayerPrefsController.SetString(lastDailyTimeLabel, lastDailyTime.ToString());
    }

    void LoadLastDailyTime()
    {
        string dateText = PlayerPrefsController.GetString(lastDailyTimeLabel, string.Empty);

        if (string.IsNullOrEmpty(dateText))
            lastDailyTime = PlayfabManager.Instance.ServerTime - new TimeSpan(7, 0, 0, 0);
        else
            lastDailyTime = DateTime.Parse(dateText);
    }

    public void Init()
    {
        DailyContainer.Instance.Load();
        LoadLastDaily();
        dailyLoop = PlayerPrefs.GetInt("dailyLoop", 1);
    }

    public int GetLastDaily()
    {
        return lastDaily;
    }

    public int GetActiveDaily()
    {
        LoadLastDailyTime();

        DateTime actualServerDate = PlayfabManager.Instance.ServerTime;
        // Example: at 11:00 server time the shifted value falls on the previous date, so there is
        // no new daily yet; from 12:00 on it falls on today's date.
        actualServerDate = actualServerDate.Add(new TimeSpan(-12, 0, 0));

        if (!(actualServerDate.Date > lastDailyTime.Date) ||
            !ConnectivityManager.Instance.IsInternetConnected())
            return 0;

        // One-based number of the reward on offer: after 3 collected days this returns 4. Offline,
        // the check above returns 0 instead.
        return lastDaily + 1;
    }

    public bool NewDaily()
    {
        if (GetActiveDaily() == 0)
            return false;
        else
            return true;
    }

    /// <summary>
    /// Unlike GetActiveDaily, this does not reload the stored time. It compares against the field
    /// as last set by a load or by CollectDaily; before either, the field holds DateTime.MinValue
    /// and the date test passes.
    /// </summary>
    public bool CanCollectDaily()
    {
        var active = PlayfabManager.Instance.ServerTime;
        active = active.Add(new TimeSpan(-12, 0, 0));
        if (!(active.Date > lastDailyTime.Date) ||
            !ConnectivityManager.Instance.IsInternetConnected())
            return false;
        return true;
    }

    public void CollectDaily()
    {
        if (!CanCollectDaily())
            return;

        // Incremented before saving and granting so the reward index matches the new count. From
        // 19 it becomes 20, the saved index wraps to 0 and dailyLoop advances, reward 20 is
        // granted, and then the in-memory value drops to 0.
        lastDaily++;

        SaveLastDaily();
        SaveLastDailyTime();

        AddReward();

        // Reset only after AddReward, which needs the value 20 to look up the last reward of the
        // loop.
        if (lastDaily > 19)
            lastDaily = 0;
    }

    private void AddCards(int count, BoxType type)
    {
        for (int i = 0; i < count; i++)
        {
            // Each pass draws one random set of cards from a box of the given type and adds it to
            // the albums.
            BoxManager.Instance.AddCardsToAlbums(BoxManager.Instance.RandCardsFromBox(type));
        }
    }

    void AddReward()
    {
        // Type and amount are both looked up by the freshly incremented index. Depending on the
        // type, count is a multiplier, a premium or soft amount, or a loop count.
        var rewardType = DailyContainer.Instance.GetRewardType(lastDaily);
        float count = DailyContainer.Instance.GetReward(lastDaily);

        switch (rewardType)
        {
            // HardSoft grants nothing here.
            case DailyRewardType.HardSoft:
                break;
            case DailyRewardType.FirstSoft:
                PlayerAmountController.Instance.forceUpdate = true;
                BigNumber opponentValue;
                // While the first opponent is a boss, the reward is based on the last defeated
                // opponent instead. Either reward is scaled by count and floored before being
                // added to soft currency.
                if (OpponentsController.Instance.opponents[0].opponent.type == OpponentType.Boss)
                {
                    opponentValue = GameManager.RewardForOpponent(StagesManager.GetLastDefeatedOpponent());
                }
                else
                {
                    opponentValue = GameManager.RewardForOpponent(OpponentsController.Instance.opponents[0].opponent);
                }
                opponentValue *= count;
                PlayerAmountController.Instance.SoftAmount += opponentValue.FloorRoundedValue();
                break;
            case DailyRewardType.Hard:
                PlayerAmountController.Instance.PremiumAmount += count;
                break;
            case DailyRewardType.CardPack1:
                // Card packs 1 to 4 open Iron, Steel, Golden and Diamond boxes respectively.
                GameController.Instance.RotateCarsds(BoxType.Iron, true);
                break;
            case DailyRewardType.RandomBlueprint:
                // The float count is truncated, so 2.7 grants two blueprints.
                for (int i = 0; i < (int)count; i++)
                {
                    CarBlueprintsController.Instance.RandomBlueprintReward();
                }
                break;
            case DailyRewardType.CardPack2:

                GameController.Instance.RotateCarsds(BoxType.Steel, true);
                break;
            case DailyRewardType.CardPack3:

                GameController.Instance.RotateCarsds(BoxType.Golden, true);
                break;
            case DailyRewardType.CardPack4:

                GameController.Instance.RotateCarsds(BoxType.Diamond, true);
                break;
            case DailyRewardType.Soft:
                PlayerAmountController.Instance.forceUpdate = true;
                PlayerAmountController.Instance.SoftAmount += count;
                break;
            default:
                break;
        }
    }

    public void SetNotification()
    {
        DateTime serverTime = PlayfabManager.Instance.ServerTime;
        string description = MIVEFEN.Localization.LocalizationManager.GetText(notifId);
        string title = MIVEFEN.Localization.LocalizationManager.GetText(NotifTitleId);
        // Up to noon, a time within the last half hour before 12:00 gets a reminder in 30 minutes;
        // an earlier time gets one at 12:00 today, when the shifted date rolls over. After noon, a
        // reminder in 30 minutes is set only if a reward is still collectable.
        if (serverTime.TimeOfDay <= new TimeSpan(12, 0, 0))
        {
            if (serverTime.TimeOfDay >= new TimeSpan(11, 30, 0))
            {
                serverTime = PlayfabManager.Instance.ServerTime.AddMinutes(30);
                NotificationManager.Instance.CreateNotification(serverTime, title, description, 2);
            }
            else
            {
                serverTime = serverTime.Date + new TimeSpan(12, 0, 0);
                NotificationManager.Instance.CreateNotification(serverTime, title, description, 2);
            }
        }
        else if (CanCollectDaily())
        {
            serverTime = PlayfabManager.Instance.ServerTime.AddMinutes(30);
            NotificationManager.Instance.CreateNotification(serverTime, title, description, 2);
        }
        // Always adds a reminder for 12:00 on the day after serverTime's date. Because serverTime
        // may have moved 30 minutes ahead, a call at 23:45 with a reward waiting shifts it to
        // 00:15, and this reminder lands at 12:00 two days on.
        serverTime = serverTime.Date + new TimeSpan(1, 12, 0, 0);
        NotificationManager.Instance.CreateNotification(serverTime, title, description, 2);
    }
}
