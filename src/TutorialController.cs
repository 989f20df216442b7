using System;

/// <summary>
/// Tutorial state machine. Each tutorial walks its range of TutorialStep; ChangeStep moves one step
/// on and raises MakeStep, on which TutorialGUIControllsr runs the matching tutorial's Steps. A fresh
/// save starts the main chain Basic, Upgrade, Skills, Cars; Cards, Ascending and BossLose start
/// later from the game (Start*Tutorial). With no tutorial running the step is Finish.
/// Saved: the running tutorial and the step it resumes at ("CurrentTutorial", "TutorialStep"), and
/// one finish flag per tutorial, which the menu lockers and other screens read.
/// </summary>
public static class TutorialController
{
    const string tutorialKey = "CurrentTutorial";
    const string stepKey = "TutorialStep";

    /// <summary>
    /// Taps the player makes in the tap practice.
    /// </summary>
    const int practiceTaps = 10;

    /// <summary>
    /// Seconds after the main chain ends before the nickname popup shows.
    /// </summary>
    const float nicknameDelay = 30f;

    /// <summary>
    /// The card tutorial starts from this stage on: the first boss has been beaten, so the collect
    /// currency it explains has been earned.
    /// </summary>
    const int cardTutorialStage = 2;

    /// <summary>
    /// The ascend tutorial starts after stage 50, the end of the first league.
    /// </summary>
    const int ascendTutorialStage = 51;

    /// <summary>
    /// Last step of each tutorial, in TutorialType order.
    /// </summary>
    static readonly TutorialStep[] lastSteps = { TutorialStep.BeatMoreOpponents, TutorialStep.PartsEnd, TutorialStep.EndPopup,
        TutorialStep.AscendLeagueInfo, TutorialStep.CloseAlbum, TutorialStep.CloseGarage, TutorialStep.BossFight };

    /// <summary>
    /// Flag set when each tutorial ends, in TutorialType order; Basic and Cars have none.
    /// </summary>
    static readonly string[] finishKeys = { null, "UpgradeTutorialFinish", "SkillTutorialFinish",
        "AscendTutorialFinish", "CardTutorialFinish", null, "BossLoseTutorialFinish" };

    static TutorialStep step;
    static int tapsAtPracticeStart;

    public static event Action<TutorialType> MakeStep;

    public static TutorialType currentTutorial { get; private set; }

    public static bool tutorialFinished
    {
        get { return currentTutorial == TutorialType.None; }
    }

    public static bool tapPracticeFinished { get; private set; }

    public static int nitroTaps;

    /// <summary>
    /// Time.time at which the ad tutorial may start; 0 is not scheduled.
    /// </summary>
    public static float adsStart;

    /// <summary>
    /// Time.time at which the nickname popup shows; 0 is not scheduled.
    /// </summary>
    public static float nicknameStart;

    /// <summary>
    /// Loads the saved state. An interrupted tutorial resumes at its saved step; a skill tutorial
    /// that already saved SkillTutorialFinish counts as done, and a card tutorial whose cards were
    /// received goes on at the album.
    /// </summary>
    public static void Init()
    {
        currentTutorial = (TutorialType)PlayerPrefsController.GetInt(tutorialKey, (int)TutorialType.Basic);
        step = (TutorialStep)PlayerPrefsController.GetInt(stepKey, (int)TutorialStep.Start);
        if (currentTutorial == TutorialType.Skills && GetSkillTutorialFinish())
        {
            Begin(TutorialType.Cars, TutorialStep.CarStart);
        }
        if (currentTutorial == TutorialType.Cards && PlayerPrefsController.GetBool("Tutorial_Cards_Received") && step < TutorialStep.OpenAlbum)
        {
            Begin(TutorialType.Cards, TutorialStep.OpenAlbum);
        }
        nicknameStart = 0f;
        if (tutorialFinished)
        {
            ScheduleNickname();
        }
        PlayerAmountController.Instance.SoftAction -= CheckMoreOpponents;
        PlayerAmountController.Instance.SoftAction += CheckMoreOpponents;
    }

    public static TutorialStep GetStep()
    {
        return step;
    }

    /// <summary>
    /// Moves the tutorial of this type one step on. After its last step the next tutorial of the
    /// main chain begins, or, at its end, the step becomes Finish and the tutorial's flag is set.
    /// MakeStep is raised for the tutorial now running, or for this type when none is, so its
    /// Finish case runs.
    /// </summary>
    public static void ChangeStep(TutorialType type)
    {
        if (type == TutorialType.None)
        {
            return;
        }
        if (step == lastSteps[(int)type])
        {
            if (finishKeys[(int)type] != null)
            {
                PlayerPrefsController.SetBool(finishKeys[(int)type], true);
            }
            if (type == TutorialType.Basic)
            {
                Begin(TutorialType.Upgrade, TutorialStep.BuyFirstUpgradePopup);
            }
            else if (type == TutorialType.Upgrade)
            {
                Begin(TutorialType.Skills, TutorialStep.StartSkill);
            }
            else if (type == TutorialType.Skills)
            {
                Begin(TutorialType.Cars, TutorialStep.CarStart);
            }
            else
            {
                End();
            }
        }
        else
        {
            step++;
            // The nickname is asked later through nicknameStart, and CardsAlbum has no screen (the
            // album opens at OpenAlbum), so their steps are passed over.
            if (step == TutorialStep.Nickname || step == TutorialStep.CardsAlbum)
            {
                step++;
            }
        }

        if (step == TutorialStep.PracticeTapping)
        {
            tapsAtPracticeStart = PlayerDataController.TapCount;
            tapPracticeFinished = false;
        }
        else if (step == TutorialStep.BeatFirstOpponent)
        {
            nitroTaps = 0;
        }

        if (MakeStep != null)
        {
            MakeStep(tutorialFinished ? type : currentTutorial);
        }
    }

