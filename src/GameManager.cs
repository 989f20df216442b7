/*
 * Static game-flow hub. Init loads the data containers and managers in a fixed sequence, sets up
 * the stage or farming opponents based on the saved game mode, then starts the GUI and sets
 * initDone. OpponentDefeated records the win and pays the scaled soft reward (plus collect
 * currency for bosses). When the stage's last opponent falls, it advances the stage in Normal mode
 * or rebuilds opponents in Farming mode. OnQuitNotifications schedules a chain of reminders, each
 * quoting the offline earnings for its delay. currentStage and gameModeEnum are shared static
 * state across these paths.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using MIVEFEN.LitJson;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    const string label6H = "Last6H";
    const string opponentsInLastSessionLabel = "opponentsInLastSession";

    #region Notifications
    const string Notif6hId = "notifications_6hours";
    const string NotifTitle6hId = "notifications_title_6hours";

    const string Notif24hId_1 = "notifications_24hours";
    const string NotifTitle24hId_1 = "notifications_title_24hours";

    const string Notif24hId_2 = "notifications_24hours_2";
    const string NotifTitle24hId_2 = "notifications_title_24hours_2";
    #endregion

    public static Stage currentStage;
    public static Opponent currentOpponent;


    /// <summary>
    /// A zero value is treated as not loaded. The getter then reads the saved mode (Normal if none)
    /// and caches it, while the setter saves every change.
    /// </summary>
    static GameModeEnum _gameModeEnum;
    public static GameModeEnum gameModeEnum
    {
        get
        {
            if (_gameModeEnum == 0)
            {
                _gameModeEnum = PlayerDataController.LoadGameModeEnum(GameModeEnum.Normal);
            }
            return _gameModeEnum;
        }
        set
        {
            _gameModeEnum = value;
            PlayerDataController.SaveGameModeEnum(_gameModeEnum);
        }
    }

    public static bool initDone;
    public static bool firstStageInSession = true;




    public static int opponentsInLastSession;

    /// <summary>
    /// Saves one less than the numberInStage of the first active opponent, e.g. 3 when that
    /// opponent is fourth. Nothing is written when the list is empty.
    /// </summary>
    public static void SaveOpponentsInLastSession()
    {
        if (OpponentsController.Instance.opponents.Count > 0)
        {
            PlayerPrefsController.SetInt(opponentsInLastSessionLabel, OpponentsController.Instance.opponents[0].opponent.numberInStage - 1);
        }
    }

    static void LoadOpponentsInLastSession()
    {
        opponentsInLastSession = PlayerPrefsController.GetInt(opponentsInLastSessionLabel, 0);
    }

 
    /// <summary>
    /// Order matters here: StagesManager.Init runs before its stage and opponent loads are used
    /// below, and AscendManager.Init runs before GetAscendBonus.
    /// </summary>
    public static void Init()
    {
        IAPContainer.Instance.Load();
        IAPBundleContainer.Instance.Load();
        LoadOpponentsInLastSession();

        StartParametersManager.Init();
        BasicUpgradeParametersManager.Init();
        BasicUpgradeSkillsManager.Init();
        AscendManager.Init();
        SkillsManager.Init();
        StagesManager.Init();
        BoxManager.Instance.Init();
        CardManager.Instance.Init();
        AdRewardController.Instance.Init();
        CarManager.Instance.Init();
        CarBlueprintsController.Instance.Load();
        AchievmentManager.Instance.Init();
        BossCarContainer.GetInstance.Load();
        CurvedWorldDataContainer.Instance.Load();
        EnvirnomentContainer.Instance.Load();
        TrophyController.Instance.Load();
        PlayerDataController.SetStartTime();
        DailyManager.Instance.Init();
        AdRewardContainer.Instance.Load();
        TutorialController.Init();
        PerkContainer.Instance.Load();
        FixedPerksContainer.Instance.Load();
        CarGearsContainer.GetInstance.Load();
        LeagueReward.Instance.Load();
        GarageLevelsContainer.Instance.Load();
        ExternalAchievementsContainer.Instance.Load();

        // The cast truncates a fractional bonus, so 2.9 becomes 2.
        GameController.Instance.lessStages = (int)AscendManager.GetAscendBonus(AscendType.LessStages);

        MIVEFEN.Rater.Standard.StandardRaterBase<StandardRater>.Instance.Init();

        // A saved boss opponent switches to Farming, and the setter also saves that mode.
        if (StagesManager.LoadCurrentOpponent().type == OpponentType.Boss)
        {
            gameModeEnum = GameModeEnum.Farming;
        }

        // Normal builds the full stage. Farming loads currentStage but rebuilds opponents from the
        // last defeated one. Any other mode skips stage setup, though InitFirstOpponent still
        // runs.
        switch (gameModeEnum)
        {
            case GameModeEnum.Normal:
                currentStage = StagesManager.LoadCurrentStage();
                GameController.Instance.InitStage(currentStage);
                break;


            case GameModeEnum.Farming:
                currentStage = StagesManager.LoadCurrentStage();
                GameController.Instance.InitOpponents(StagesManager.GetLastDefeatedOpponent());
                break;
        }
        GameController.Instance.InitFirstOpponent();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        GUIController.Init();
        initDone = true;
    }


    /// <summary>
    /// Result = base × (1 + skill + ascend soft) × (1 + type bonus). For example, base 100, skill
    /// 0.5, ascend 0.2, type bonus 0.1 gives 100 × 1.7 × 1.1 = 187. Types other than Normal and
    /// Boss get the unscaled base.
    /// </summary>
    public static BigNumber RewardForOpponent(Opponent opponent)
    {
        BigNumber reward = opponent.rewardSoft;

        float skillBonus = BasicUpgradeSkillsManager.GetAllBonus(BasicUpgradeSkillBonusType.GoldDropped);
        float AscendFromSoftBonus = AscendManager.GetSoftBonus();

        if (opponent.type == OpponentType.Normal)
        {
            var bonus = AscendManager.GetAscendBonusByType(AscendType.SoftForOpponent);
            reward = reward * (1 + skillBonus + AscendFromSoftBonus) * (1 + bonus);
        }
        else if (opponent.type == OpponentType.Boss)
        {
            var bonus = AscendManager.GetAscendBonusByType(AscendType.SoftForBoss);
            reward = reward * (1 + skillBonus + AscendFromSoftBonus) * (1 + bonus);
        }

        return reward;
    }

    public static UnitType RewardTypeForOpponent(Opponent opponent)
    {
        return opponent.rewardType;
    }

    public static void OpponentDefeated(Opponent opponent)
    {
        // Progress is recorded before payout. The reward is doubled while bonus cash is active,
        // e.g. 187 becomes 374.
        StagesManager.OpponentDefeted(opponent);
        // earn money
        BigNumber reward = RewardForOpponent(opponent);
        if (GameController.Instance.BonuCashIsActive)
            reward *= 2;
        PlayerAmountController.Instance.forceUpdate = true;

        if (opponent.type == OpponentType.Normal)
        {
            PlayerAmountController.Instance.SoftAmount += reward.FloorRoundedValue();
            PlayerDataController.DefeatedOpponents++;
        }
        else if (opponent.type == OpponentType.Boss)
        {
            PlayerAmountController.Instance.SoftAmount += reward.FloorRoundedValue();

            float collectCurrencyAmount;

            // Collect currency is 1, or 2 when the boss's stage number is divisible by 5, then
            // multiplied by the car bonus and by (current stage / 250 + 1) using integer division.
            // Example: stage 520, boss on stage 10, car bonus 1.5 gives 2 × 1.5 × 3 = 9.
            int stageNumber = StagesDataController.LoadCurrentStageNumber();
            int num = ((stageNumber / 250) + 1);

            if (opponent.stageNumber % 5 == 0)
                collectCurrencyAmount = 2f;
            else
                collectCurrencyAmount = 1f;
            collectCurrencyAmount *= CarManager.Instance.GetBonus(CarBonusType.BonusCollectCurrency);
            collectCurrencyAmount *= num;

            PlayerAmountController.Instance.CollectAmount += collectCurrencyAmount;
            PlayerDataController.DefeatedBosses++;

            var niceRaces = StagesDataController.LoadCurrentStageNumber();

            // MaxRace only ever increases.
            if (niceRaces > PlayerDataController.MaxRace)
            {
                PlayerDataController.MaxRace = niceRaces;
            }
        }

        // Types other than Normal and Boss add no currency but still reach this end-of-stage
        // check.
        if (opponent.numberInStage == currentStage.opponentsInStage)// last opponent in stage was defeated
        {
            switch (gameModeEnum)
            {
                case GameModeEnum.Normal:
                    StageDefeated(currentStage);
                    break;


                case GameModeEnum.Farming:
                    Opponent o = StagesManager.GetLastDefeatedOpponent();
                    GameController.Instance.InitOpponents(o);
                    break;
            }
        }
    }

    /// <summary>
    /// Marks the stage as won, then reloads the now-current stage and rebuilds it before counting
    /// the win for the rater.
    /// </summary>
    public static void StageDefeated(Stage stage)
    {
        StagesManager.StageDefeted(stage);
        currentStage = StagesManager.LoadCurrentStage();
        GameController.Instance.InitStage(currentStage);
        MIVEFEN.Rater.Standard.StandardRaterBase<StandardRater>.Instance.winStages++;
    }

    /// <summary>
    /// Reloads the current stage and starts its boss battle from it.
    /// </summary>
    public static void BossBattle()
    {
        currentStage = StagesManager.LoadCurrentStage();
        GameController.Instance.InitBossBattle(currentStage);
    }

    /// <summary>
    /// The label holds the last scheduled 6-hour time. A new reminder is created only if there is
    /// none, or if server time is before that time or more than 18 hours after it. Example: with
    /// 12:00 saved, 20:00 the same day skips, and 07:00 the next day reschedules.
    /// </summary>
    static void Set6HNotification(DateTime time)
    {

        string label = PlayerPrefsController.GetString(label6H, string.Empty);

        string softKeyToGet = AddSoftFromOff.GetOfflineSoftAfterSecounds(6 * 3600);

        string description = MIVEFEN.Localization.LocalizationManager.GetText(Notif6hId, new string[] { softKeyToGet });
        string title = MIVEFEN.Localization.LocalizationManager.GetText(NotifTitle6hId, new string[] { softKeyToGet });

        if (string.IsNullOrEmpty(label))
        {
            NotificationManager.Instance.CreateNotification(time, title, description, 5);
            PlayerPrefsController.SetString(label6H, time.ToString());
        }
        else
        {
            // The saved string is formatted and parsed with the current culture; a string that
            // does not parse makes DateTime.Parse throw.
            var oldTime = DateTime.Parse(label);
            var endTime = oldTime + new TimeSpan(18, 0, 0);

            if (PlayfabManager.Instance.ServerTime < oldTime || PlayfabManager.Instance.ServerTime > endTime)
            {
                NotificationManager.Instance.CreateNotification(time, title, description, 5);
                PlayerPrefsController.SetString(label6H, time.ToString());
            }
        }
    }

    #region ON_QUIT_NOTIFICATIONS
    public static void OnQuitNotifications()
    {
        // Reminder times add up from now: 6 hours, 24 hours, 2 days, 5 days and 12 days. Each
        // quotes the offline soft earned over that many seconds, and the last two pass 0 rather
        // than 5 as the final argument.
        float dayInSecounds = 24F * 3600F;

        DateTime time = DateTime.Now;

        time += new TimeSpan(6, 0, 0);
        Set6HNotification(time);

        time += new TimeSpan(18, 0, 0);

        string softKeyToGet = AddSoftFromOff.GetOfflineSoftAfterSecounds(dayInSecounds);
        string description = MIVEFEN.Localization.LocalizationManager.GetText(Notif24hId_1, new string[] { softKeyToGet });
        string title = MIVEFEN.Localization.LocalizationManager.GetText(NotifTitle24hId_1, new string[] { softKeyToGet });

        NotificationManager.Instance.CreateNotification(time, title, description, 5);

        time += new TimeSpan(1, 0, 0, 0);
        softKeyToGet = AddSoftFromOff.GetOfflineSoftAfterSecounds(dayInSecounds * 2);
        // This description takes no arguments; only its title gets the soft amount.
        description = MIVEFEN.Localization.LocalizationManager.GetText(Notif24hId_2);
        title = MIVEFEN.Localization.LocalizationManager.GetText(NotifTitle24hId_2, new string[] { softKeyToGet });

        NotificationManager.Instance.CreateNotification(time, title, description, 5);

        time += new TimeSpan(3, 0, 0, 0);
        softKeyToGet = AddSoftFromOff.GetOfflineSoftAfterSecounds(dayInSecounds * 5);
        description = MIVEFEN.Localization.LocalizationManager.GetText(Notif24hId_1, new string[] { softKeyToGet });
        title = MIVEFEN.Localization.LocalizationManager.GetText(NotifTitle24hId_1, new string[] { softKeyToGet });

        NotificationManager.Instance.CreateNotification(time, title, description, 0);

        time += new TimeSpan(7, 0, 0, 0);
        softKeyToGet = AddSoftFromOff.GetOfflineSoftAfterSecounds(dayInSecounds * 12);
        description = MIVEFEN.Localization.LocalizationManager.GetText(Notif24hId_2);
        title = MIVEFEN.Localization.LocalizationManager.GetText(NotifTitle24hId_2, new string[] { softKeyToGet });
        NotificationManager.Instance.CreateNotification(time, title, description, 0);
    }
    #endregion

}
