/*
 * Runs the cars tutorial: open the garage, get blueprints, unlock a car, receive a key perk and
 * change car. It only proceeds when the current car ID is 12; with any other car the tutorial is
 * skipped at CarStart. Steps sets each step's popup, fade and finger target, the garage is
 * refreshed after each animated reward, and WaitForCarAnimEnd pauses the game during the unlock
 * animation and then advances the step itself. MakeAction makes sure blueprints are held before
 * the unlock.
 */
using System.Collections;
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

public class CarsTutorial : TutorialClass
{
    public GameObject fullFade;
    public GameObject garageButtonFade;
    public GameObject getBlueprintFade;
    public GameObject ulockCarFade;
    public GameObject carAnimFade;
    public GameObject changeCarFade;
    public GameObject closeGarageFade;

    public BlueprintAnimationController blueprintAnimation;
    public LocalizedLabel text;

    public Animation garageLockerAnim;

    public GameObject perkNofitication;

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
            case TutorialStep.CarStart:
                // Any other current car skips the cars tutorial, hides the shared menu fade and
                // returns without saving the started flag.
                if (CarManager.Instance.GetCurrentCarID() != 12)
                {
                    TutorialController.skipCars();
                    TutorialGUIControllsr.instance.menuFade.SetActive(false);
                    return;
                }
                PlayerPrefsController.SetBool("CarTutorialStarted", true);
                blockTap = true;

                // Taps are blocked, and CarsStart is invoked one second later; it hides the menu
                // fade and shows the first popup through the base coroutine.
                Invoke("CarsStart", 1);
                break;
            case TutorialStep.OpenGarage:

                 ShowInfoPopup("tutorial_part_9_2", true);
                garageButtonFade.SetActive(true);
                garageLockerAnim.Play("TutorialGarageLockerAnim");
                 fingerMover.setTarget(FingerMover.FingerTarget.OpenGarage);
                break;
            case TutorialStep.GaregeDescription:
                 GUIController.instance.garage.Show(false);
                 ShowInfoPopup("tutorial_part_9_3", true);
                 fullFade.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.GetBlueprint:
                
                 ShowInfoPopup("tutorial_part_9_4", true);
                 getBlueprintFade.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.UnlockCar:
                // The garage locker image is reset to white, the blueprint reward animation is
                // played and the garage is refreshed before the unlock popup appears.
                garageLockerAnim.GetComponentInParent<Image>().color = Color.white;
                blueprintAnimation.Set(string.Empty, SpriteHolder.instance.blueprintSprite, true);

                blueprintAnimation.Play(false);
                GUIController.instance.garage.Refresh();

                 ShowInfoPopup("tutorial_part_9_5", true);
                 ulockCarFade.SetActive(true);
                 fingerMover.setTarget(FingerMover.FingerTarget.UnlockCar);

                break;
            case TutorialStep.CarAnimation:
                // One CarChange perk is granted before the blueprints are spent, and this step
                // advances only when WaitForCarAnimEnd finishes, not on a popup click.
                PerkManager.Instance.Add(PerkType.CarChange, 1);
                GUIController.instance.garage.BuyBlueprints();
                StartCoroutine("WaitForCarAnimEnd");
                carAnimFade.SetActive(true);
                break;
            case TutorialStep.GetKey:
                // Clears the car animation fade and all other fades before the key popup.
                DeactiveFades();
                 ShowInfoPopup("tutorial_part_9_6", true);
                 fullFade.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.ChangeCar:

                
                                           
                // The reward animation is reused with the key sprite and a +1 label to show the
                // granted perk.
                blueprintAnimation.Set(string.Empty, SpriteHolder.instance.perkKey, true);
                text.RefreshExplicit("+1");
                blueprintAnimation.Play(false);
                GUIController.instance.garage.Refresh();
                 ShowInfoPopup("tutorial_part_9_7", true);
                 changeCarFade.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.ChangeCar);

                break;
            case TutorialStep.CloseGarage:
                GUIController.instance.garage.ChangeCar();
                 ShowInfoPopup("tutorial_part_9_8", true);
                 closeGarageFade.SetActive(true);
                    fingerMover.setTarget(FingerMover.FingerTarget.CloseGarage);
                break;
            case TutorialStep.Finish:
                GUIController.instance.garageNotification.SetActive(false);
                perkNofitication.SetActive(false);
                GUIController.instance.garage.Close();
                break;
            default:
                break;
        }
    }

    private void CarsStart()
    {
        TutorialGUIControllsr.instance.menuFade.SetActive(false);

        StartCoroutine(CloseWindowsAndShowPopup("tutorial_part_9_1"));
        fullFade.SetActive(true);
    }
    private IEnumerator WaitForCarAnimEnd()
    {
        GameController.Instance.StopGame();
        MIVEFEN.TimeSmoother.instance.ForceStop();
        // The game and the time smoother stay stopped for 6.75 seconds while the unlock animation
        // plays; both are restarted before the step is advanced.
        yield return new WaitForSeconds(6.75f);
        MIVEFEN.TimeSmoother.instance.ForceStart();
        GameController.Instance.StartGame();
        TutorialController.ChangeStep(TutorialType.Cars);
        
    }

    public override void DeactiveFades()
    {
        fullFade.SetActive(false);
        garageButtonFade.SetActive(false);
        getBlueprintFade.SetActive(false);
        ulockCarFade.SetActive(false);
        carAnimFade.SetActive(false);
        changeCarFade.SetActive(false);
        closeGarageFade.SetActive(false);
    }

    public override void MakeAction()
    {
        if(TutorialController.GetStep() == TutorialStep.UnlockCar)
        {
            // Blueprints for ID 1 are topped up only when none are held: 0 becomes 20, while 5
            // stays 5.
            if (CarManager.Instance.GetBlueprints(1) == 0)
            {
                CarManager.Instance.AddBlueprints(1, 20);
            }
            GUIController.instance.garage.Refresh();



        }
    }
}
