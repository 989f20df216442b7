/*
 * Runs the skill part of the tutorial as a step machine keyed on TutorialController.GetStep().
 * Steps() sets up the fades, the finger target and the info popup for the current step. When the
 * player dismisses a popup, the base class advances the step and then calls MakeAction(), which
 * opens the skills menu, triggers the skill purchase or restarts play for the step it then reads.
 * Skill item 0 from SkillItemsController is the one the masks track and whose buy button is
 * clicked.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SkillTutorial : TutorialClass {

    public GameObject fullFade;
    public GameObject skillFade;
    public GameObject skillButtonFade;
    public GameObject closeSkillsFade;
    public GameObject useSkillFade;

    public RectTransform skillMask;
    public RectTransform closeButton;
    public RectTransform closeMask;
    public RectTransform skillButton;
    public RectTransform skillButtonMask;

    public Button mainCloseButton;

    // Start is called before the first frame update
    void Start() {
        // Both flags are on, so every accepted popup close both advances the step and then runs
        // MakeAction.
        makeStepOnClose = true;
        makeActionOnCLose = true;
        blockTap = false;
    }

    public void Steps() {
        switch (TutorialController.GetStep()) {
            case TutorialStep.UnlockSkillPopup:
                // Raising blockTap before the coroutine reaches ShowInfoPopup makes BlockTap take
                // its already-blocked branch. Taps on this first popup are then ignored until 1.5
                // s after it appears.
                blockTap = true;
                StartCoroutine(UnlockMenuAndStartTut(1, "tutorial_part3_1"));
                fullFade.SetActive(true);
                break;
            case TutorialStep.OpenSkillMenu:
                fingerMover.setTarget(FingerMover.FingerTarget.OpenSkills);
                ShowInfoPopup("tutorial_part3_2");
                skillFade.SetActive(true);
                break;
            case TutorialStep.UnlockSkill:
                ShowInfoPopup("tutorial_part3_3");
                skillButtonFade.SetActive(true);
                break;
            case TutorialStep.CloseSkill:
                ShowInfoPopup("tutorial_part3_4");
                closeSkillsFade.SetActive(true);
                // The skill mask is moved and sized onto skill item 0's own rect. The close mask
                // and close button copy the main close button's position and size, so the cut-outs
                // match the real UI wherever it is laid out.
                SkillItem repulsion = SkillItemsController.instance.GetSkillItem(0);
                skillMask.transform.position = repulsion.gameObject.transform.position;
                skillMask.sizeDelta = GetRectSize(repulsion.gameObject.transform);

                closeMask.transform.position = closeButton.transform.position = mainCloseButton.transform.position;
                closeMask.sizeDelta = closeButton.sizeDelta = GetRectSize(mainCloseButton.transform);

                fingerMover.setTarget(FingerMover.FingerTarget.CloseSkills);
                break;
            case TutorialStep.SkillEnd:
                break;
            case TutorialStep.UseSkill:
                fullFade.SetActive(false);
                // SkillEnd left this fade fully transparent, so it is hidden here and given a 70%
                // black tint again, ready for EndPopup to show it.
                fullFade.GetComponent<Image>().color = new Color(0, 0, 0, 0.7f);
                blockTap = false;
                ShowInfoPopup("tutorial_part3_5");

                fingerMover.setTarget(FingerMover.FingerTarget.UseSkill);
                useSkillFade.SetActive(true);
                break;
            case TutorialStep.EndPopup:
                ShowInfoPopup("tutorial_part3_6");
                fullFade.SetActive(true);
                // Fires skill 0 directly while the final popup is on screen.
                GameController.Instance.skills[0].Run();
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
        }
    }

    private IEnumerator UnlockMenuAndStartTut() {
        MenuPanel.instance.UnlockMenu(1);
        yield return new WaitForSeconds(1f);
        StartCoroutine("CloseWindowsAndShowPopup", "tutorial_part3_1");
    }

    public override void MakeAction() {
        switch (TutorialController.GetStep()) {
            case TutorialStep.UnlockSkill:
                MenuPanel.instance.Show(MenuPanelEnum.SkillsMenu);
                SkillItem repulsion = SkillItemsController.instance.GetSkillItem(0);

                skillButton.transform.position = repulsion.buyButton.transform.position;
                skillButton.sizeDelta = GetRectSize(repulsion.buyButton.transform);
                skillButtonMask.transform.position = repulsion.buyButton.transform.position;
                skillButtonMask.sizeDelta = GetRectSize(repulsion.buyButton.transform);
                fingerMover.setTarget(FingerMover.FingerTarget.BuySkill);
                break;
            case TutorialStep.CloseSkill:
                // The finish flag is saved first. The purchase then runs by invoking the buy
                // button's click handlers in code, as if the player had tapped it.
                PlayerPrefsController.SetBool("SkillTutorialFinish", true);
                SkillItem repul = SkillItemsController.instance.GetSkillItem(0);
                repul.buyButton.onClick.Invoke();
                break;
            case TutorialStep.SkillEnd:
                GameController.Instance.StartGame();
                // With blockTap set, the transparent full-screen fade serves as an invisible tap
                // blocker while the game runs. WaitForTutorial advances the step after 1.4 s of
                // scaled time.
                fullFade.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                blockTap = true;
                fullFade.SetActive(true);
                GUIController.instance.CloseAllWindows();
                StartCoroutine("WaitForTutorial");
                break;
        }
    }

    IEnumerator WaitForTutorial() {
        yield return new WaitForSeconds(1.4f);
        TutorialController.ChangeStep(TutorialController.currentTutorial);
    }

    public override void DeactiveFades() {
        fullFade.SetActive(false);
        skillFade.SetActive(false);
        useSkillFade.SetActive(false);
        closeSkillsFade.SetActive(false);
        skillButtonFade.SetActive(false);
    }
}
