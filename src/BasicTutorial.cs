/*
 * Runs the basic tutorial: an optional skip prompt, a chain of info popups about performance, the
 * progress bar, nitro and money, and two timed play phases. Steps sets up the current step's popup
 * text, fade and finger target. MakeAction starts the tap-practice coroutine, which takes over
 * step advancement by clearing the two close flags until practice ends or times out. StartNitro
 * advances the first-opponent step after a fixed delay if the player is still on it. DeactiveFades
 * hides every fade but keeps the menu fade up during the steps listed in blockMenus.
 */
using System.Collections;
using System.Collections.Generic;
using MIVEFEN.Localization;
using UnityEngine;
using MIVEFEN;

public class BasicTutorial: TutorialClass
{

    public GameObject skipTutorialPopup;
    public GameObject fullFade;
    public GameObject playerPerfFade;
    public GameObject oponentPerfFade;
    public GameObject progresBar;
    public GameObject performancePanelFade;
    public GameObject nitroFade;
    public GameObject moneyForOpponentFade;
    public GameObject partFade;
    public GameObject upgradeButtonFade;
    public GameObject closePartsFade;
    public GameObject skillFade;
    public GameObject useSkillFade;
    public GameObject ascendInfoFade;
    public GameObject cardsPanelFade;
    public GameObject cardsPackFade;
    public GameObject menuFade;
    public GameObject albumFade;
    public GameObject ascendFade;
    

    /// <summary>
    /// Steps during which the menu fade must stay on even when DeactiveFades clears the others,
    /// keeping the menu area covered through tap practice, the nitro lesson and the first-opponent
    /// fight.
    /// </summary>
    List<TutorialStep> blockMenus = new List<TutorialStep> { TutorialStep.PracticeTappingPopup, TutorialStep.PracticeTapping,
    TutorialStep.ActiveNitoPopup, TutorialStep.NitroInfo, TutorialStep.BeatFirstOpponent, TutorialStep.BeatFirstOpponentEnd, TutorialStep.BeatFirstOpponentPopup,};

    void Start()
    {
        makeStepOnClose = true;
        makeActionOnCLose = true;
        blockTap = false;
    }

    private void OnDestroy()
    {

    }
    private void Update()
    {

    }
    public void Steps()
    {

        switch (TutorialController.GetStep())
        {
            case TutorialStep.Start:
                ShowSkipTutorialPopup();
                break;
            case TutorialStep.Nickname:
                
                break;
            case TutorialStep.LetsStart:
                 ShowInfoPopup("tutorial_part_welcome", true);
                 GameController.Instance.AdvanceFrameIfStopped();
                 fullFade.SetActive(true);
                 fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.PlayerPerformance:
                // Clears the welcome step's full fade first, because this step turns on only the
                // player performance fade.
                DeactiveFades();
                 ShowInfoPopup("tutorial_part1_4", true);
                 playerPerfFade.SetActive(true);
                 fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.OpponentPreformance:
                ShowInfoPopup("tutorial_part1_5", true);
                oponentPerfFade.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.PerformanceDifference:
                 ShowInfoPopup("tutorial_part1_6", true);
                 fullFade.SetActive(true);
                 fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.ProgressBar:
                ShowInfoPopup("tutorial_part1_7", true);
                progresBar.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.PerformancePanel:
                ShowInfoPopup("tutorial_part1_8", true);
                performancePanelFade.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.PracticeTappingPopup://Tapping
                 ShowInfoPopup("tutorial_part1_9", true);
                 fullFade.SetActive(true);
                 menuFade.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                
                break; 
            case TutorialStep.PracticeTapping://Taponási patyi
                // No popup here: the finger points at the tap area, and MakeAction starts the
                // practice coroutine when it is called during this step.
                fingerMover.setTarget(FingerMover.FingerTarget.TapTap);
                menuFade.SetActive(true);
                break;
            case TutorialStep.BeatFirstOpponentPopup:
                 ShowInfoPopup("tutorial_part1_11", true);
                 fullFade.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.BeatFirstOpponent:
                menuFade.SetActive(true);
                // StartNitro runs alongside the fight and moves on to the nitro popup after 20
                // seconds, unless the step has already changed by then.
                StartCoroutine("StartNitro");
                fingerMover.setTarget(FingerMover.FingerTarget.TapTap);
                break;
            case TutorialStep.ActiveNitoPopup:
                // Taps are blocked while the nitro popup is shown.
                blockTap = true;
                
                 ShowInfoPopup("tutorial_part1_12", true);
                 fullFade.SetActive(true);
                 menuFade.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.NitroInfo:
                ShowInfoPopup("tutorial_part1_13", true);
                nitroFade.SetActive(true);
                menuFade.SetActive(true);
                // The progress bar animation is held while nitro is explained and released again
                // at the MoneyToUpgrade step.
                ProgressBarController.instance.BlockAnimation = true;
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.BeatFirstOpponentEnd:
                menuFade.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.MoneyForOpponent:
                ShowInfoPopup("tutorial_part1_15", true);
                moneyForOpponentFade.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.MoneyToUpgrade:
                ShowInfoPopup("tutorial_part1_16", true);
                fullFade.SetActive(true);
                ProgressBarController.instance.BlockAnimation = false;
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.BeatMoreOpponentsPopup:
                 ShowInfoPopup("tutorial_part1_17", true);
                 fullFade.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.BeatMoreOpponents:
                break;
        }

    }

