/*
 * Guides the player after a lost boss fight: open the car parts, buy the engine upgrade, close the
 * panel and retry the boss. Steps shows each step's popup, fade and finger target, while
 * MakeAction does the step's work when it is called; for BuyEngine it tops up soft currency, opens
 * the upgrades menu and places the highlight over the engine's buy button. Highlight masks are
 * moved and resized at run time from the live positions and sizes of the target UI elements.
 */
using UnityEngine;
using System.Collections;
using MIVEFEN.Localization;
using UnityEngine.UI;
using MIVEFEN;

public class BossLoseTutorial : TutorialClass
{
    public GameObject fullFade;
    public GameObject openPartFade;
    public GameObject upgradeButtonFade;
    public GameObject closePartsFade;
    public GameObject bossFightFade;

    public RectTransform partMask;
    public RectTransform upgradeButton;
    public RectTransform upgradeButtonMask;
    public RectTransform closeButton;
    public RectTransform closeMask;
    public Button mainCloseButton;

    void Start()
    {
        makeStepOnClose = true;
        makeActionOnCLose = true;
        blockTap = false;
    }

    public void Steps()
    {

        switch (TutorialController.GetStep())
        {
            case TutorialStep.BossLoseStart:
                // Taps are blocked, and StartBossTut closes all windows and shows the first popup
                // two seconds later.
                blockTap = true;
                StartCoroutine("StartBossTut");
                break;
            case TutorialStep.OpenCarParts:
                
                 ShowInfoPopup("tutorial_part_10_3", true);
                 
                 fingerMover.setTarget(FingerMover.FingerTarget.OpenBoss);
                 openPartFade.SetActive(true);
                break;
            case TutorialStep.BuyEngine:

                 ShowInfoPopup("tutorial_part_10_4", true);
                 upgradeButtonFade.SetActive(true);
                break;
            case TutorialStep.CloseCarParts:
                // Item 1 is the engine in both CloseCarParts and MakeAction; here the upgrade is
                // bought as soon as the step is entered.
                BasicUpgradeItem engine = BasicUpgradeItemsController.instance.GetBasicUpgradeItem(1);
                engine.BuyUpgrade(false);
                ShowInfoPopup("tutorial_part_10_2", true);
                closePartsFade.SetActive(true);
                // The part mask is placed and sized over the engine item, and both the close
                // button overlay and the close mask copy the real close button's position and
                // size, so the highlight lines up wherever the layout puts it.
                partMask.transform.position = engine.gameObject.transform.position;
                partMask.sizeDelta = GetRectSize(engine.gameObject.transform);

                closeButton.transform.position = mainCloseButton.transform.position;
                closeButton.sizeDelta = GetRectSize(mainCloseButton.transform);
                closeMask.transform.position = mainCloseButton.transform.position;
                closeMask.sizeDelta = closeButton.sizeDelta;
                
                fingerMover.setTarget(FingerMover.FingerTarget.CloseBoss);
                break;
            case TutorialStep.BossFight:
                GameController.Instance.blend.blend.gameObject.SetActive(false);
                

                ShowInfoPopup("tutorial_part_10_5", true);
                bossFightFade.SetActive(true);

                fingerMover.setTarget(FingerMover.FingerTarget.BossFight);
                break;
            case TutorialStep.Finish:
                ProgressBarController.instance.InitBossBattle();
                GUIController.instance.CloseAllWindows();
                break;
        }
    }
    private IEnumerator StartBossTut()
    {
        GUIController.instance.CloseAllWindows();
        yield return new WaitForSeconds(2);
        ShowInfoPopup("tutorial_part_10_1", true);
        fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
        fullFade.SetActive(true);
    }



    public override void DeactiveFades()
    {
        fullFade.SetActive(false);
        openPartFade.SetActive(false);
        upgradeButtonFade.SetActive(false);
        closePartsFade.SetActive(false);
        bossFightFade.SetActive(false);
        
    }

    public override void MakeAction()
    {
        
        switch (TutorialController.GetStep())
        {
            case TutorialStep.BuyEngine:
                BasicUpgradeItem engine = BasicUpgradeItemsController.instance.GetBasicUpgradeItem(1);
                // Guarantees at least 100 soft currency for the purchase: a balance of 40 becomes
                // 100, while 250 is left untouched.
                if(PlayerAmountController.Instance.SoftAmount < 100)
                {
                    PlayerAmountController.Instance.SoftAmount = 100;
                }
                // The menu is opened first; the buy button's position and size are then copied to
                // both the button overlay and its mask.
                MenuPanel.instance.Show(MenuPanelEnum.BasicUpgrades, true, false);
                Transform maskee = upgradeButtonMask.transform;
                Vector3 pos = engine.buyButton.transform.position;
                upgradeButton.transform.position = pos;
                maskee.position = pos;
                RectTransform mask = upgradeButtonMask;
                Vector2 currentSize = GetRectSize(engine.buyButton.transform);
                upgradeButton.sizeDelta = currentSize;
                mask.sizeDelta = currentSize;
                fingerMover.setTarget(FingerMover.FingerTarget.BuyEngine);
                break;
            case TutorialStep.BossFight:
                MenuPanel.instance.Close();
                
                break;
            case TutorialStep.Finish:
                
                GUIController.instance.CloseAllWindows();
                break;
        }

    }
}
