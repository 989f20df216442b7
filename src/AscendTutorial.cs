/*
 * Drives the ascend part of the tutorial: Steps reads the current TutorialStep and sets up that
 * step's popup text key, the fade overlay that highlights one area, and the pointing finger's
 * target. Two coroutines delay a step, one polling until the shared GUI fade is gone and one
 * pausing briefly after the skills menu opens. Whenever a fade is shown, the starter pack and
 * tournament button particles are switched off, and DeactiveFades switches them back on while
 * hiding every fade this class owns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AscendTutorial : TutorialClass
{
    public GameObject fullFade;
    public GameObject menuFade;
    public GameObject buttonFade;
    public GameObject ascendInfoFade;

    void Start()
    {
        makeStepOnClose = true;
        makeActionOnCLose = true;
        blockTap = false;
    }

    public void Steps()
    {
        // Only the step that is current at call time is handled; steps not listed here fall
        // through to default and change nothing.
        switch (TutorialController.GetStep())
        {
            case TutorialStep.StartAscending:
                GameController.Instance.batteryController.WakeUp();
                StartCoroutine("WaitingForBox");              
               
                break;
            case TutorialStep.AscendInfo:
                
                 ShowInfoPopup("tutorial_part5_2", true);
                 fullFade.SetActive(true);    
                 GUIController.instance.starterPackButton.ActiveParticles(false);
                 GUIController.instance.tournamentButton.SetParticleActive(false);
                 fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);

                break;
            case TutorialStep.OpenAscendPanel:

                
                 ShowInfoPopup("tutorial_part3_2", true);
                 menuFade.SetActive(true);
                GUIController.instance.starterPackButton.ActiveParticles(false);
                GUIController.instance.tournamentButton.SetParticleActive(false);
                fingerMover.setTarget(FingerMover.FingerTarget.OpenSkills);

                break;
            case TutorialStep.AscendAction:
                                    
                 MenuPanel.instance.Show(MenuPanelEnum.SkillsMenu, true, false);
                 // A value of 1 scrolls the skills list to its top, so the list starts from a
                 // fixed position before the button fade appears.
                 SkillItemsController.instance.ScrollView.verticalNormalizedPosition = 1f;
                 SkillItemsController.instance.ascendButton.UnableButton();
                 StartCoroutine(waitSec());
                break;
            case TutorialStep.AscendInfoPopup:

                ShowInfoPopup("tutorial_part5_4", true);
                SkillItemsController.instance.AscendReset(true);
                ascendInfoFade.SetActive(true);
                GUIController.instance.starterPackButton.ActiveParticles(false);
                GUIController.instance.tournamentButton.SetParticleActive(false);
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);

                break;
            case TutorialStep.AscendLeagueInfo:

                ShowInfoPopup("tutorial_part5_5", true);
                ascendInfoFade.SetActive(true);
                GUIController.instance.starterPackButton.ActiveParticles(false);
                GUIController.instance.tournamentButton.SetParticleActive(false);
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);

                break;
            case TutorialStep.Finish:
                GUIController.instance.CloseAllWindows();
                MenuPanel.instance.SetLockers();
                break;
            default:
                break;
        }
    }
    private IEnumerator WaitingForBox()
    {
        // Polls every two seconds rather than every frame, so the popup may appear up to two
        // seconds after the fade hides.
        while (GUIController.instance.fade.activeSelf)
        {
            yield return new WaitForSeconds(2f);
        }
        // Taps are blocked from here on, and the step's popup is shown through the base coroutine,
        // which is started by name with the popup's text key as its argument.
        blockTap = true;
        StartCoroutine("CloseWindowsAndShowPopup", "tutorial_part5_1");
        fullFade.SetActive(true);
        GUIController.instance.starterPackButton.ActiveParticles(false);
        GUIController.instance.tournamentButton.SetParticleActive(false);
    }


    public override void DeactiveFades()
    {
        GUIController.instance.starterPackButton.ActiveParticles(true);
        GUIController.instance.tournamentButton.SetParticleActive(true);
        fullFade.SetActive(false);
        menuFade.SetActive(false);
        buttonFade.SetActive(false);
        ascendInfoFade.SetActive(false);
    }
    private IEnumerator waitSec()
    {
        // For 0.45 seconds the screen is fully faded and taps are blocked; only after that wait is
        // the popup shown and the full fade swapped for the button fade around the ascend button.
        blockTap = true;
        fullFade.SetActive(true);
        GUIController.instance.starterPackButton.ActiveParticles(false);
        GUIController.instance.tournamentButton.SetParticleActive(false);
        yield return new WaitForSeconds(.45f);
        blockTap = false;
        

        ShowInfoPopup("tutorial_part5_3", true);
        fullFade.SetActive(false);
        buttonFade.SetActive(true);
        fingerMover.setTarget(FingerMover.FingerTarget.AscendButton);

    }

}