    public void ShowSkipTutorialPopup()
    {
        // The game and the time smoother are both stopped while the skip prompt is open;
        // CloseSkipTutorialPopup restarts them in reverse order.
        skipTutorialPopup.SetActive(true);
        GameController.Instance.StopGame();
        MIVEFEN.TimeSmoother.instance.ForceStop();
        
    }

    public void CloseSkipTutorialPopup(bool skip)
    {
        skipTutorialPopup.SetActive(false);
        MIVEFEN.TimeSmoother.instance.ForceStart();
        GameController.Instance.StartGame();
        // Skipping ends the tutorial through TutorialController, while declining just advances to
        // the next basic step; in both cases the menu lockers are refreshed afterwards.
        if (skip)
        {
            TutorialController.Skip();
        }
        else
        {
            TutorialController.ChangeStep(TutorialType.Basic);
        }
        MenuPanel.instance.SetLockers();
        

    }



    /// <summary>
    /// Uses a realtime wait, so the one-second delay still elapses when the time scale is zero;
    /// after it the time smoother is restarted and the time scale forced back to 1. The camera
    /// switch starts first, and only when no tutorial is active.
    /// </summary>
    private IEnumerator ResumeInSek()
    {
        if(TutorialController.currentTutorial == TutorialType.None)
        {
            StartCoroutine("SwitchCamera");
        }
       
        yield return new WaitForSecondsRealtime(1);
        MIVEFEN.TimeSmoother.instance.ForceStart();
        Time.timeScale = 1;
    }



    public override void DeactiveFades()
    {
        
        GUIController.instance.starterPackButton.ActiveParticles(true);
        GUIController.instance.tournamentButton.SetParticleActive(true);

        fullFade.SetActive(false);
        playerPerfFade.SetActive(false);
        oponentPerfFade.SetActive(false);
        progresBar.SetActive(false);
        nitroFade.SetActive(false);
        performancePanelFade.SetActive(false);
        moneyForOpponentFade.SetActive(false);
        partFade.SetActive(false);
        upgradeButtonFade.SetActive(false);
        closePartsFade.SetActive(false);
        skillFade.SetActive(false);
        useSkillFade.SetActive(false);
        ascendInfoFade.SetActive(false);
        cardsPanelFade.SetActive(false);
        cardsPackFade.SetActive(false);
        albumFade.SetActive(false);
        ascendFade.SetActive(false);

        // The menu fade stays on for steps in blockMenus; for example, during PracticeTapping it
        // remains while the popup fades are hidden.
        if (!blockMenus.Contains(TutorialController.GetStep()))
        {
            menuFade.SetActive(false);
        }
    }

    public override void MakeAction()
    {
        // Only the PracticeTapping step has an action; during any other step MakeAction does
        // nothing.
        if(TutorialController.GetStep() == TutorialStep.PracticeTapping)
        {
            menuFade.SetActive(true);
            StartCoroutine("TapPracticeCoroutine");
        }
    }
    
    public IEnumerator TapPracticeCoroutine()
    {
        menuFade.SetActive(true);
        // Clearing both flags hands control of advancing to this coroutine; they are restored just
        // before it calls ChangeStep itself.
        makeStepOnClose = false;
        makeActionOnCLose = false;
        bool tapEnd = false;
        // Up to three rounds of at most 30 seconds each. After the first or second round without
        // finishing, the reminder popup is shown and practice continues; finishing in any round
        // breaks out at once. Example: finishing 12 seconds into round two sets tapEnd, leaves the
        // inner loop, and with i = 1 reaches the else break, so the step advances after about 42
        // seconds. Never finishing ends after the third round, about 90 seconds, and the step
        // still advances.
        for (int i = 0; i <= 2; i++)
        {
            float time = 0;
            while(time < 30)
            {
                // clicked is set true whenever the reminder is shown, so once that popup closes
                // this condition holds and the finger returns to the tap area.
                if(fingerMover.clicked && !infoPopup.activeSelf)
                {
                    fingerMover.setTarget(FingerMover.FingerTarget.TapTap);
                }
                TutorialController.CheckTapPracticeFinish();
                if (TutorialController.tapPracticeFinished)
                {
                    tapEnd = true;
                    break;
                }
                // Time.deltaTime is scaled time, so the 30-second limit follows the game's time
                // scale.
                time += Time.deltaTime;
                yield return null;
            }
            if(i != 2)
            {
                if (!tapEnd)
                {

                    ShowInfoPopup("tutorial_part1_10", true);
                    fingerMover.clicked = true;
                    fullFade.SetActive(true);
                }
                else
                {
                    break;
                }
            }
        }
        fingerMover.clicked = true;
        makeStepOnClose = true;
        makeActionOnCLose = true;

        TutorialController.ChangeStep(TutorialType.Basic);
    }
    private IEnumerator StartNitro()
    {
        int t = 0;
        while (t < 20)
        {
            yield return new WaitForSeconds(1f);
            t++;
        }
        // No nitro panel counts the taps in this game, so the nitro lesson follows after 20 seconds.
        if (TutorialController.GetStep() == TutorialStep.BeatFirstOpponent)
        {
            TutorialController.ChangeStep(TutorialType.Basic);
        }
    }
}
