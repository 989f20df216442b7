/*
 * Drives a full-screen garage window where the player pages through cars by number, sees each
 * car's bonuses and lock state, buys missing blueprints with premium currency and selects a car.
 * Show slides the panel in, or snaps it when forced, registers it with the back queue and the
 * full-screen window count, and disables the main camera after 0.6 s. Close reverses those steps,
 * slides the panel up by the canvas height and deactivates it 0.5 s later. currentCarNumber is the
 * shared cursor: the paging methods move it and Refresh pushes that car's data into every child
 * view.
 */
using DG.Tweening;
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using MIVEFEN;

public class GarageController : MonoBehaviour, IClose, IGuiControl
{
    /// <summary>
    /// Car shown in the garage, 1-based and wrapping within the car count; Show resets it to the
    /// selected car, and it only becomes the selected car through SetCurrentCarAction.
    /// </summary>
    private int currentCarNumber;
    public Text countText;
    public LocalizedLabel garageTitle;
    public LocalizedLabel garageBonusInfo;
    public CarBonusView[] carBonuses;
    public GameObject changeCarGroup;
    public Garage garage;
    public Image changeCarButton;
    public LocalizedLabel changeCarText;
    public LocalizedLabel carName;
    public GarageProgressBar progressBar;
    public GameObject changeCarButtonObject;
    public BlueprintButtonController blueprintButtonController;
    public Animation blueprintsButtonAnim;
    public GarageLockerController lockerController;
    public CarNotificationController carNotification;
    public GameObject particle;
    public GameObject glows;

    private RectTransform rectTransform;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    /// <summary>
    /// Cancelling the pending HideCam matters when the window closes within 0.6 s of opening;
    /// otherwise the camera would be switched off after it was re-enabled here.
    /// </summary>
    public void OnHide(){
        MainCam.instance.EnableCamera();
        CancelInvoke("HideCam");
    }

    void HideCam(){
        MainCam.instance.DisableCamera();
    }

    /// <summary>
    /// The 0.6 s delay outlasts the 0.5 s slide-in tween, so the camera is still on while the panel
    /// moves.
    /// </summary>
    public void OnShow() {
        Invoke("HideCam", 0.6f);
    }

    public void Show(bool force = false)
    {
        GUIController.instance.WillShowFullScreenWindow();
        OnShow();
        glows.SetActive(false);
        ProgressBarController.instance.BlockAnimation = true;
        gameObject.SetActive(true);
        currentCarNumber = CarManager.Instance.GetCurrentCarID();
        garage.Show();
        Refresh();

        // force snaps the panel to y = 0 at once; otherwise any running tween, such as a
        // half-finished close slide, is killed before the 0.5 s slide-in starts.
        if (force)
        {
            rectTransform.localPosition = new Vector3(rectTransform.localPosition.x, 0, rectTransform.localPosition.z);
        }
        else
        {
            rectTransform.DOKill();
            rectTransform.DOLocalMoveY(0, 0.5f);
        }

        GUIController.instance.AddToBackQueue(gameObject);
        GameController.Instance.AddFullScreenWindow();
        // Also cancels a Hide still pending from a recent Close, which would otherwise deactivate
        // the panel right after it reopens.
        StopAllCoroutines();
        StartCoroutine("HideLockers");
        GUIController.instance.garageNotification.SetActive(false);
    }

    /// <summary>
    /// Hides the menu panel's lockers 0.35 s into the slide-in; Close restores them through
    /// SetLockers.
    /// </summary>
    IEnumerator HideLockers()
    {
        yield return new WaitForSeconds(0.35f);
        MenuPanel.instance.lockerController.HideLockers();
    }

    public void Close()
    {
        GUIController.instance.WillHideFullScreenWindow();
        OnHide();
        ProgressBarController.instance.BlockAnimation = false;
        rectTransform.DOKill();
        // Hide deactivates the object once this 0.5 s tween has run.
        rectTransform.DOLocalMoveY(GUIController.instance.mainCanvas.rect.height, 0.5f);
        StartCoroutine("Hide");
        garage.Close();
        GUIController.instance.RemoveFromBakcQueue();
        MenuPanel.instance.SetLockers();
        GameController.Instance.RemoveFullScreenWindow();
        GameController.Instance.RefreshGarageLevel();
        // Stops a blueprint purchase still waiting in one of its delays, so it cannot refresh or
        // open popups after the window closes.
        StopCoroutine("BuyBlueprintsCoroutine");
    }

