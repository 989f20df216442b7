/*
 * Runs the main opponent loop for the scene. Stage, boss and farming entry points (InitStage,
 * InitBossBattle, InitOpponents) reset the spawn counter and spawn a first opponent. Each frame
 * Update then drains that opponent's HP with passive gear-score damage, and taps add more. On a
 * defeat, GameManager gets the result and a short countdown schedules the next spawn; a boss whose
 * timer runs out switches the game to farming. The controller also counts open full-screen and
 * blur windows to switch audio snapshots and the blur camera, initialises many managers in Start,
 * and saves progress and schedules notifications on pause and quit.
 */
using MIVEFEN.PlayFabPhotonPlugin;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using MIVEFEN.Localization;
using System.Diagnostics;
using MIVEFEN;
using UnityEngine.EventSystems;
using MIVEFEN.AssetBundles;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance; set by the first Awake to run, or by the Instance getter if it
    /// is read before any controller exists.
    /// </summary>
    private static GameController instance;

    /// <summary>
    /// Seconds left to drain the current opponent's HP at the current passive damage rate;
    /// recomputed each frame in ApplyPassiveDPS and passed to the progress bar, and 100 when that
    /// damage is zero.
    /// </summary>
    private float timeToDefeat;
    private float distanceToPlayerReal;
    private float opponentCarSpeed;
    private float playerCarSpeed;
    private float playerOpponentSpeedDiff;
    private const int maxSpawnedOpponent = 1;
    private int spawnedOpponent;
    /// <summary>
    /// Reward for the current opponent, recomputed by RefreshReward and InitReward from
    /// GameManager.RewardForOpponent.
    /// </summary>
    private BigNumber reward;
    /// <summary>
    /// False until OnApplicationPause has run once, so the resume branch only deletes notifications
    /// from the second call on.
    /// </summary>
    private bool afterStart;
    /// <summary>
    /// While true, Update returns right after refreshing gear scores, which freezes HP drain, boss
    /// timers and respawns.
    /// </summary>
    private bool gameStop;

    public List<CardInformations> addedCards;
	public bool canOpenBox;

    public BlendController blend;
	public CardAlbumController cardAlbum;
	public CardsMenuController cardMenu;
	public AchievmentPaneController achievmentPane;
	public SkillBase[] skills;
    public GameObject trophyPrefab;

	public IAPManager iapStore;
	public float saveTime;
    public StarterPackManager starterPackManager;
    public TutorialGUIControllsr tutorialGUI;
    public CardBoxController boxController;

    //fullscreen window blur
    public Transform playerCamera;
    public BlurBehind canvasCamera;
    /// <summary>
    /// Number of windows that asked for the blur; canvasCamera stays enabled while it is at least
    /// 1.
    /// </summary>
    int blurActiveWindows = 0;

    public AscendRewardPopup ascendReward;
    public Text nicknameText;
    public LocalizedLabel garageLevelText;

    public bool offlineAds;

    public BatterySavingController batteryController;

    public AudioSource globalButtonSource;
    public AudioMixer masterMixer;
    public AudioMixerGroup carMixer;

    public EventSystem eventSystem;
    public Image ascendSplash;

    //music transition
    public AudioMixerSnapshot gameSnapshot;
    public AudioMixerSnapshot fullScreenWindowSnapshot;
    public AudioMixerSnapshot menuSnapshot;

    public Transform player;
    /// <summary>
    /// The opponent being fought, or null between a defeat and the next spawn; Update uses null to
    /// run the respawn countdown instead of combat.
    /// </summary>
    OpponentController _currentOpponent;
    /// <summary>
    /// Number of open full-screen windows; audio uses fullScreenWindowSnapshot while it is above 0
    /// and gameSnapshot once it falls below 1.
    /// </summary>
    int fullScreenWindowOpen;
    OpponentController currentOpponent
    {
        get { return _currentOpponent; }
        set
        {
            _currentOpponent = value;
        }
    }

    /// <summary>
    /// Added to the stage's opponent count shown on the progress bar; DefeatCurrentOpponent sets it
    /// from the LessStages ascend bonus after each boss.
    /// </summary>
    public int lessStages;

    #region Bonu Cash

    private bool bonuCashIsActive;
    public bool BonuCashIsActive
    {
        get { return bonuCashIsActive; }
        set
        {
            // The action fires only on a change from true to false, before the field is updated;
            // setting true, or false while already false, fires nothing. While the flag is true,
            // InitReward and HandleCashPerTap double rewards.
            if (bonuCashIsActive && !value)
            {
                if (BonuCashActiveAction != null)
                {
                    BonuCashActiveAction();
                }
            }
            bonuCashIsActive = value;
        }
    }
    public Action BonuCashActiveAction;
    public GameObject CashMultiplerItem;
    public GameObject CashMultiplerIcon;
    #endregion

    public IngameNotificationController[] ingameNotificationControllers;

	#region exposing variables

	public const float minimalOvertakeTime = 1f;
    public AnimationCurve diffCurve;

    #endregion

    private float newSpeedDiff;
    private float startSpeedDiff;
    private BigNumber lastClampedGS;

    #region constants

    public const float minimalOpponentSpeed = 10f;

    #endregion

    /// <summary>
    /// Set in Awake to minimalOpponentSpeed plus distanceValue, e.g. 10 + 15 = 25 with the
    /// defaults, and returned by GetMaxPlayerSpeed.
    /// </summary>
    private float maxPlayerSpeed;

    public YesNoPopup yesNoPopup;

    #region respawn

    /// <summary>
    /// Delay in seconds between a defeat and the next spawn; DefeatCurrentOpponent sets the
    /// countdown to it and Update counts it down.
    /// </summary>
    private const float OpponentRespawnTime = 0.5f;

    private float timeUntilOpponentRespawn;

    #endregion

    /// <summary>
    /// Cap on the spawn counter outside farming; InitStage sets it to the stage's opponent count.
    /// </summary>
    int maxOpponents = 20;

	#region variables

	public bool turnamentFirstAnim = true;
    public float distanceValue = 15f;

	public float carsSpeed = 40;

	#endregion

	#region GS

	public float GetMaxPlayerSpeed()
	{
		return maxPlayerSpeed;
	}

	#endregion

    /// <summary>
    /// Creates a new GameObject with a controller when none exists. That component's Awake runs
    /// inside AddComponent while instance is still null, so it keeps itself as the instance.
    /// </summary>
    public static GameController Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("GameController");
                instance = go.AddComponent<GameController>();
            }

            return instance;
        }
        set { instance = value; }
    }

    public bool GameStop
    {
        get
        {
            return gameStop;
        }
    }
    #region monobehaviour methods

    private void Awake()
    {
        maxPlayerSpeed = minimalOpponentSpeed + distanceValue;
        PlayerGearScoreController.Init();

        if (MainLoaderSplash.instance != null)
        {
            MainLoaderSplash.instance.DestroyLoader();
        }

        gameStop = false;

        blurActiveWindows = 0;

        NotificationManager.Instance.Init();
        spawnedOpponent = 0;

        // The first controller to wake becomes the shared instance; any later one destroys its own
        // GameObject, so only one survives.
        if (instance == null || instance == this)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    private void Start()
    {
        GameManager.Init();
        fullScreenWindowOpen = 0;

        // Converts half a centimetre to pixels: Screen.dpi counts dots per inch and an inch is
        // 2.54 cm, so at 320 dpi the threshold is (int)(0.5 * 320 / 2.54) = 62 pixels.
        eventSystem.pixelDragThreshold = (int)(0.5f * Screen.dpi / 2.54f);

        if (Trophy.instance == null)
        {
            Instantiate(trophyPrefab);
        }
        if (SocialMedia.IsLoggedToGoogle())
        {
            iapStore.Init();
        }

        cardAlbum.Init();
        cardMenu.Init();
        achievmentPane.Init();
        // The starter pack is only set up once the skill tutorial's stored flag is true.
        if(PlayerPrefsController.GetBool("SkillTutorialFinish", false))
        {
            starterPackManager.Init();
        }
        TutorialStart();
        SetDaily();
        StaticCoroutineAnchor.StartCoro(PlayerAmountController.Instance.UpdateSoftC());
        // A stored ascend reward above 0 shows its popup here and blocks the offline soft reward
        // further down, so at most one of the two is given at start.
        if (PlayerPrefsController.GetFloat("Ascend_Reward", 0) > 0)
        {            
            ascendReward.Show();
        }

        // On the first launch no nickname is stored, so a random one is generated before the label
        // reads it.
        if (PlayerPrefsController.GetString("PlayerNickname", string.Empty) == string.Empty)
        {
            SetPlayerNickname();
        }

        nicknameText.text = PlayerPrefsController.GetString("PlayerNickname", string.Empty);

        // Each reported conflict between saved prefs from different devices opens the conflict
        // popup in OnPlayerPrefstDifferentDevices.
        PlayfabManager.Instance.playerPrefstDifferentDevices += OnPlayerPrefstDifferentDevices;

        AudioController.Instance.Init(masterMixer);

        if (PlayerPrefsController.GetFloat("Ascend_Reward", 0) <= 0)
        {
            AddSoftFromOff.AddOfflineSoft();
        }

        if (TournamentManager.tournamentsEnabled == true)
        {
            TournamentManager.TryInit();
        }

        StartIngameNotifications();
        // Uses the same tournament index formula as SetTournamentAndGP, e.g. stage 23 gives (22 /
        // 5) % 10 = 4.
        GUIController.instance.competitionMenuView.TournamentAnimation((StagesDataController.LoadCurrentStageNumber() - 1) / 5 % 10);

        // Started by name, so StopCoroutine with the same string can end it.
        StartCoroutine("DailyCoroutine");

        RefreshGarageLevel();
    }

    /// <summary>
    /// Every 15 seconds after the skill tutorial is finished, shows the daily button when the
    /// server hour is 12 or later and a daily can be collected. It never hides the button.
    /// </summary>
    IEnumerator DailyCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(15f);
            if (TutorialController.GetSkillTutorialFinish())
            {
                if (PlayfabManager.Instance.ServerTime.Hour >= 12 && DailyManager.Instance.CanCollectDaily())
                {
                    GUIController.instance.dailyButton.SetActive(true);
                }
            }
        }
    }

    private void StartIngameNotifications()
    {
        for(int i = 0; i < ingameNotificationControllers.Length; i++)
        {
            // Null slots in the array are skipped.
            if(ingameNotificationControllers[i] != null)
            {
                ingameNotificationControllers[i].StartNotifications();
            }
        }
    }
    public void ForceSetIngameNotifications()
    {
        for (int i = 0; i < ingameNotificationControllers.Length; i++)
        {
            ingameNotificationControllers[i].ForceSetNotification();
        }
    }

    private void OnPlayerPrefstDifferentDevices(PlayerPrefsData playerPrefsData)
    {
        GUIController.instance.playerPrefsConflictPopup.Show(playerPrefsData);
    }

    public void LinkFacebookToPlayfab()
    {
        // Clears any pending retry, so a manual call while a retry is scheduled still leaves only
        // one link attempt in flight.
        CancelInvoke("LinkFacebookToPlayfab");
        PlayfabManager.Instance.LinkFacebook(LinkFacebookResult);
    }

    private void LinkFacebookResult(bool success, FacebookUserData? user)
    {
        // If a failure carries user data, the conflict popup is shown. If it carries none, the
        // link is retried every 5 seconds until it succeeds. Success needs no further action here.
        if (!success)
        {
            if (user != null)
            {
                GUIController.instance.facebookConflictPopup.Show(user.Value);
            }
            else
            {
                Invoke("LinkFacebookToPlayfab", 5f);
            }
        }
    }

    void SetPlayerNickname()
    {
        System.Random rng = new System.Random();
        // Next(100000) yields 0 to 99999 and "D5" pads it to five digits, e.g. 42 becomes
        // "Player00042".
        string nickname = "Player" + rng.Next(100000).ToString("D5");
        PlayerPrefsController.SetString("PlayerNickname", nickname);
    }

    public void RefreshGarageLevel()
    {
        // Writes the garage level into the label's first localization parameter before refreshing
        // the text.
        garageLevelText.localizationParams[0] = GarageManager.Instance.GetLevel().ToString();
        garageLevelText.Refresh();
    }

    private void LateUpdate()
    {
        // Runs after every Update each frame, so prefs changed during the frame are saved.
        PlayerPrefsController.SaveAll();
    }

    void SetDaily()
    {
        // Before the skill tutorial is finished nothing changes. After it, the daily window is
        // shown when the tutorial step is Finish, and the button's visibility mirrors
        // CanCollectDaily.
        if(PlayerPrefsController.GetBool("SkillTutorialFinish", false) == false)
        {
            return;
        }
        if (TutorialController.GetStep() == TutorialStep.Finish)
        {
            GUIController.instance.ShowDaily(false);
        }

        if (DailyManager.Instance.CanCollectDaily() == false)
        {
            GUIController.instance.dailyButton.SetActive(false);
        }
        else
        {
            GUIController.instance.dailyButton.SetActive(true);
        }
    }

    void TutorialStart()
    {
        if (TutorialController.tutorialFinished == false)
        {
            // While a tutorial is unfinished, its current step is shown and the blend is hidden.
            tutorialGUI.MakeStep(TutorialController.currentTutorial);
            blend.HideBlend();
        }
    }

    public void AddFullScreenWindow()
    {
        // Add and Remove must be called in pairs. Each Add fades to the full-screen snapshot over
        // 1 second, and Remove fades back to the game snapshot once the count drops below 1.
        fullScreenWindowOpen += 1;
        if (fullScreenWindowOpen > 0)
        {
            fullScreenWindowSnapshot.TransitionTo(1f);
        }

    }

    public void RemoveFullScreenWindow()
    {
        fullScreenWindowOpen -= 1;
        if (fullScreenWindowOpen < 1)
        {
            gameSnapshot.TransitionTo(1f);
        }
    }

    public bool isFullScreenWindowOpen()
    {
        return fullScreenWindowOpen > 0;
    }

    public void addBlurOnWindow()
    {
        // Each call adds one to the blur count and turns on the blur camera; removeBlurOnWindow
        // turns it off when the count falls below 1.
        GUIController.instance.WillShowFullScreenBlur();
        blurActiveWindows += 1;
        if (canvasCamera.enabled == false)
        {
            canvasCamera.enabled = true;
        }
    }

    public void removeBlurOnWindow()
    {
        GUIController.instance.WillHideFullScreenBlur();
        blurActiveWindows -= 1;
        if (blurActiveWindows < 1 && canvasCamera.enabled == true)
        {
            canvasCamera.enabled = false;
        }
    }

    public void ActivateSkill(SkillID id) //used by unity events 
    {
        // Indexes skills by the SkillID's integer value, so the array order must match the enum;
        // this is also reachable from Unity events.
        skills[(int)id].Run();
    }

    public void ActivateSkillFromAd(SkillID id)
    {
        skills[(int)id].AdRun();
    }

	#region Buttons 

    public void RotateCarsds(BoxType type, bool daily = false)
    {
		// A daily box is free. Otherwise CollectAmount must cover the box's collectCost, which is
		// deducted after the box is created. In both cases cards are then rolled from the box and
		// added to the albums.
		if(PlayerAmountController.Instance.CollectAmount >=BoxesContainer.Instance.GetBox(type).collectCost || daily)
		{
            if (daily)
            {
                boxController.InstantiateBox(type);
            }
            else
            {
                boxController.InstantiateBox(type);
                PlayerAmountController.Instance.CollectAmount -= BoxesContainer.Instance.GetBox(type).collectCost;
            }

			cardMenu.RefreshBuyButtons();
			List<int> box = BoxManager.Instance.RandCardsFromBox(type);
			BoxManager.Instance.AddCardsToAlbumsCoroutine(box);
			string CardsLog = type.ToString() + " Cards: ";
			for(int i= 0;i < box.Count;i++)
			{
				CardsLog += box[i];
			}
		}
	}

    public void RotateIron()
	{
		if(PlayerAmountController.Instance.CollectAmount >= BoxesContainer.Instance.GetBox(BoxType.Iron).collectCost)
		{
			// The purchase happens only when the popup's yes action runs IronBox, which goes
			// through RotateCarsds and its own cost check again. The steel, golden and diamond
			// handlers below follow the same pattern.
			Instance.yesNoPopup.yesButtonAction += IronBox;
			Instance.yesNoPopup.Show();
		}
	
	}

	private void IronBox()
	{
		RotateCarsds(BoxType.Iron);
	}

    public void RotateSteel()
	{
		if(PlayerAmountController.Instance.CollectAmount >= BoxesContainer.Instance.GetBox(BoxType.Steel).collectCost)
		{
			Instance.yesNoPopup.yesButtonAction += SteelBox;
			Instance.yesNoPopup.Show();
		}
	
	}

	private void SteelBox()
	{
		RotateCarsds(BoxType.Steel);
	}

    public void RotateGolden()
	{
		if(PlayerAmountController.Instance.CollectAmount >= BoxesContainer.Instance.GetBox(BoxType.Golden).collectCost)
		{
			Instance.yesNoPopup.yesButtonAction += GoldBox;
			Instance.yesNoPopup.Show();
		}
	
	}

	private void GoldBox()
	{
		RotateCarsds(BoxType.Golden);
	}

    public void RotateDiamond()
    {
		if(PlayerAmountController.Instance.CollectAmount >= BoxesContainer.Instance.GetBox(BoxType.Diamond).collectCost)
		{
			Instance.yesNoPopup.yesButtonAction += DiamondBox;
			Instance.yesNoPopup.Show();
		}
	
	}

	private void DiamondBox()
	{
		RotateCarsds(BoxType.Diamond);
	}
	#endregion

	void SetEnemyInStage()
    {
        // A boss is always reported as the last opponent, e.g. with 10 in the stage and lessStages
        // 0 the bar shows 10 of 10.
        int numberInStage = currentOpponent.opponent.numberInStage;
        int opponentsInStage = OpponentsController.Instance.opponentsInStage + lessStages;

        if (currentOpponent.opponent.type == OpponentType.Boss)
        {
            numberInStage = opponentsInStage;
        }

        ProgressBarController.instance.SetEnnemyInStage(numberInStage, opponentsInStage);
    }

    void DefeatCurrentOpponent()
    {
        // Steps run in this order: league check, LessStages refresh, removal, clearing
        // currentOpponent, then tutorial, achievements, GameManager, respawn timer and animations.
        // Clearing currentOpponent makes Update switch to the respawn countdown.
        if (!currentOpponent) return;

        Opponent o = currentOpponent.opponent;

        // A boss on every 50th stage starts the new league animation once the ascend tutorial is
        // done, e.g. stage 100 passes finished league 2.
        if (o.stageNumber % 50 == 0 && o.type == OpponentType.Boss && PlayerPrefsController.GetBool("AscendTutorialFinish"))
        {
            //spawn ascend
            NewLeagueInit(o.stageNumber / 50);
        }

        if (o.type == OpponentType.Boss)
        {
            lessStages = (int)AscendManager.GetAscendBonus(AscendType.LessStages);
        }

        OpponentsController.Instance.RemoveOpponent(currentOpponent);
        currentOpponent = null;

        if (TutorialController.GetStep() == TutorialStep.BeatFirstOpponentEnd)
        {
            tutorialGUI.BeatOpponentPopup();
        }
        

        achievmentPane.Refresh(false);

        GameManager.OpponentDefeated(o);

        timeUntilOpponentRespawn = OpponentRespawnTime;

        MapController.instance.PlayDefeatAnim();
        MapController.instance.PlayRewardParticles(true, o.type == OpponentType.Boss);

    }

    void RefreshReward()
    {
        if (!currentOpponent)
            return;

        // For a boss, InitReward receives the stage number so it can double the collect reward on
        // every fifth stage; InitReward recomputes reward itself.
        reward = GameManager.RewardForOpponent(currentOpponent.opponent);

        if (currentOpponent.opponent.type == OpponentType.Boss)
            InitReward(currentOpponent.opponent.stageNumber);
        else
            InitReward();
    }

    void SpawnNewOpponent()
    {
        int maxOpponentCount = maxOpponents;

        // Farming respawns the last defeated opponent with no count limit. Other modes read
        // stage.opponents at index spawnedOpponent while the counter is below maxOpponents; past
        // that, currentOpponent is set to null.
        if(GameManager.gameModeEnum == GameModeEnum.Farming)
        {
            maxOpponentCount = int.MaxValue;
        }
        if (spawnedOpponent < maxOpponentCount)
        {
            Opponent opponent = null;

            if (GameManager.gameModeEnum == GameModeEnum.Farming)
            {
                opponent = StagesManager.GetLastDefeatedOpponent();
            }
            else
            {
                Stage s = StagesManager.LoadCurrentStage();
                opponent = s.opponents[spawnedOpponent];
            }
            // The opponent is wrapped in a new Opponent before the bonus roll and the spawn.
            opponent = new Opponent(opponent);

            TryMakeOpponentBonus(opponent);

            OpponentsController.Instance.SpawnOpponent(opponent);
            StagesManager.SaveOpponentProgress(opponent, 0);
            // The counter is set from the opponent's numberInStage rather than incremented, so the
            // next spawn reads the index equal to that number.
            spawnedOpponent = opponent.numberInStage;

            // The first entry in OpponentsController's list becomes the opponent that Update and
            // Tap work on.
            currentOpponent = OpponentsController.Instance.opponents[0];

            SetEnemyInStage();

            if (opponent.type == OpponentType.Boss)
            {
                blend.PlayBossAnim();
           } 

            PremiumShopItemController.instance.PerksDescriptionsRefresh();
            RefreshReward();
        }
        else
        {
            currentOpponent = null;
        }
    }

    /// <summary>
    /// A bonus opponent's soft reward multiplier: the ascend bonus, or 2 while it is 0.
    /// </summary>
    public static float BonusOpponentMultiplier()
    {
        float multiplier = AscendManager.GetAscendBonusByType(AscendType.SoftForOpponentMultiplier);
        return multiplier != 0 ? multiplier : 2;
    }

    bool TryMakeOpponentBonus(Opponent opponentData)
    {
        // Only Normal opponents can become a bonus, and only after the card tutorial. The roll is
        // a percentage: with a chance of 5 and a roll of 3.2, the opponent becomes a bonus and its
        // rewardSoft is multiplied (by 2 when the ascend bonus is 0). SpawnNewOpponent ignores the
        // returned flag.
        if (PlayerPrefsController.GetBool("CardTutorialFinish", false) && opponentData.type == OpponentType.Normal)
        {
            float a = UnityEngine.Random.Range(0f, 100f);
            if (StartParametersManager.ChanceForGoldForOpponentMultiplier() > a)
            {
                opponentData.bonusOpponent = true;
                opponentData.rewardSoft *= BonusOpponentMultiplier();

                return true;

            }
        }
        return false;
    }

    public void DebugDefeatOpponent()
    {
        DefeatCurrentOpponent();
    }


    public void NewLeagueInit(int finishedLeague)
    {
        GUIController.instance.ShowCompetition();
        GUIController.instance.competition.NewLeagueAnimation(finishedLeague);
    }

    public void Reset(float distance)
    {
        // Moves every opponent, the camera and the trophy back along z by the same distance,
        // keeping their relative positions; e.g. with distance 1000 a car at z 1030 ends at z 30.
        var vector = new Vector3(0f, 0f, distance);

        for (int i = 0; i < OpponentsController.Instance.opponents.Count; i++)
        {
            OpponentsController.Instance.opponents[i].transform.position -= vector;
        }

        playerCamera.position -= vector;
        Trophy.instance.transform.position -= vector;
    }

    #region Debug
    /// <summary>
    /// Calls to this method are compiled only when PROGRAMER_DEBUG is defined. Keys: holding G taps
    /// every frame, Shift+G defeats the opponent, H and Shift+H move one stage back or forward,
    /// Shift+J jumps 50 stages, C adds 1e9 soft, Shift+C zeroes soft, S resets cooldowns, K runs
    /// the ad version of skill 5.
    /// </summary>
    [Conditional("PROGRAMER_DEBUG")]
    private void DoDebugActions()
    {
        bool shiftIsPressed = Input.GetKey(KeyCode.LeftShift);
        if (Input.GetKey(KeyCode.G) && !shiftIsPressed)
        {
            GUIController.instance.Tap(null);
        }

        if (Input.GetKeyDown(KeyCode.G) && shiftIsPressed)
        {
            DefeatCurrentOpponent();
        }

        if (Input.GetKeyDown(KeyCode.H) && !shiftIsPressed)
        {
            DebugAddStage(-1);
        }

        if (Input.GetKeyDown(KeyCode.H) && shiftIsPressed)
        {
            DebugAddStage(1);
        }

        if (Input.GetKeyDown(KeyCode.J) && shiftIsPressed)
        {
            DebugAddStage(50);
        }

        if (Input.GetKeyDown(KeyCode.C) && !shiftIsPressed)
        {
            PlayerAmountController.Instance.SoftAmount += new BigNumber("1.00E+9");
        }

        if (Input.GetKeyDown(KeyCode.C) && shiftIsPressed)
        {
            PlayerAmountController.Instance.SoftAmount = 0;
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            DebugResetSkillCooldowns();
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            ActivateSkillFromAd(SkillID.Skill_5);
        }
    }
    #endregion


    void Update()
    {
        // Gear scores are refreshed every frame, even while the game is stopped.
        PlayerGearScoreController.RefreshScores();

        if (gameStop)
            return;
        
        if (currentOpponent != null)
        {
            ApplyPassiveDPS();
            ProgressBarController.instance.SetCurrentHP(currentOpponent.hp);

            if (currentOpponent.opponent.type == OpponentType.Boss)
            {
                // Uses smoothed delta time; timeMod is the fraction of the boss time left, e.g. 12
                // of 30 seconds gives 0.4.
                currentOpponent._timeLimit -= TimeSmoother.instance.SmoothDeltaTime();

                float timeMod = currentOpponent._timeLimit / currentOpponent.opponent.timeLimit;
                // The boss bar is only updated while the menu panel is hidden or not in its 3:4
                // layout.
                if (MenuPanel.instance.isShow == false || MenuPanel.instance.resolution3to4 == false)
                {
                    ProgressBarController.instance.UpdateProgressBarBoss(currentOpponent.progress, timeMod, currentOpponent.opponent.timeLimit, timeToDefeat);
                }

                if (currentOpponent._timeLimit <= 0)
                {
                    // On timeout, the boss is cleared, the mode switches to farming and the last
                    // defeated opponent is respawned. If neither the boss-lose nor the card
                    // tutorial is finished, the boss-lose tutorial starts. The return skips this
                    // frame's HP check, so a boss whose time ran out cannot also count as
                    // defeated.
                    OpponentsController.Instance.ClearOpponents();
                    GameManager.gameModeEnum = GameModeEnum.Farming;
                    InitOpponents(StagesManager.GetLastDefeatedOpponent());
                    if (PlayerPrefsController.GetBool("BossLoseTutorialFinish", false) == false && !PlayerPrefsController.GetBool("CardTutorialFinish", false))
                    {
                        TutorialController.StartBossLoseTutorial();
                    }
                    return;

                }
            }
            else
            {
                ProgressBarController.instance.UpdateProgressBar(currentOpponent.progress, timeToDefeat);
            }

            // Checked after this frame's passive damage, so damage that empties HP defeats the
            // opponent in the same frame.
            if (currentOpponent.hp <= 0)
            {
                DefeatCurrentOpponent();
            }
        }
        else
        {
            // The countdown keeps falling below zero, so while a spawn leaves currentOpponent
            // null, SpawnNewOpponent is tried again every frame.
            timeUntilOpponentRespawn -= Time.deltaTime;
            if (timeUntilOpponentRespawn <= 0)
            {
                SpawnNewOpponent();
            }
        }
    }

    public void Tap(int count)
    {
        if (!currentOpponent)
            return;

        currentOpponent.Tap();

        BigNumber dmgFromTap = PlayerGearScoreController.GetTapDamage();

        // The critical chance is a percentage: start parameters plus upgrade bonus, compared with
        // a uniform roll from 0 to 100; the tap is critical when chance >= roll.
        float chance = StartParametersManager.GetCriticalNitroChance() + BasicUpgradeSkillsManager.GetAllBonus(BasicUpgradeSkillBonusType.CriticalNitroChance);

        float throwChance = UnityEngine.Random.Range(0f, 100f);

        // The nitro multiplier is a percentage that starts at 100 and adds the start value, the
        // upgrade bonus and, while skill 4 is active, its bonus.
        float nitroBonus = 100;
        nitroBonus += StartParametersManager.GetCriticalNitroValue();
        nitroBonus += BasicUpgradeSkillsManager.GetAllBonus(BasicUpgradeSkillBonusType.CriticalNitroBonus);

        if(SkillsManager.GetSkillActive(SkillID.Skill_4))
        {
            var skillBonus = SkillsManager.GetSkillBonus(SkillID.Skill_4);
            nitroBonus += skillBonus;
        }

        if (chance >= throwChance)
        {
            
            float maxNitro = StartParametersManager.GetCriticalNitroValueMax();

            // The cap applies only on a critical, e.g. 100 + 50 + 20 = 170 capped at 150 turns 200
            // damage into 300.
            if(nitroBonus > maxNitro)
            {
                nitroBonus = maxNitro;
            }

            dmgFromTap *= nitroBonus / 100;


            string nitroTapFormatString = LocalizationManager.GetText("tap_nitrous", dmgFromTap.GetAmount());
            GUIController.instance.CreateTapText(nitroTapFormatString, TapTextType.Nitrous);

            GUIController.instance.PlayTapParticles(true);

            SceneCameraHolder.instance.PlayCriticalAnimation();
        }
		else
		{

			// Shows the single-tap damage; the HP change below is multiplied by count.
			string tapGearFormatString = LocalizationManager.GetText("tap_gear_up", dmgFromTap.GetAmount());
			GUIController.instance.CreateTapText(tapGearFormatString, TapTextType.GearUp);

			GUIController.instance.PlayTapParticles(false);
		}

        // count scales the damage, and the result is negated because ModifyHP adds its argument to
        // HP.
        currentOpponent.ModifyHP(dmgFromTap * count * -1);

        // Cash per tap is paid when skill 5 is active, whether it was started normally or from an
        // ad.
        if (SkillsManager.GetSkillActive(SkillID.Skill_5) || SkillsManager.GetSkillAdActive(SkillID.Skill_5))
        {
            HandleCashPerTap();
        }


    }

    void HandleCashPerTap()
    {
        if (currentOpponent != null)
        {
            // The payout is reward, doubled while bonus cash is active, times skill 5's bonus,
            // then floored. E.g. reward 1000, doubled to 2000, times a bonus of 0.05 gives 100
            // soft. It is paid once per call, whatever tap count was passed to Tap.
            BigNumber rewardFromCurrentOpponent = GameManager.RewardForOpponent(currentOpponent.opponent);
            if(GameController.Instance.BonuCashIsActive)
                rewardFromCurrentOpponent = rewardFromCurrentOpponent * 2;
            BigNumber rewartTomRise = rewardFromCurrentOpponent * SkillsManager.GetSkillBonus(SkillID.Skill_5);

            PlayerAmountController.Instance.SoftAmount += rewartTomRise.FloorRoundedValue();
        }
    }

    void ApplyPassiveDPS()
    {
        // Gear score clamped against the opponent's own gear score is the damage per second,
        // scaled by smoothed delta time for this frame.
        BigNumber dpsToDeal = PlayerGearScoreController.GetTotalGearScoreClamped(currentOpponent.opponent.gearScore);
        float deltaTime = TimeSmoother.instance.SmoothDeltaTime();

        currentOpponent.ModifyHP(dpsToDeal * deltaTime * -1);

        if (dpsToDeal != 0)
        {
            // Estimated seconds to defeat, e.g. HP 500 at 50 per second gives 10.
            timeToDefeat = (float)(currentOpponent.hp / dpsToDeal);
        }
        else
        {
            timeToDefeat = 100;
        }

    }

    void SetTournamentAndGP(int stageNumber, bool tournamentAnim = true)
    {
        // Stages are grouped five to a tournament and ten tournaments to a league of 50. E.g.
        // stage 57 gives tournament (56 / 5) % 10 = 1 and league 56 / 50 + 1 = 2.
        int turnamentNumber = (stageNumber - 1) / 5 % 10;
        int legueNumber = ((stageNumber - 1) / 50);
        legueNumber++;

        GUIController.instance.competitionMenuView.SetLeague(legueNumber);
        
        // The animation plays only on the first stage of a five-stage group, e.g. stage 56 but not
        // 57, and only when tournamentAnim is true.
        if (tournamentAnim && (stageNumber - 1) % 5 == 0)
        {
            GUIController.instance.competitionMenuView.TournamentAnimation(turnamentNumber);
        }
        
    }

    private int RewardIcon(UnitType rewardType)
    {
        // Maps the reward type to a sprite index used in the reward text; unknown types use 0, the
        // same index as Soft.
        switch (rewardType)
        {
            case UnitType.Soft:
                return 0;
            case UnitType.Ascend:
                return 3;

            case UnitType.Premium:
                return 2;
            case UnitType.Collect:
                return 1;
            default:
                return 0;
        }
    }

    void InitReward(int stageNumber = 1)
    {
        if (!currentOpponent)
            return;

        reward = GameManager.RewardForOpponent(currentOpponent.opponent);

        // While bonus cash is active, the shown amount is doubled and the multiplier icon is
        // visible.
        int bonuCashMultipler = 1;

        if(bonuCashIsActive)
        {
            bonuCashMultipler = 2;
            CashMultiplerIcon.SetActive(true);
        }
        else
        {
            CashMultiplerIcon.SetActive(false);
        }
        UnitType rewardType = GameManager.RewardTypeForOpponent(currentOpponent.opponent);

        if (currentOpponent.opponent.type == OpponentType.Normal)
        {
            ProgressBarController.instance.SetReward(string.Format("<sprite={0}>{1}", RewardIcon(rewardType), (reward * bonuCashMultipler).GetAmount())); ;
        }
        else
        {
            
            // A boss also shows a collect-currency line: hours is the saved current stage / 250 +
            // 1, times the car bonus. E.g. stage 600 gives 3. The line is doubled when the
            // stageNumber argument is a multiple of 5; the default of 1 never doubles.
            int hours = StagesDataController.LoadCurrentStageNumber() / 250 + 1;

            if (stageNumber % 5 == 0)
            {
                ProgressBarController.instance.SetReward(string.Format("<sprite={0}>{1}\n<sprite={2}>{3}", RewardIcon(rewardType), (reward * bonuCashMultipler).GetAmount(), 1, hours * 2 * CarManager.Instance.GetBonus(CarBonusType.BonusCollectCurrency)));
            }
            else
            {
                ProgressBarController.instance.SetReward(string.Format("<sprite={0}>{1}\n<sprite={2}>{3}", RewardIcon(rewardType), (reward * bonuCashMultipler).GetAmount(), 1, hours * CarManager.Instance.GetBonus(CarBonusType.BonusCollectCurrency)));
            }
        }
    }

    public void InitBossBattle(Stage stageToInit)
    {
        blend.ShowBlend();

        spawnedOpponent = 0;
        // The stage's last opponent is the boss. The opponent count is set to 20 and progress is
        // saved as 1 before spawning, so spawnedOpponent ends at 1.
        Opponent boss = stageToInit.opponents[stageToInit.opponents.Count - 1];
        OpponentsController.Instance.opponentsInStage = 20;

        StagesManager.SaveOpponentProgress(boss, 1);

        OpponentsController.Instance.SpawnOpponent(boss);
        spawnedOpponent++;

		InitFirstOpponent();

        // The tournament animation is skipped for boss battles.
        SetTournamentAndGP(stageToInit.stageNumber, false);

        InitReward(stageToInit.stageNumber);
        GameManager.firstStageInSession = false;
    }

    /// <summary>
    /// OpponentsController must already hold at least one opponent, since index 0 is read directly.
    /// </summary>
    public void InitFirstOpponent()
    {
        currentOpponent = OpponentsController.Instance.opponents[0];
        SetEnemyInStage();
    }

    public void InitStage(Stage stageToInit)
	{
        // Time scale is reset to 1 because a stage may begin while time is altered.
        Time.timeScale = 1;
        blend.ShowBlend();

        maxOpponents = stageToInit.opponents.Count;

        OpponentsController.Instance.ClearOpponents();

        bool firstInNewSession = false;
        // The first stage of a session resumes from last session's opponent count plus the
        // LessStages ascend bonus. Other stages start from opponent 0.
        if (GameManager.firstStageInSession)
        {
            firstInNewSession = true;
            int spawnedTemp = GameManager.opponentsInLastSession + (int)AscendManager.GetAscendBonus(AscendType.LessStages);
            
            // The start index is clamped to the range 0 to maxOpponents - 2. E.g. with 10
            // opponents and a value of 12, the first spawn reads index 8.
            if (spawnedTemp < 0)
            {
                spawnedTemp = 0;
            }
            else if (spawnedTemp >= maxOpponents - 1)
            {
                spawnedTemp = maxOpponents - 2;
            }

            spawnedOpponent = spawnedTemp;
            GameManager.firstStageInSession = false;
        }
        else
        {
            spawnedOpponent = 0;
        }
        
        OpponentsController.Instance.opponentsInStage = stageToInit.opponentsInStage;
        SetTournamentAndGP(stageToInit.stageNumber);

        SpawnNewOpponent();

        TutorialController.StartCardTutorial();
        TutorialController.StartAscendTutorial();

        if (TutorialController.currentTutorial == TutorialType.None)
        {
            MIVEFEN.Rater.Standard.StandardRaterBase<StandardRater>.Instance.Show("show_apprater_1");
        }

        // The background is only randomised when not resuming a session, so a resumed stage keeps
        // its scene.
        RefreshStageGraphic(stageToInit, !firstInNewSession);
	}

    void RefreshStageGraphic(Stage stage, bool allowBackgroundRefresh)
    {
        // The map variant is set each time. A random background is chosen only on the first stage
        // of a five-stage group when allowed. The portal shows after stage 50, and the preview
        // lists nearby stages.
        MapController.instance.SetVariant(stage.mapVariant);
        if ((stage.stageNumber - 1) % 5 == 0 && allowBackgroundRefresh == true)
            MapController.instance.SetRandomBackground();
        MapController.instance.SetPortalActive(stage.stageNumber > 50);

        GUIController.instance.stageMapPreview.Set(StagesManager.GetNearbyStages(stage.stageNumber));
    }

    public void InitOpponents(Opponent opponent)
    {

        // A null opponent is replaced with a default one, so farming can always spawn something.
        if (opponent == null)
        {
            opponent = new Opponent();
        }

        blend.ShowBlend();

        spawnedOpponent = 0;
		// The loop body runs exactly once, leaving spawnedOpponent at 1.
		for (int i = 0; i < 1; i++)
		{

            // A bonus opponent had its soft reward multiplied on spawn; dividing by the same
            // multiplier here undoes that before it is respawned for farming.
            if (opponent.bonusOpponent)
            {
                opponent.rewardSoft /= BonusOpponentMultiplier();
                opponent.bonusOpponent = false;
            }

            StagesManager.SaveOpponentProgress(opponent, 0);
			OpponentsController.Instance.SpawnOpponent(opponent);
            
            spawnedOpponent++;
		}

        InitFirstOpponent();

        InitReward();

        // Tournament info and stage graphics come from the saved current stage without animation
        // or a background change.
        Stage currentStage = StagesManager.LoadCurrentStage();
        SetTournamentAndGP(currentStage.stageNumber, false);
        GameManager.firstStageInSession = false;

        RefreshStageGraphic(currentStage, false);
    }

    public void CloseMenu()
    {
        MenuPanel.instance.Close();
    }

	void OnApplicationPause(bool pauseStatus)
	{
		// Pausing saves the offline-soft data and the first opponent's progress, then schedules
		// notifications. Resuming deletes notifications, except on the first call.
		if (pauseStatus)
		{
			if (OpponentsController.Instance.opponents.Count > 0)
			{
				AddSoftFromOff.SaveOpponentInfo();

				StagesManager.SaveOpponentProgress(OpponentsController.Instance.opponents[0].opponent, OpponentsController.Instance.opponents[0].progress);
			}

			SetNotifications();
		}
		else
		{
			if (afterStart)
				NotificationManager.Instance.DeleteAllNotifications();
		}
		// Both pausing and resuming recheck the daily button, save last session's opponent count
		// and save prefs.
		if (PlayfabManager.Instance.ServerTime.Hour >= 12 && DailyManager.Instance.CanCollectDaily())
		{
			GUIController.instance.dailyButton.SetActive(true);
		}

        GameManager.SaveOpponentsInLastSession();

        // Offline soft is only added on resume once GameManager has finished initialising.
        if (pauseStatus == false && GameManager.initDone)
        {
            AddSoftFromOff.AddOfflineSoft();
        }

        afterStart = true;

        PlayerPrefsController.SaveAll();
	}

	void OnApplicationQuit()
	{
		// Mirrors the pause path: the first opponent's progress is saved only when one exists,
		// then notifications are scheduled and prefs saved.
		if (OpponentsController.Instance.opponents.Count > 0)
		{
			AddSoftFromOff.SaveOpponentInfo();
			StagesManager.SaveOpponentProgress(OpponentsController.Instance.opponents[0].opponent, OpponentsController.Instance.opponents[0].progress);
		}

        GameManager.SaveOpponentsInLastSession();
        SetNotifications();
        PlayerPrefsController.SaveAll();
    }

    string LogGearScore()
    {
        // Builds one readable line listing each gear-score contributor with its current value.
        string ret = "BasicUpgradeParametersManager.GetTotalGearScoreFromUpgrades - " + BasicUpgradeParametersManager.GetTotalGearScoreFromUpgrades().GetSaveFormat();
        ret += ", SkillsManager.GetSkillBonus (SkillID.Skill_1) - " + SkillsManager.GetSkillBonus(SkillID.Skill_1);
        ret += ", CarManager.Instance.GetBonus(CarBonusType.Performance) - " + CarManager.Instance.GetBonus(CarBonusType.Performance);
        ret += ", AchievmentManager.Instance.GetLevelsSum () - " + AchievmentManager.Instance.GetLevelsSum();
        ret += ", StartParametersDataController.AchievementPreformancebonus - " + StartParametersContainer.AchievementPreformancebonus;
        return ret;
    }

    public void StopGame()
    {
        gameStop = true;
    }

    public void StartGame()
    {
        gameStop = false;
    }

    public void AdvanceFrameIfStopped()
    {
        // Runs a single Update while stopped by lifting the flag briefly and then restoring it;
        // when the game is running, nothing happens.
        if (gameStop)
        {
            gameStop = false;
            Update();
            gameStop = true;
        }
    }

    void SetNotifications()
    {
        // Nothing is scheduled unless the player has notifications on; NotificationManager's
        // SetNotifications runs after the daily, tournament and GameManager notifications are set.
        if (PlayerDataController.IsNotificationsOn())
        {
            DailyManager.Instance.SetNotification();
            TournamentManager.SetNotifications();
            GameManager.OnQuitNotifications();

            NotificationManager.Instance.SetNotifications();
        }
    }
	#endregion
	#region Debug

	public void DebugAddStage(int delta)
	{
		// The new stage is clamped to the range 1 to the stage count minus 1. E.g. with 500
		// stages, stage 480 plus 50 gives 499. GameManager.currentStage is updated and the stage
		// is started.
		int newValue = StagesDataController.LoadCurrentStageNumber() + delta;
		if (newValue < 1)
		{
			newValue = 1;
		}
        else if (newValue >= StagesManager.GetStageCount())
        {
            newValue = StagesManager.GetStageCount() - 1;
        }

		StagesManager.SetStageNumber(newValue);
		InitStage(GameManager.currentStage = StagesManager.LoadCurrentStage());
	}

    public void DebugResetSkillCooldowns()
    {
        // Every skill in the array has its cooldown reset.
        foreach(var skill in skills)
        {
            skill.ResetCooldown();
        }
    }

	#endregion
}
