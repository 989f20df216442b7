/*
 * Central UI hub for the game scene, reached through the static instance that Awake sets. Start
 * subscribes to menu-panel and skill events and adds a PointerDown listener that sends screen taps
 * to Tap. Tap forwards game taps to GameController, plays sounds and hit-tests the trophy. The
 * backQueue list works as a stack of open windows. Windows push themselves when shown and pop when
 * closed, and Escape closes the top one. The class also picks tap and crit particle systems by
 * active skills, toggles menu pages, and spawns floating tap texts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using MIVEFEN.Localization;
using UnityEngine.EventSystems;
using DG.Tweening;
using MIVEFEN;

public class GUIController : MonoBehaviour
{
    public static GUIController instance;

    [HideInInspector]
    public RectTransform mainCanvas;

    public AchievmentPaneController achievmentsPane;

    public RectTransform menuPanel;

    public OptionsPane optionsPane;

    public GarageController garage;

    public SkillInfoPane skillInfo;

    public AscendPaneController ascendPane;

    public LeaderboardsController leaderbords;

    public AdPopup adPopup;

    public UpgradeInfoPopup upgradeInfo;

    public DailyController daily;

    public GameObject dailyButton;

    public MenuCompetitionController competitionMenuView;

    public RaterWindow rater;
    public AlternativeRaterWindow rater2;

    public StarterPackControler starterPackController;

    public GameObject achievementsNotification;

    public GameObject garageNotification;

    /// <summary>
    /// Stack of open windows: the last entry is the topmost. AddToBackQueue pushes,
    /// RemoveFromBakcQueue pops, and BackAction and CloseAllWindows close the top entry through its
    /// IClose component.
    /// </summary>
    List<GameObject> backQueue;

    public GameObject tapBonusText;

    public RectTransform tapTextParent;

    public Transform tapTextParentTM;
    public Vector2 tapTextTMScale = Vector2.one;
    
    public CompetitionController competition;
    
    public SkillButtonsController skillButtons;

    public GameObject fade;

    public Canvas canvasCamera;

    [Header("Particles")]
    [SerializeField]
    private ParticleSystem tapNormalParticleSystem;

    [SerializeField]
    private ParticleSystem tapSkillParticleSystem;

    [SerializeField]
    private ParticleSystem critNormalParticleSystem;

    [SerializeField]
    private ParticleSystem critSkillParticleSystem;

    /// <summary>
    /// Chosen by RefreshTapParticles: the skill variants while Skill_3 (tap) or Skill_4 (crit) is
    /// active, the normal ones otherwise.
    /// </summary>
    private ParticleSystem currentTapParticleSystem;
    private ParticleSystem currentCritParticleSystem;

    /// <summary>
    /// Local anchor around which tap particles spawn. Start and MenuHidden set it to the normal
    /// point, and MenuShown sets it to the menu point.
    /// </summary>
    private Vector3 tapParticleSystemPos;

    [SerializeField]
    private Transform tapParticleNormalPoint;

    [SerializeField]
    private Transform tapParticleMenuPoint;

    [SerializeField]
    private ParticleSystem ambientSkillParticleSystem;

    [SerializeField]
    private Transform ambientParticleBoundPoint1;

    [SerializeField]
    private Transform ambientParticleBoundPoint2;

    /// <summary>
    /// Corner and size of the rectangle where ambient skill particles spawn, taken in Start from
    /// the two bound points.
    /// </summary>
    private Vector3 ambientParticleOrigin;

    private Vector3 ambientParticleBounds;

    [HeaderAttribute("Events")]
    [SerializeField]
    private EventTrigger trigger;

    public BuyBoxPopup buyBoxPopup;
    public CashBarController cashBarController;

    public StarterpackButton starterPackButton;

    public SwipeArrowController swipeArrowController;

    public AudioSource tapSource;

    /// <summary>
    /// Starts at DateTime's default value, so the first tap always counts as far enough from the
    /// previous one.
    /// </summary>
    DateTime lastTapTime;

    public BuyDiamondsPopup buyDiamondsPopup;

    public NoInternetPopup noInternetPopup;

    public Animation trophyRewardAnim;
    public TextMesh trophyRewardText;

    public Animation trophyHardCashAnimation;

    public GameObject loaderBlendPrefab;

    public BlueprintAnimationController blueprintAnimation;
    public BlueprintAnimationContainer blueprintContainer;

    /// <summary>
    /// While true, Escape is ignored and RemoveFromBakcQueue removes nothing.
    /// </summary>
    public bool crewHiring;

    private void Awake()
    {
        crewHiring = false;
        // Awake creates the queue and sets the singleton before any Start runs, so other
        // components can use GUIController.instance from their own Start.
        backQueue = new List<GameObject>();
        mainCanvas = GetComponent<RectTransform>();
        instance = this;
    }

    void Start()
    {
        // These subscriptions are undone in OnDestroy. MenuPanel.instance must already exist when
        // Start runs.
        MenuPanel.instance.ShowAction += MenuShown;
        MenuPanel.instance.CloseAction += MenuHidden;

        SkillsManager.ActivateSkillAction += SkillUsed;

        tapParticleSystemPos = tapParticleNormalPoint.localPosition;

        // Builds a PointerDown entry in code and adds it to the inspector-assigned EventTrigger,
        // so every press on that UI element calls Tap with its pointer data.
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((data) => { Tap((PointerEventData)data); });
        trigger.triggers.Add(entry);

        ambientParticleOrigin = ambientParticleBoundPoint1.localPosition;
        // Example: bound point 1 at (0,0) and point 2 at (100,50) give origin (0,0) and bounds
        // (100,50). PlayAmbientSkillParticles then spawns inside that rectangle.
        ambientParticleBounds = ambientParticleBoundPoint2.localPosition - ambientParticleBoundPoint1.localPosition;

        // Picks the starting particle systems, because SkillUsed only runs when a skill activates
        // later.
        RefreshTapParticles();
    }

    private void OnDestroy()
    {
        MenuPanel.instance.ShowAction -= MenuShown;
        MenuPanel.instance.CloseAction -= MenuHidden;

        SkillsManager.ActivateSkillAction -= SkillUsed;
    }

    /// <summary>
    /// Called on every skill activation. It re-picks the tap and crit particles and starts or stops
    /// the ambient particle loop.
    /// </summary>
    private void SkillUsed()
    {
        RefreshTapParticles();

        bool ambientActive = SkillsManager.GetSkillActive(SkillID.Skill_3, SkillActivationMethod.Any) ||
                                SkillsManager.GetSkillActive(SkillID.Skill_4, SkillActivationMethod.Any);

        if (ambientActive)
        {
            // The IsInvoking check stops a second activation from scheduling a second repeating
            // call on top of the first.
            if (!IsInvoking("PlayAmbientSkillParticles"))
            {
                // Plays one ambient burst every 0.2 seconds, starting 0.2 seconds from now, until
                // CancelInvoke runs when neither Skill_3 nor Skill_4 is active.
                InvokeRepeating("PlayAmbientSkillParticles", 0.2f, 0.2f);
            }
        }
        else
        {
            CancelInvoke("PlayAmbientSkillParticles");
        }
    }

    private void PlayAmbientSkillParticles()
    {
        // Random.value lies in [0,1], so each axis gets a point between the origin and origin plus
        // bounds. The z offset stays 0.
        Vector3 particlePos = ambientParticleOrigin + new Vector3(ambientParticleBounds.x * UnityEngine.Random.value, ambientParticleBounds.y * UnityEngine.Random.value, 0);
        ambientSkillParticleSystem.transform.localPosition = particlePos;

        ambientSkillParticleSystem.Play();
    }

    private void RefreshTapParticles()
    {
        currentTapParticleSystem = SkillsManager.GetSkillActive(SkillID.Skill_3, SkillActivationMethod.Any) ? tapSkillParticleSystem : tapNormalParticleSystem;
        currentCritParticleSystem = SkillsManager.GetSkillActive(SkillID.Skill_4, SkillActivationMethod.Any) ? critSkillParticleSystem : critNormalParticleSystem;
    }

    /// <summary>
    /// While the menu panel is open, the menu buttons stop taking input and tap particles move to
    /// the menu anchor. MenuHidden reverses both.
    /// </summary>
    private void MenuShown()
    {
        DisableButtons();

        tapParticleSystemPos = tapParticleMenuPoint.localPosition;
    }

    private void MenuHidden()
    {
        EnableButtons();

        tapParticleSystemPos = tapParticleNormalPoint.localPosition;
    }

    /// <summary>
    /// These Will* pairs hide the particles on the starter pack and tournament buttons while a
    /// full-screen window or blur is shown, and turn them back on afterwards.
    /// </summary>
    public void WillShowFullScreenWindow()
    {
        starterPackButton.ActiveParticles(false);
        tournamentButton.SetParticleActive(false);
    }

    public void WillHideFullScreenWindow()
    {
        starterPackButton.ActiveParticles(true);
        tournamentButton.SetParticleActive(true);
    }

    public void WillShowFullScreenBlur()
    {
        starterPackButton.ActiveParticles(false);
        tournamentButton.SetParticleActive(false);
    }

    public void WillHideFullScreenBlur()
    {
        starterPackButton.ActiveParticles(true);
        tournamentButton.SetParticleActive(true);
    }

    public CanvasGroup menuButtonsGroup;

    /// <summary>
    /// Turning off blocksRaycasts together with interactable makes the group ignore pointer input
    /// completely, not just show as disabled.
    /// </summary>
    private void DisableButtons()
    {
        menuButtonsGroup.blocksRaycasts = false;
        menuButtonsGroup.interactable = false;
    }

    private void EnableButtons()
    {
        menuButtonsGroup.blocksRaycasts = true;
        menuButtonsGroup.interactable = true;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackAction();
        }
    }

    public void TrophyRewardAnimation(string rewardText)
    {
        StartCoroutine(TrophyRewardAnimationCoroutine(rewardText));
    }

    /// <summary>
    /// Shows the text, plays the animation, waits exactly the clip's length and then hides the text
    /// again. A second call during playback sets the text and restarts the same animation.
    /// </summary>
    IEnumerator TrophyRewardAnimationCoroutine(string rewardText)
    {
        trophyRewardText.gameObject.SetActive(true);

        trophyRewardText.text = rewardText;

        trophyRewardAnim.Play();
        yield return new WaitForSeconds(trophyRewardAnim.clip.length);

        trophyRewardText.gameObject.SetActive(false);
    }


    public void CloseAllWindows()
    {
        // The loop ends only when each Close pops its own entry through RemoveFromBakcQueue. Every
        // queued window therefore needs an IClose that does so, and crewHiring has to be false.
        while (backQueue.Count > 0)
        {
            var obj = backQueue[backQueue.Count - 1].GetComponent<IClose>();
            if (obj != null)
            {
                obj.Close();
            }
        }
        starterPackButton.ActiveParticles(true);
        instance.tournamentButton.SetParticleActive(true);
    }

    public bool IsBackQueueEmpty()
    {
        if (backQueue.Count > 0)
        {
            return false;
        }
        return true;
    }

    public void AddToBackQueue(GameObject item)
    {
        backQueue.Add(item);
    }

    /// <summary>
    /// Always removes the last entry, whichever window calls it, so windows must close in reverse
    /// order of opening for the stack to stay in step. An empty queue is left as is.
    /// </summary>
    public void RemoveFromBakcQueue()
    {
        if (crewHiring)
        {
            return;
        }
        if (backQueue.Count > 0)
        {
            backQueue.RemoveAt(backQueue.Count - 1);
        }
    }

    void BackAction()
    {
        // Escape does nothing while hiring crew, while the ad-off popup is active, or while the
        // ascend reward window is active.
        if (crewHiring || adOffPopup.gameObject.activeSelf || GameController.Instance.ascendReward.gameObject.activeSelf)
        {
            return;
        }

        // Outside a tutorial, Escape closes the topmost queued window, or opens the exit popup
        // when nothing is queued. During a tutorial, the queue is skipped and Escape only toggles
        // the exit popup.
        if (TutorialController.currentTutorial == TutorialType.None)
        {
            if (backQueue.Count > 0)
            {
                var obj = backQueue[backQueue.Count - 1].GetComponent<IClose>();
                if (obj != null)
                {
                    obj.Close();
                }
            }
            else
            {
                exitPopup.Show();
            }
        }
        else
        {
            if (!exitPopup.gameObject.activeSelf)
            {
                exitPopup.Show();
            }
            else
            {
                exitPopup.Close();
            }
        }
    }

    /// <summary>
    /// Static setup step for the UI. It uses instance, so it may run only after Awake. The
    /// tournament button is turned on only after at least one ascend, and only once the tournament
    /// system has initialized.
    /// </summary>
    public static void Init()
    {
        MenuPanel.instance.Init();
        instance.cashBarController.Init();
        instance.competition.Init();
        instance.skillButtons.RefreshButtons();
        if (PlayerDataController.AscendsCount > 0 && TournamentManager.Initialized)
        {
            instance.tournamentButton.SetActive(true);
        }
        instance.garage.carNotification.Init();
    }

    public void Tap(PointerEventData eventData)
    {
        // Taps are ignored during the tutorial's Turn step.
        if (TutorialController.GetStep() == TutorialStep.Turn)
        {
            return;
        }

        // The gap between taps is measured on server time. lastTapTime is updated even for ignored
        // taps, so a burst of presses less than 5 ms apart counts only its first press.
        var diff = PlayfabManager.Instance.ServerTime - lastTapTime;
        lastTapTime = PlayfabManager.Instance.ServerTime;

        if (diff.TotalMilliseconds >= 5)
        {
            PlayerDataController.TapCount++;
            GameController.Instance.Tap(1);
            // The tap sound plays only while Skill_5 is active by either the normal or the ad
            // route.
            if (SkillsManager.GetSkillActive(SkillID.Skill_5) || SkillsManager.GetSkillAdActive(SkillID.Skill_5))
            {
                tapSource.Play();
            }

            // eventData can be null when Tap is called from code, and then the trophy hit test is
            // skipped.
            if (Trophy.instance.activated && eventData != null)
            {
                TryTappingTrophy(eventData.pressPosition);
            }
        }
    }

    private void TryTappingTrophy(Vector2 tapScreenPos)
    {
        // Casts from the active scene camera through the tap point, only up to 10 units and only
        // against the Trophy layer. Without an active camera it does nothing.
        Camera activeCamera = SceneCameraHolder.instance.GetActiveCamera();
        if (!activeCamera)
        {
            return;
        }

        Ray ray = activeCamera.ScreenPointToRay(tapScreenPos);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, 10, LayerMask.GetMask("Trophy")))
        {
            TrophyCollider trophyCollider = hitInfo.transform.GetComponent<TrophyCollider>();
            if (trophyCollider)
            {
                trophyCollider.Pressed();
            }
        }
    }

    public void ShowUpSwipeInfo()
    {
        swipeArrowController.ActiveSwipeUp();
    }

    public void ShowLeftSwipeInfo()
    {
        swipeArrowController.ActiveSwipeLeft();
    }

    public void ShowRightSwipeInfo()
    {
        swipeArrowController.ActiveSwipeRight();
    }

    public void HideUpSwipeInfo()
    {
        // Hides all swipe arrows, but only when the up arrow is one of those showing.
        if (swipeArrowController.isUpActive)
            swipeArrowController.DeactiveAll(true);
    }

    public void HideSwipeInfo()
    {
        if (swipeArrowController.isUpActive || swipeArrowController.isLeftActive || swipeArrowController.isRightActive)
            swipeArrowController.DeactiveAll(true);
    }

    public void ShowAdPopup()
    {
        // The reward is picked and stored on AdRewardController before the popup opens.
        AdRewardController.Instance.currentReward = AdRewardController.Instance.GetReward();
        adPopup.Show();
    }


    public void TurnRight()
    {
    }

    public void TurnLeft()
    {
    }

    /// <summary>
    /// Menu page toggle, repeated for each page below. A locked page does nothing. A different page
    /// is switched to, and pressing the page that is already selected closes the panel. The premium
    /// shop variant has no lock check.
    /// </summary>
    public void BasicUpgradesButton()
    {
        if (MenuPanel.instance.lockerController.GetLockerState((int)MenuPanelEnum.BasicUpgrades))
        {
            return;
        }
        if (MenuPanel.instance.menuPanelEnum != MenuPanelEnum.BasicUpgrades)
        {
            MenuPanel.instance.Show(MenuPanelEnum.BasicUpgrades);
        }
        else
        {
            MenuPanel.instance.Close();
        }
    }

    public void AscendUpgradesButton()
    {
        if (MenuPanel.instance.lockerController.GetLockerState((int)MenuPanelEnum.AscendUpgrades))
        {
            return;
        }
        if (MenuPanel.instance.menuPanelEnum != MenuPanelEnum.AscendUpgrades)
        {
            MenuPanel.instance.Show(MenuPanelEnum.AscendUpgrades);
        }
        else
        {
            MenuPanel.instance.Close();
        }
    }

    public void SkillsMenuButton()
    {
        if (MenuPanel.instance.lockerController.GetLockerState((int)MenuPanelEnum.SkillsMenu))
        {
            return;
        }
        if (MenuPanel.instance.menuPanelEnum != MenuPanelEnum.SkillsMenu)
        {
            MenuPanel.instance.Show(MenuPanelEnum.SkillsMenu);
        }
        else
        {
            MenuPanel.instance.Close();
        }
    }

    public void CardsMenuButton()
    {
        if (MenuPanel.instance.lockerController.GetLockerState((int)MenuPanelEnum.CardsMenu))
        {
            return;
        }
        if (MenuPanel.instance.menuPanelEnum != MenuPanelEnum.CardsMenu)
        {
            MenuPanel.instance.Show(MenuPanelEnum.CardsMenu);
        }
        else
        {
            MenuPanel.instance.Close();
        }
    }

    public void PremiumShopButton()
    {
        if (MenuPanel.instance.menuPanelEnum != MenuPanelEnum.PremiumShop)
        {
            MenuPanel.instance.Show(MenuPanelEnum.PremiumShop);
        }
        else
        {
            MenuPanel.instance.Close();
        }
    }

    public void DebugResetPlayerPrefs()
    {
        PlayerPrefsController.DeleteAll();
    }

    /// <summary>
    /// Both Options and Achievements close the menu panel and register in the back queue, so Escape
    /// can close them. Garage, leaderboards and competition are opened without queueing here.
    /// </summary>
    public void ShowOptions()
    {
        MenuPanel.instance.Close();
        optionsPane.Show();
        AddToBackQueue(optionsPane.gameObject);
    }

    public void ShowAchievments()
    {
        MenuPanel.instance.Close();
        AddToBackQueue(achievmentsPane.gameObject);
        achievmentsPane.Show();
    }

    public void ShowGarage()
    {
        MenuPanel.instance.Close();
        garage.Show(false);
    }

    public void ShowLeaderboards()
    {
        MenuPanel.instance.Close();
        leaderbords.Show();
    }

    public void ShowUpgradeInfo(BasicUpgradeType type)
    {
        upgradeInfo.Show(type);
    }

    public void ShowDaily(bool force = false)
    {
        // Opens only when the daily manager allows it, unless force is set. An open garage is
        // closed after the daily window is shown.
        if (DailyManager.Instance.canShowDaily || force)
        {
            daily.Show();
            if (garage.gameObject.activeSelf)
            {
                garage.Close();
            }
        }
    }

    public void ShowRater(int variant)
    {
        // Variant 1 opens the alternative rater. Any other value opens the default one.
        if (variant == 1)
        {
            rater2.Show();
        }
        else
        {
            rater.Show();
        }
    }

    public GameObject thanksPopup;

    public ExitPopup exitPopup;

    /// <summary>
    /// Hides the button particles and adds the window blur. CloseThanksPopup undoes these steps in
    /// reverse order.
    /// </summary>
    public void ShowThanksPopup()
    {
        starterPackButton.ActiveParticles(false);
        tournamentButton.SetParticleActive(false);
        thanksPopup.SetActive(true);
        GameController.Instance.addBlurOnWindow();
    }

    public void CloseThanksPopup()
    {
        GameController.Instance.removeBlurOnWindow();
        thanksPopup.SetActive(false);
        starterPackButton.ActiveParticles(true);
        tournamentButton.SetParticleActive(true);
    }

    public void ShowStarterPackButtonFunction()
    {
        int lastStarterPackIndex = GameController.Instance.starterPackManager.LoadLastStarterPackIndex();
        starterPackController.ShowStarterPack(lastStarterPackIndex);
    }

    public void ShowStarterPack(int index)
    {
        // Does nothing while the daily window is active. Otherwise it shows the pack and
        // re-initializes the starter pack button.
        if (!daily.gameObject.activeSelf)
        {
            starterPackController.ShowStarterPack(index);
            starterPackButton.Init();
        }
    }

    private Vector3 GetUICamPos(Vector3 pos)
    {
        // Converts a screen point to a world point through the UI camera. Both tap-text paths pass
        // their position through this.
        return canvasCam.ScreenToWorldPoint(pos);
    }

    public void CreateTapText(string text, TapTextType type)
    {
        // With at least one active touch, the text goes at the pointer's converted position.
        // Otherwise it goes at a random place on screen.
        if (Input.touchCount > 0)
        {
            Vector2 pos = GetUICamPos(Input.mousePosition);
            CreateTapText(text, type, pos);
        }
        else
        {
            CreateTapTextInRandomPlace(text, type);
        }
    }

    public void PlayTapParticles(bool crit)
    {
        // Offsets the anchor by a random point within 30 units, then restores the anchor's z, so
        // the scatter stays in the anchor's plane.
        Vector3 pos = tapParticleSystemPos + UnityEngine.Random.insideUnitSphere * 30f;
        pos.z = tapParticleSystemPos.z;

        if (crit)
        {
            currentCritParticleSystem.transform.localPosition = pos;
            currentCritParticleSystem.Play();
        }
        else
        {
            currentTapParticleSystem.transform.localPosition = pos;
            currentTapParticleSystem.Play();
        }
    }

    public void CreateTapTextInRandomPlace(string text, TapTextType type)
    {
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;

        // The integer Range excludes its maximum, so x falls in [0, width) and y in [100, height).
        // This keeps texts out of the bottom 100 pixels.
        Vector3 pos = new Vector3(UnityEngine.Random.Range(0, screenWidth), UnityEngine.Random.Range(100, screenHeight), 0f);
        Vector2 UIpos = GetUICamPos(pos);

        CreateTapText(text, type, UIpos);
    }

    private void CreateTapText(string text, TapTextType tapTextType, Vector2 pos)
    {
        // Takes a TapText from the prefab holder, activates it and reparents it under the
        // text-mesh parent before placing it.
        TapText tapTextInstance = GamePrefabHolder.instance.GetTapText();
        tapTextInstance.gameObject.SetActive(true);

        tapTextInstance.transform.parent = tapTextParentTM;
        // X is negated and both axes are scaled. For example, pos (2,3) with a scale of (1,1)
        // gives local position (-2,3,0).
        tapTextInstance.transform.localPosition = new Vector3(-pos.x * tapTextTMScale.x, pos.y * tapTextTMScale.y, 0);
        tapTextInstance.Set(text, tapTextType);
        tapTextInstance.PlaySound(tapTextType);
    }

    public void ShowCompetition()
    {
        MenuPanel.instance.Close();

        competition.Show();
    }

    public void ShowBuyBoxPopup(int type)
    {
        // The int argument is cast directly to BoxType before the popup is set up and shown.
        buyBoxPopup.Init((BoxType)type);
        buyBoxPopup.Show();
    }

    public void PlayBlueprintPerkAnim(int[] ids)
    {
        // Adds one blueprint entry per car id, named by the car's localized title and using the
        // shared blueprint sprite. An empty array adds nothing.
        for (int i = 0; i < ids.Length; i++)
        {
            int id = ids[i];
            CarData type = CarContainer.Instance.GetCar(id);
            string name = MIVEFEN.Localization.LocalizationManager.GetText(type.localizationId);
            blueprintContainer.AddBlueprint(name, SpriteHolder.instance.blueprintSprite);
        }
    }

    public Camera canvasCam;

    public PlayerPrefsConflictPopup playerPrefsConflictPopup;

    public FailPopup failPopup;

    public FacebookConflictPopup facebookConflictPopup;

    public WrongSessionTicketPopup wrongSessionTicketPopup;

    public TournamentButtonController tournamentButton;
    public StartTournamentPopup startTournamentPopup;

    public RewardsPanePopup rewardsPanePopup;
    public ActiveTournamentPopup activeTournamentPopup;
    public FinishTournamentPopup finishTournamentPopup;

    public void OpenTournament()
    {
        TournamentManager.OpenTournamentPopup();
    }

    //resources sprite
    public Sprite blueprintIcon;
    public Sprite currencyPremiumIcon;
    public Sprite currencyCollectIcon;
    public Sprite cashCaseIcon;
    public Sprite nitroBurstIcon;
    public Sprite firstPlaceIcon;
    public Sprite secondPlaceIcon;
    public Sprite thirdPlaceIcon;
    public Sprite textPlaceIcon;

    public StageMapPreview stageMapPreview;
    public AdOffPopup adOffPopup;
}
