/*
 * Runs the part-upgrade section of the tutorial on the base class's popup cycle. Steps() prepares
 * the fades, the finger target and the popup for the current step. MakeAction() is called after a
 * popup close has advanced the step, and it opens the upgrades menu or closes windows. Upgrade
 * item 0 from BasicUpgradeItemsController is the part the masks track and the one that gets
 * bought.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeTutorial : TutorialClass {

    public GameObject fullFade;
    public GameObject partFade;
    public GameObject upgradeButtonFade;
    public GameObject closePartsFade;

    public RectTransform partMask;
    public RectTransform upgradeButton;
    public RectTransform upgradeButtonMask;
    public RectTransform closeButton;
    public RectTransform closeMask;

    public Button mainCloseButton;
    // Start is called before the first frame update
    void Start() {
        makeStepOnClose = true;
        makeActionOnCLose = true;
        blockTap = false;
    }

    public void Steps() {
        switch (TutorialController.GetStep()) {
            case TutorialStep.BuyFirstUpgradePopup:
                // blockTap is raised first so the popup shown by UnlockMenuAndStartTut stays
                // untappable until BlockTap clears it 1.5 s later. Menu locker 0 is the one
                // unlocked here.
                blockTap = true;
                StartCoroutine(UnlockMenuAndStartTut(0, "tutorial_part2_1"));
                fullFade.SetActive(true);
                break;
            case TutorialStep.PartsPopup:
                ShowInfoPopup("tutorial_part2_2");
                TutorialGUIControllsr.instance.menuFade.SetActive(false);
                fingerMover.setTarget(FingerMover.FingerTarget.OpenParts);
                partFade.SetActive(true);
                break;
            case TutorialStep.BuyUpgrade:
                ShowInfoPopup("tutorial_part2_3");
                upgradeButtonFade.SetActive(true);
                break;
            case TutorialStep.CloseParts:
                BasicUpgradeItem steering = BasicUpgradeItemsController.instance.GetBasicUpgradeItem(0);
                // The upgrade is bought in code before this step's popup appears. The part mask is
                // then laid over that item, and the close mask copies the size just given to the
                // close button from the main close button.
                steering.BuyUpgrade(false);
                ShowInfoPopup("tutorial_part2_4");
                closePartsFade.SetActive(true);
                partMask.transform.position = steering.gameObject.transform.position;
                partMask.sizeDelta = GetRectSize(steering.gameObject.transform);

                closeButton.transform.position = mainCloseButton.transform.position;
                closeButton.sizeDelta = GetRectSize(mainCloseButton.transform);
                closeMask.transform.position = mainCloseButton.transform.position;
                closeMask.sizeDelta = closeButton.sizeDelta;

                fingerMover.setTarget(FingerMover.FingerTarget.CloseParts);
                break;
            case TutorialStep.PartsEnd:
                GUIController.instance.CloseAllWindows();
                // This step shows no popup; it closes the windows and advances at once.
                TutorialController.ChangeStep(TutorialController.currentTutorial);
                break;
        }
    }


    public override void DeactiveFades() {
        base.DeactiveFades();
        fullFade.SetActive(false);
        partFade.SetActive(false);
        upgradeButtonFade.SetActive(false);
        closePartsFade.SetActive(false);
    }

    public override void MakeAction() {
        switch (TutorialController.GetStep()) {
            case TutorialStep.BuyUpgrade:
                MenuPanel.instance.Show(MenuPanelEnum.BasicUpgrades);
                BasicUpgradeItem steering = BasicUpgradeItemsController.instance.GetBasicUpgradeItem(0);

                // Both the button and its mask are placed on item 0's buy button once the
                // BasicUpgrades menu has been shown above, and share that button's size.
                upgradeButton.transform.position = upgradeButtonMask.transform.position = steering.buyButton.transform.position;
                upgradeButton.sizeDelta = upgradeButtonMask.sizeDelta = GetRectSize(steering.buyButton.transform);
                fingerMover.setTarget(FingerMover.FingerTarget.UpgradePart);
                break;
            case TutorialStep.CloseParts:
                break;
            case TutorialStep.Finish:
                GUIController.instance.CloseAllWindows();
                break;
        }
    }

}
