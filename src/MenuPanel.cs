/*
 * Slides a bottom menu panel up and down over the game view and switches which of five sub-menus
 * (basic upgrades, ascend, skills, cards, premium shop) is shown inside it. Awake switches every
 * sub-menu object on, applies tutorial-based tab lockers and measures the screen ratio. Init must
 * run afterwards to initialise the sub-controllers and park the panel in its closed position.
 * Show(MenuPanelEnum) enables the raycasters, registers with the back queue on the first open,
 * swaps the sub-menu and moves the panel up. Close and ForceClose undo each of those steps and
 * hand the cash bar and progress bar back to the game.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using MIVEFEN.PlayFabPhotonPlugin;
using MIVEFEN.Localization;
using UnityEngine.Purchasing;
using Facebook.Unity;
using MIVEFEN;

public class MenuPanel : MonoBehaviour, IClose
{
    /// <summary>
    /// Static instance assigned in Awake; NitroPanel and OptionsPane reach the panel through it.
    /// </summary>
    public static MenuPanel instance;
    public RectTransform buttonsBar;
    public RectTransform basicUpgradesContent;
    public GameObject basicUpgrades;
    public GameObject ascendUpgrades;
    public GameObject skillsMenu;
    public GameObject cardsMenu;
    public GameObject premiumShop;
    private RectTransform rectTransform;
    public GameObject closeButton;
    public MenuGearScore menuGearScore;

    /// <summary>
    /// Enabled on every Show and disabled on every close, so the menu canvases only take input
    /// while the panel is open.
    /// </summary>
    [SerializeField]
    public List<GraphicRaycaster> canvasParent;

    /// <summary>
    /// Set true by Show and false by Close or ForceClose; NitroPanel reads it to keep the fire
    /// effect off while the menu covers the view.
    /// </summary>
    public bool isShow = false;
    public AudioSource openSound;
    public AudioSource slideSound;

    public GameObject unlockCrewFade;

    public MenuLockerController lockerController;
    public MenuTextButtonController textButtonController;
    /// <summary>
    /// Set by ChcekResolution; when true the panel is shortened to 520 and the progress bar
    /// children are hidden while the menu is open.
    /// </summary>
    public bool resolution3to4;

    /// <summary>
    /// Sub-menu currently shown; both close paths reset it to None.
    /// </summary>
    public MenuPanelEnum menuPanelEnum = MenuPanelEnum.None;

    public event Action ShowAction;
    public event Action CloseAction;

    private void Awake()
    {
        instance = this;
        rectTransform = GetComponent<RectTransform>();
        // Every sub-menu object is switched on here; which one is visible is then decided by the
        // controllers' Show and Close calls.
        basicUpgrades.SetActive(true);
        ascendUpgrades.SetActive(true);
        skillsMenu.SetActive(true);
        cardsMenu.SetActive(true);
        premiumShop.SetActive(true);
        SetLockers();

        ChcekResolution();
    }

    /// <summary>
    /// Width over height picks the layout: 768x1024 gives 0.75, inside the open (0.7, 0.8) band, so
    /// the height becomes 520 with the current width kept; 1080x1920 gives 0.5625 and leaves the
    /// size untouched.
    /// </summary>
    private void ChcekResolution()
    {
        float temp = 1f * Screen.width / Screen.height;
        if (temp > 0.7f && temp < 0.8f)
        {
            resolution3to4 = true;
            rectTransform.sizeDelta = new Vector2(rectTransform.rect.width, 520);
        }
        else
        {
            resolution3to4 = false;
        }
    }

    /// <summary>
    /// Clears the tab highlight with -1 and closes every sub-menu, so the panel starts closed with
    /// no tab selected.
    /// </summary>
    public void Init()
    {
        BasicUpgradeItemsController.instance.Init();
        AscendTeamMemberItemsController.instance.Init();
        SkillItemsController.instance.Init();

        var shopController = premiumShop.GetComponent<PremiumShopItemController>();
        shopController.Init();

        textButtonController.SetIcons(-1);
        CloseAllMenus();
        // Closed y: half the canvas height down, the panel height down, then half the buttons bar
        // back up. Canvas 1920, panel 520, bar 100 gives -960 - 520 + 50 = -1430. Both close paths
        // use the same formula.
        rectTransform.localPosition = new Vector3(rectTransform.localPosition.x, -GUIController.instance.mainCanvas.rect.height / 2 - rectTransform.rect.height + buttonsBar.rect.height / 2, rectTransform.localPosition.z);
        // The locker controller passes a tab index to UnlockTextButton, which shows that tab's
        // label.
        lockerController.UnlockAction += textButtonController.UnlockTextButton;
        
        menuGearScore.Init();
    }

    public void UnlockMenu(int id)
    {
        lockerController.UnlockMenu(id);
    }

    /// <summary>
    /// Tabs 0 to 3 each read a tutorial-finished flag that defaults to false: unfinished means
    /// locker on and label hidden, finished means locker off and label shown. Index 4 is never
    /// locked here. Awake calls it, and OptionsPane.Close calls it again to restore lockers it hid.
    /// </summary>
    public void SetLockers()
    {

        if (!PlayerPrefsController.GetBool("UpgradeTutorialFinish",false))
        {
            lockerController.SetLocker(0, true);
            textButtonController.SetTextButtonActive(0, false);
        }
        else
        {
            textButtonController.SetTextButtonActive(0, true);
            lockerController.SetLocker(0, false);
        }

        if (!PlayerPrefsController.GetBool("SkillTutorialFinish",false))
        {
            lockerController.SetLocker(1, true);
            textButtonController.SetTextButtonActive(1, false);
        }
        else
        {
            textButtonController.SetTextButtonActive(1, true);
            lockerController.SetLocker(1, false);
        }

        if (!PlayerPrefsController.GetBool("AscendTutorialFinish",false))
        {
            lockerController.SetLocker(2, true);
            textButtonController.SetTextButtonActive(2, false);
        }
        else
        {
            textButtonController.SetTextButtonActive(2, true);
            lockerController.SetLocker(2, false);
        }
        if (!PlayerPrefsController.GetBool("CardTutorialFinish",false))
        {
            lockerController.SetLocker(3, true);
            textButtonController.SetTextButtonActive(3, false);
        }
        else
        {
            textButtonController.SetTextButtonActive(3, true);
            lockerController.SetLocker(3, false);
        }
    }

    /// <summary>
    /// Kills any running tween first so a pending close slide can't fight this one, moves to y =
    /// -H/2 over 0.5 s, then raises ShowAction.
    /// </summary>
    private void Show()
    {
        isShow = true;
        rectTransform.DOKill();
        rectTransform.DOLocalMoveY(-GUIController.instance.mainCanvas.rect.height / 2, 0.5f);
        if (ShowAction != null)
        {
            ShowAction();
        }
    }

    /// <summary>
    /// Snaps to the open position with no tween and no ShowAction event.
    /// </summary>
    private void ForceShow()
    {
        isShow = true;
        rectTransform.localPosition = new Vector3(rectTransform.localPosition.x, -GUIController.instance.mainCanvas.rect.height / 2, rectTransform.localPosition.z);
    }

    /// <summary>
    /// Opens the panel on a sub-menu, or only swaps the sub-menu if it is already open. Slide
    /// sound, back-queue entry and camera switch happen only when isShow is false, so repeated
    /// calls while open don't stack back-queue entries. force snaps instead of tweening;
    /// cameraChange false keeps the current camera frame.
    /// </summary>
    public void Show(MenuPanelEnum menuPanelEnum, bool force = false, bool cameraChange = true)
    {
        for (int i = 0; i < canvasParent.Count; i++)
        {
            canvasParent[i].enabled = true;
        }

        if (!isShow)
        {
            slideSound.Play();
            GUIController.instance.AddToBackQueue(gameObject);
            if (cameraChange)
            {
                GameController.Instance.blend.ChangeCameraFrame("MenuCamera");
            }
        }


        this.menuPanelEnum = menuPanelEnum;
        SwichMenu(menuPanelEnum);
        if (force)
        {
            ForceShow();
        }
        else
        {
            Show();
        }
        closeButton.SetActive(true);
        menuGearScore.Show();

        // The cash bar is hidden and progress bar animation is blocked while the menu covers them;
        // both close paths reverse this.
        GUIController.instance.cashBarController.Hide();
        ProgressBarController.instance.BlockAnimation = true;

        if (resolution3to4)
        {
            SetVisibleProgress(false);
        }
    }

    /// <summary>
    /// Same teardown as Close but without sounds, tween or CloseAction. There is no isShow check,
    /// so it always switches the camera and removes a back-queue entry.
    /// </summary>
    public void ForceClose()
    {
        for (int i = 0; i < canvasParent.Count; i++)
        {
            canvasParent[i].enabled = false;
        }
        GameController.Instance.blend.ChangeCameraFrame("GamePlayCamera");
        isShow = false;
        rectTransform.localPosition = new Vector3(rectTransform.localPosition.x, -GUIController.instance.mainCanvas.rect.height / 2 - rectTransform.rect.height + buttonsBar.rect.height / 2, rectTransform.localPosition.z);
        textButtonController.SetIcons(-1);
        GUIController.instance.RemoveFromBakcQueue();
        closeButton.SetActive(false);
        menuGearScore.Hide();

        GUIController.instance.cashBarController.Show();
        menuPanelEnum = MenuPanelEnum.None;
        ProgressBarController.instance.BlockAnimation = false;
        CloseAllMenus();

        if (resolution3to4)
        {
            SetVisibleProgress(true);
        }
    }

    /// <summary>
    /// Animated close. CloseAction is raised last, after isShow is false and menuPanelEnum is None,
    /// so handlers see the closed state.
    /// </summary>
    public void Close()
    {
        openSound.Play();
        for (int i = 0; i < canvasParent.Count; i++)
        {
            canvasParent[i].enabled = false;
        }
        slideSound.Play();
        GameController.Instance.blend.ChangeCameraFrame("GamePlayCamera");
        isShow = false;
        rectTransform.DOKill();
        rectTransform.DOLocalMoveY(-GUIController.instance.mainCanvas.rect.height / 2 - rectTransform.rect.height + buttonsBar.rect.height / 2, 0.5f);
        textButtonController.SetIcons(-1);
        GUIController.instance.RemoveFromBakcQueue();
        closeButton.SetActive(false);
        menuGearScore.Hide();

        GUIController.instance.cashBarController.Show();
        menuPanelEnum = MenuPanelEnum.None;
        ProgressBarController.instance.BlockAnimation = false;
        CloseAllMenus();
        if (resolution3to4)
        {
            SetVisibleProgress(true);
        }
        if(CloseAction != null)
        {
            CloseAction();
        }
    }

    /// <summary>
    /// Closes every sub-menu first so only one stays visible, then shows the chosen controller and
    /// highlights its tab. Icon indices don't follow enum order: skills uses 1 and ascend 2,
    /// matching the locker indices in SetLockers. None or any unlisted value leaves all sub-menus
    /// closed.
    /// </summary>
    private void SwichMenu(MenuPanelEnum menuPanelEnum)
    {
        openSound.Play();
        CloseAllMenus();
        switch (menuPanelEnum)
        {
            case MenuPanelEnum.BasicUpgrades:
                BasicUpgradeItemsController.instance.Show();
                textButtonController.SetIcons(0);
                break;

            case MenuPanelEnum.AscendUpgrades:
                AscendTeamMemberItemsController.instance.Show();
                textButtonController.SetIcons(2);
                break;

            case MenuPanelEnum.SkillsMenu:
                SkillItemsController.instance.Show();
                textButtonController.SetIcons(1);
                break;

            case MenuPanelEnum.CardsMenu:
                CardsMenuController.instance.Show();
                textButtonController.SetIcons(3);
                break;

            case MenuPanelEnum.PremiumShop:
                PremiumShopItemController.instance.Show();
                textButtonController.SetIcons(4);
                break;

        }
        GameController.Instance.ForceSetIngameNotifications();
    }

    private void CloseAllMenus()
    {
        unlockCrewFade.SetActive(false);
        BasicUpgradeItemsController.instance.Close();
        AscendTeamMemberItemsController.instance.Close();
        SkillItemsController.instance.Close();
        CardsMenuController.instance.Close();
        PremiumShopItemController.instance.Close();
    }

    /// <summary>
    /// Shows or hides every child of the progress bar. In Farming mode the last child is forced
    /// back on and the time background hidden whatever visible is; otherwise, against a boss
    /// opponent, only the time background is hidden.
    /// </summary>
    private void SetVisibleProgress(bool visible)
    {
        for (int i = 0; i < ProgressBarController.instance.gameObject.transform.childCount; i++)
        {
            ProgressBarController.instance.gameObject.transform.GetChild(i).gameObject.SetActive(visible);
        }
        if(GameManager.gameModeEnum == GameModeEnum.Farming)
        {
            ProgressBarController.instance.gameObject.transform.GetChild(ProgressBarController.instance.gameObject.transform.childCount - 1).gameObject.SetActive(true);
            ProgressBarController.instance.progressBarTimeBackground.SetActive(false);
        }
        else if(StagesManager.LoadCurrentOpponent().type == OpponentType.Boss)
        {
            ProgressBarController.instance.progressBarTimeBackground.SetActive(false);
        }
    }
}