    IEnumerator Hide()
    {
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Ignored while the purchase animation plays. The number wraps past the last car: with 5 cars,
    /// 5 becomes 1. Only forward paging clears the new car's notification.
    /// </summary>
    public void NextCar()
    {
        if (garage.carBuyAnimation.isPlaying)
            return;

        currentCarNumber++;
        if (currentCarNumber > CarContainer.Instance.GetCarsCount())
        {
            currentCarNumber = 1;
        }

        Refresh();
        carNotification.RemoveNotification(currentCarNumber);
    }

    /// <summary>
    /// Mirror of NextCar: 1 wraps to the car count, and the car's notification is left in place.
    /// </summary>
    public void BeforeCar()
    {
        if (garage.carBuyAnimation.isPlaying)
            return;

        currentCarNumber--;
        if (currentCarNumber < 1)
        {
            currentCarNumber = CarContainer.Instance.GetCarsCount();
        }

        Refresh();
    }

    /// <summary>
    /// Three states: the shown car is already selected (gray button, change group hidden,
    /// current-car text), it is locked (gray, group shown), or it is unlocked and selectable
    /// (green, group shown). Only the last branch touches interactable, and it never sets it back
    /// to false.
    /// </summary>
    private void SetChangeCarButton()
    {
        if (currentCarNumber == CarManager.Instance.GetCurrentCarID())
        {
            changeCarButton.sprite = SpriteHolder.instance.grayButtonSprite;
            changeCarGroup.gameObject.SetActive(false);

            changeCarText.localizationId = "garage_current_car_text";
            changeCarText.Refresh();
        }
        else
        {
            if (!CarManager.Instance.IsCarUnlock(currentCarNumber))
            {
                changeCarButton.sprite = SpriteHolder.instance.grayButtonSprite;
                changeCarGroup.gameObject.SetActive(true);

                changeCarText.localizationId = "garage_change_car_text";
                changeCarText.Refresh();
            }
            else
            {
                changeCarButton.sprite = SpriteHolder.instance.greenButtonSprite;
                changeCarGroup.gameObject.SetActive(true);

                changeCarText.localizationId = "garage_change_car_text";
                changeCarText.Refresh();

                changeCarButton.GetComponent<Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// Needs at least three entries in carBonuses, one for each bonus field of CarData.
    /// </summary>
    private void SetBonuses()
    {
        CarData car = CarContainer.Instance.GetCar(currentCarNumber);
        carBonuses[0].Init(car.bonus1);
        carBonuses[1].Init(car.bonus2);
        carBonuses[2].Init(car.bonus3);
    }

    /// <summary>
    /// Rebuilds all views from currentCarNumber and the managers' stored state; every action here
    /// that changes a car, its blueprints or the selection ends by calling it.
    /// </summary>
    public void Refresh()
    {
        RefreshGarageLevel();

        CarData car = CarContainer.Instance.GetCar(currentCarNumber);
        countText.text = string.Format("{0}/{1}", currentCarNumber.ToString(), CarContainer.Instance.GetCarsCount().ToString());
        SetBonuses();

        carName.Refresh(car.localizationId);

        lockerController.Refresh(currentCarNumber);

        // During the CarAnimation tutorial step the change-car button keeps its current look.
        if (TutorialController.GetStep() != TutorialStep.CarAnimation)
        {
            SetChangeCarButton();
        }

        blueprintButtonController.SetBlueprintsButton(currentCarNumber);
        garage.SetCar(car.prefabName);

        carNotification.Refresh(currentCarNumber);
    }

    /// <summary>
    /// Level is clamped to at least 1, and each level above 1 adds 10 percent: level 4 gives (4 -
    /// 1) * 10, shown as +30%.
    /// </summary>
    private void RefreshGarageLevel()
    {
        int level = GarageManager.Instance.GetLevel();
        if(level < 1)
        {
            level = 1;
        }

        garageTitle.localizationParams[0] = level.ToString();
        garageTitle.Refresh();
        garageBonusInfo.localizationParams[0] = string.Format("+{0}%", ((level - 1) * 10).ToString());
        garageBonusInfo.Refresh();
        progressBar.SetText();
        progressBar.SetProgressBar();
    }

    public void BuyBlueprints()
    {
        StartCoroutine("BuyBlueprintsCoroutine");
    }

    /// <summary>
    /// After 0.15 s, a car that already has all required blueprints is unlocked, and the press
    /// animation, a 1.5 s wait, a Refresh and the locker animation blend with a 0.9 s wait follow.
    /// Any remaining shortfall is then priced and, for a car still locked, bought at once,
    /// confirmed through the yes/no popup, or sent to the diamond shop.
    /// </summary>
    IEnumerator BuyBlueprintsCoroutine()
    {
        yield return new WaitForSeconds(0.15f);
        if (CarManager.Instance.GetBlueprints(currentCarNumber) >= CarContainer.Instance.GetBlueprint(currentCarNumber))   // currentBlueprint >= maxBlueprint
        {
            CarManager.Instance.UnlockCar(currentCarNumber);
            blueprintsButtonAnim.Play("Garage_button_press_anim");
            yield return new WaitForSeconds(1.5f);
            Refresh();
            blueprintsButtonAnim.Blend("Garage_locker_anim");
            yield return new WaitForSeconds(0.9f);
        }


        // Clamped at 0. After an unlock the cost is therefore zero, and the IsCarUnlock check
        // below skips the purchase.
        int difference = CarContainer.Instance.GetBlueprint(currentCarNumber) - CarManager.Instance.GetBlueprints(currentCarNumber);
        if (difference < 0)
        {
            difference = 0;
        }

        // The price is per missing blueprint: 3 missing at a cost of 10 each gives 30.
        BigNumber cost = CarContainer.Instance.GetCost(currentCarNumber) * difference;
        if (!CarManager.Instance.IsCarUnlock(currentCarNumber))
        {
            if (PlayerAmountController.Instance.PremiumAmount >= cost)
            {
                // During the Cars tutorial the purchase runs without asking for confirmation.
                if (TutorialController.currentTutorial == TutorialType.Cars)
                {
                    BuyBlueprintsAction();
                }
                else
                {
                    GameController.Instance.yesNoPopup.yesButtonAction += BuyBlueprintsAction;
                    GameController.Instance.yesNoPopup.Show();
                }
            }
            else
            {
                // Only the missing part is passed: a cost of 30 with 12 premium on hand gives 18.
                float dCost = (cost - PlayerAmountController.Instance.PremiumAmount).GetAmountFloat();
                GUIController.instance.buyDiamondsPopup.Show(dCost);
            }
        }
    }

    /// <summary>
    /// Recomputes the shortfall and cost when it runs instead of reusing the values priced before
    /// the popup. It then deducts premium and adds exactly the missing blueprints. It does not
    /// unlock the car; that happens when a later BuyBlueprints call passes the count check at its
    /// start.
    /// </summary>
    private void BuyBlueprintsAction()
    {
        int difference = CarContainer.Instance.GetBlueprint(currentCarNumber) - CarManager.Instance.GetBlueprints(currentCarNumber);
        if (difference < 0)
        {
            difference = 0;
        }

        BigNumber cost = CarContainer.Instance.GetCost(currentCarNumber) * difference;
        PlayerAmountController.Instance.PremiumAmount -= cost;
        CarManager.Instance.AddBlueprints(currentCarNumber, difference);
        Refresh();
    }

    public void ChangeCar()
    {
        // Acts only for an unlocked car that is not already selected; Refresh below runs in every
        // case.
        if (currentCarNumber != CarManager.Instance.GetCurrentCarID()
            && CarManager.Instance.IsCarUnlock(currentCarNumber))
        {
            if (TutorialController.currentTutorial == TutorialType.Cars)
            {
                SetCurrentCarAction();
            }
            else
            {
                GameController.Instance.yesNoPopup.yesButtonAction += SetCurrentCarAction;
                GameController.Instance.yesNoPopup.Show();
            }
        }
        Refresh();
    }



    /// <summary>
    /// Selects the shown car, consumes the CarChange perk and refreshes the views.
    /// </summary>
    void SetCurrentCarAction()
    {
        CarManager.Instance.SetCurrentCar(currentCarNumber);
        PerkManager.Instance.Use(PerkType.CarChange);
        Refresh();
    }
    /// <summary>
    /// Adds one blueprint to the shown car and refreshes the views; no animation is started here.
    /// </summary>
    public void PlayCarAnim()
    {
        CarManager.Instance.AddBlueprints(currentCarNumber, 1);
        Refresh();
    }
}