    /// <summary>
    /// The player chose to skip: every tutorial counts as finished.
    /// </summary>
    public static void Skip()
    {
        foreach (string key in finishKeys)
        {
            if (key != null)
            {
                PlayerPrefsController.SetBool(key, true);
            }
        }
        FinishAds();
        End();
    }

    /// <summary>
    /// The cars tutorial only runs for car 12; for any other car it ends here without its steps.
    /// </summary>
    public static void skipCars()
    {
        End();
    }

    /// <summary>
    /// The first opponent is beaten: a restart now resumes the basic tutorial after that fight.
    /// </summary>
    public static void Beat1stOpponent()
    {
        PlayerPrefsController.SetInt(stepKey, (int)TutorialStep.MoneyForOpponent);
    }

    public static void CheckTapPracticeFinish()
    {
        tapPracticeFinished = PlayerDataController.TapCount - tapsAtPracticeStart >= practiceTaps;
    }

    public static bool GetCardTutorialFinish()
    {
        return PlayerPrefsController.GetBool("CardTutorialFinish");
    }

    public static bool GetSkillTutorialFinish()
    {
        return PlayerPrefsController.GetBool("SkillTutorialFinish");
    }

    public static bool GetAdTutorialStatus()
    {
        return PlayerPrefsController.GetBool("AdTutorialFinish");
    }

    public static bool AscendTutorialEnd()
    {
        return PlayerPrefsController.GetBool("AscendTutorialFinish");
    }

    /// <summary>
    /// The turn and swipe steps of the ad tutorial have no screen in this game, so starting it
    /// finishes it.
    /// </summary>
    public static void StartAdsTutorial()
    {
        FinishAds();
    }

    public static void FinishAds()
    {
        PlayerPrefsController.SetBool("AdTutorialFinish", true);
        adsStart = 0f;
    }

    /// <summary>
    /// Called at each stage start.
    /// </summary>
    public static void StartAscendTutorial()
    {
        if (tutorialFinished && !AscendTutorialEnd() && StagesDataController.LoadCurrentStageNumber() >= ascendTutorialStage)
        {
            StartTutorial(TutorialType.Ascending, TutorialStep.StartAscending);
        }
    }

    /// <summary>
    /// Called at each stage start.
    /// </summary>
    public static void StartCardTutorial()
    {
        if (tutorialFinished && !GetCardTutorialFinish() && StagesDataController.LoadCurrentStageNumber() >= cardTutorialStage)
        {
            StartTutorial(TutorialType.Cards, TutorialStep.StartCards);
        }
    }

    /// <summary>
    /// Called when a boss race is lost before the card tutorial.
    /// </summary>
    public static void StartBossLoseTutorial()
    {
        if (tutorialFinished)
        {
            StartTutorial(TutorialType.BossLose, TutorialStep.BossLoseStart);
        }
    }

    /// <summary>
    /// During GameManager.Init of the first scene GameController.TutorialStart shows the tutorial, so
    /// MakeStep is only raised once the game is running.
    /// </summary>
    static void StartTutorial(TutorialType type, TutorialStep firstStep)
    {
        Begin(type, firstStep);
        if (GameManager.initDone && MakeStep != null)
        {
            MakeStep(type);
        }
    }

    static void Begin(TutorialType type, TutorialStep firstStep)
    {
        currentTutorial = type;
        step = firstStep;
        PlayerPrefsController.SetInt(tutorialKey, (int)type);
        PlayerPrefsController.SetInt(stepKey, (int)firstStep);
    }

    static void End()
    {
        Begin(TutorialType.None, TutorialStep.Finish);
        ScheduleNickname();
    }

    static void ScheduleNickname()
    {
        if (!PlayerPrefsController.GetBool("NicknameFinish"))
        {
            nicknameStart = Time.time + nicknameDelay;
        }
    }

    /// <summary>
    /// Cash comes in for each beaten opponent. The upgrade and skill tutorials buy the first part's
    /// next level and the first skill with the player's cash, so each goes on from its waiting step
    /// (BeatMoreOpponents, StartSkill) once that is affordable.
    /// </summary>
    static void CheckMoreOpponents()
    {
        BasicUpgradeItem firstPart = BasicUpgradeItemsController.instance.GetBasicUpgradeItem(0);
        if (step == TutorialStep.BeatMoreOpponents && PlayerAmountController.Instance.SoftAmount >= firstPart.basicUpgradeParameterToBuy.totalCost - firstPart.basicUpgradeParameter.totalCost)
        {
            ChangeStep(TutorialType.Basic);
        }
        else if (step == TutorialStep.StartSkill && SkillsManager.CanUpgradeSkillBySoft(0))
        {
            ChangeStep(TutorialType.Skills);
        }
    }
}
