// The scenes the game loads, as Unity would load them from the scene files: the objects each holds, its prefabs,
// array sizes, and the handlers its buttons call. Everything else a component references is made by SceneWiring.
using System;
using MIVEFEN;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The loader scene's name, shared by its registration below.
        /// </summary>
        public const string Loader = "Loader";

        /// <summary>
        /// Pairs each scene name with the method that builds its objects; the game scene is
        /// registered under the plain string GameScene.
        /// </summary>
        public static void Register()
        {
            EngineHost.RegisterScene(Loader, LoaderScene);
            EngineHost.RegisterScene("GameScene", GameScene);
        }

        /// <summary>
        /// The loader scene has just three roots and needs none of the wiring tables that GameScene
        /// fills first.
        /// </summary>
        static void LoaderScene()
        {
            SceneWiring w = new SceneWiring();
            w.Root<MainLoaderSplash>("LoaderSplash");
            w.Root<KillSwitchController>("KillSwitch");
            w.Root<LoaderManager>("Loader");
        }

        /// <summary>
        /// One SceneWiring carries the whole scene: every table must be filled before the first
        /// Root call, since the objects made there read it, and the area Scene methods come last
        /// because they look up the roots and their fields.
        /// </summary>
        static void GameScene()
        {
            SceneWiring w = new SceneWiring();
            Sizes(w);
            Prefabs(w);
            RaceSetup(w);
            MenusSetup(w);
            AscendSetup(w);
            CardsSetup(w);
            RewardsSetup(w);
            ShopSetup(w);
            SocialSetup(w);
            SettingsSetup(w);

            // game starts null and the lambdas below capture the variable, not its value, so the
            // two SkillButtonsController entries see the GameController only if they run after the
            // Root call assigns it.
            GameController game = null;
            w.Values["GameController.skills"] = c => Skills(w, c);
            w.Values["SkillButtonsController.skills"] = c => game.skills;
            // Each skill's button is taken as its object's last child: Skills puts the button
            // under the skill object right after making it, so for Skill_3 the last child is
            // Skill_3Button as long as nothing else is added under it later.
            w.Values["SkillButtonsController.buttons"] = c => Array.ConvertAll(game.skills, s => s.transform.GetChild(s.transform.childCount - 1).gameObject);

            // GameController first: its Start sets up the state the other Starts read.
            game = w.Root<GameController>("Game");
            w.Root<GUIController>("Canvas");
            w.Root<MenuPanel>("MenuPanel");
            w.Root<ProgressBarController>("ProgressBar");
            w.Root<MapController>("Map");
            w.Root<MainCam>("MainCamera").gameObject.AddComponent<Camera>();
            w.Root<SceneCameraHolder>("SceneCameras");
            w.Root<GamePrefabHolder>("Prefabs");
            w.Root<OpponentsController>("Opponents");
            w.Root<TimeSmoother>("TimeSmoother");
            w.Root<PlayerCarController>("PlayerCar");
            w.Root<SpriteHolder>("Sprites");
            w.Root<PerkNotificationController>("PerkNotification");
            w.Root<BonusCashAds>("CashMultiplier");

            // The confirmation popup many jobs share.
            w.Button(game.yesNoPopup, "YesButtonAction");
            // The No button is named for the answer but calls the popup's Close.
            w.Button(game.yesNoPopup, "No", "Close");

            // The two buttons of the skip-tutorial popup call the same CloseSkipTutorialPopup,
            // with true for Skip and false for Play, and both are put inside that popup.
            BasicTutorial basic = UnityEngine.Object.FindObjectOfType<BasicTutorial>();
            w.Button(basic, "SkipTutorial", "CloseSkipTutorialPopup", true).transform.SetParent(basic.skipTutorialPopup.transform, false);
            w.Button(basic, "PlayTutorial", "CloseSkipTutorialPopup", false).transform.SetParent(basic.skipTutorialPopup.transform, false);

            // Area Scene methods come after every root is made, since they find roots such as
            // GUIController and ProgressBarController with FindObjectOfType and wire their fields.
            RaceScene(w, game);
            MenusScene(w, game);
            AscendScene(w, game);
            CardsScene(w, game);
            RewardsScene(w, game);
            ShopScene(w, game);
            SocialScene(w, game);
            SettingsScene(w, game);
        }

        // Each job area adds its buttons and objects in its own file (Scenes.<Area>.cs): ...Setup runs before the
        // scene's objects are made (array sizes, prefabs, values), ...Scene after.
        static partial void RaceSetup(SceneWiring w);
        static partial void RaceScene(SceneWiring w, GameController game);
        /// <summary>
        /// By C# rules a partial void method that no file defines does nothing and its calls are
        /// removed, so an area can leave out either half.
        /// </summary>
        static partial void MenusSetup(SceneWiring w);
        static partial void MenusScene(SceneWiring w, GameController game);
        static partial void AscendSetup(SceneWiring w);
        static partial void AscendScene(SceneWiring w, GameController game);
        static partial void CardsSetup(SceneWiring w);
        static partial void CardsScene(SceneWiring w, GameController game);
        static partial void RewardsSetup(SceneWiring w);
        static partial void RewardsScene(SceneWiring w, GameController game);
        static partial void ShopSetup(SceneWiring w);
        static partial void ShopScene(SceneWiring w, GameController game);
        static partial void SocialSetup(SceneWiring w);
        static partial void SocialScene(SceneWiring w, GameController game);
        static partial void SettingsSetup(SceneWiring w);
        static partial void SettingsScene(SceneWiring w, GameController game);

        // The five HUD skill buttons; Skill_2 taps by itself.
        static SkillBase[] Skills(SceneWiring w, Component game)
        {
            SkillBase[] skills = new SkillBase[5];
            for (int i = 0; i < skills.Length; i++)
            {
                GameObject go = w.Object("Skill_" + (i + 1), game.transform);
                skills[i] = (SkillBase)w.Add(go, i == 1 ? typeof(TapSkill) : typeof(SkillBase));
                // skillID equals the array index and the button passes the same index as a
                // SkillID, so slot, ID and argument stay in step: i = 3 gives object Skill_4,
                // skillID 3 and a Skill_4Button calling ActivateSkill((SkillID)3); only i = 1 gets
                // a TapSkill.
                skills[i].skillID = i;
                // Parenting the button under its skill object is what lets
                // SkillButtonsController.buttons find it as that object's last child.
                w.Button(game, "Skill_" + (i + 1) + "Button", "ActivateSkill", (SkillID)i).transform.SetParent(go.transform, false);
            }
            return skills;
        }

        // A label that sits on a button (the button calls target.method).
        static T ButtonLabel<T>(SceneWiring w, Component target, string name, string method) where T : Component
        {
            // The button is made first and the label object named name is created under its
            // transform, so T lands on a child of the button, not on the button itself.
            return w.Add<T>(w.Object(name, w.Button(target, method).transform));
        }

        static object HiddenGroup(Component window)
        {
            // An existing CanvasGroup on the window is reused, otherwise one is added; alpha 0
            // makes the window invisible while leaving it active, and the returned group becomes
            // the field's value.
            CanvasGroup group = window.GetComponent<CanvasGroup>() ?? window.gameObject.AddComponent<CanvasGroup>();
            group.alpha = 0f;
            return group;
        }

        // The image of a button that calls target.method.
        static UnityEngine.UI.Image ButtonImage(SceneWiring w, Component target, string method)
        {
            // Returns the Image on the object of the button made for target.method, for fields
            // that hold a button's image rather than the button.
            return w.Button(target, method).GetComponent<UnityEngine.UI.Image>();
        }

        static void Sizes(SceneWiring w)
        {
            // Windows, by type name, that start closed; the area Setup methods add their own names
            // to this same set.
            w.StartClosed.UnionWith(new[]
            {
                "AdPopup", "AscendPaneController", "AscendPopup", "BuyBoxPopup", "BuyDiamondsPopup", "CompetitionController",
                "ExchangeController", "ExitPopup", "FailPopup", "InfoPopupController", "LeaderboardsController", "NoInternetPopup",
                "RewardsPanePopup", "SellPopupController", "SharePopup", "SkillInfoPane", "StatisticsPane", "UpgradeInfoPopup",
                "YesNoPopup", "DailyController", "FinishTournamentPopup", "RaterWindow", "AlternativeRaterWindow",
                "WrongSessionTicketPopup", "GarageController", "StarterPackWindowController", "MenuAnimPrefabAscendScript",
                "StarterpackCarAnimationController",
            });
            // Each Sizes key is Type.field and gives the length that array field is made with, for
            // example five menu lockers.
            w.Sizes["MenuLockerController.lockers"] = 5;
            w.Sizes["MenuTextButtonController.icons"] = 5;
            w.Sizes["MenuTextButtonController.textButtons"] = 5;
            w.Sizes["MenuPanel.canvasParent"] = 5;
            w.Sizes["DailyController.list"] = 20;
            w.Sizes["AchievmentItem.stars"] = 11;
            w.Sizes["MapController.backgroundSprites"] = 4;
            w.Sizes["CardAlbumController.backgrounds"] = 4;
            w.Sizes["CardAlbumController.buttonTexts"] = 4;
            w.Sizes["CardBoxController.boxTextures"] = 4;
            w.Sizes["CardBoxController.boxTexturesRu"] = 4;
            w.Sizes["GarageController.carBonuses"] = 3;
            w.Sizes["CarStarterPackWindowController.carBonuses"] = 3;
            w.Sizes["StarterPackWindowController.bonuses"] = 2;
            w.Sizes["PlayerPrefsConflictPopup.oldAccount"] = 3;
            w.Sizes["PlayerPrefsConflictPopup.currentAccount"] = 3;
            w.Sizes["FacebookConflictPopup.progressDescriptionLabel"] = 3;
            w.Sizes["RewardsPanePopup.rewardsView"] = 3;
            w.Sizes["StartTournamentPopup.rewardsView"] = 3;
            // One finger target per FingerTarget value, so adding an enum member grows the array
            // with it.
            w.Sizes["FingerMover.targets"] = Enum.GetValues(typeof(FingerMover.FingerTarget)).Length;
            w.Sizes["MenuCompetitionController.tournaments"] = 10;
            w.Sizes["SpriteHolder.basicUpgradeIcons"] = 26;
            w.Sizes["SpriteHolder.skillIcons"] = 5;
            w.Sizes["SpriteHolder.milestoneIcons"] = 6;
            w.Sizes["SpriteHolder.ascendIcons"] = 20;
            w.Sizes["SpriteHolder.cardBackground"] = 4;
            w.Sizes["SpriteHolder.cardProgressBar"] = 4;
            w.Sizes["SpriteHolder.diamondPackIcons"] = 5;
            w.Sizes["SpriteHolder.dailyIcons"] = 5;
            w.Sizes["SpriteHolder.mapPreviewIcons"] = 1;
            w.Sizes["UpgradeInfoPopup.list"] = 5;
            w.Sizes["MilestoneIconsController.milestoneIcons"] = 5;
            w.Sizes["MapCubeMatrix.meshes"] = 1;
        }

        static void Prefabs(SceneWiring w)
        {
            // Every LocalizedLabel gets its own array of three null strings for its parameters.
            w.Values["LocalizedLabel.localizationParams"] = label => new string[3];
            // A card's upgrade and exchange images are those of buttons calling its UpgradeCard
            // and Exchange methods.
            w.Values["CardItem.upgradeImage"] = card => ButtonImage(w, card, "UpgradeCard");
            w.Values["CardItem.exchangeImage"] = card => ButtonImage(w, card, "Exchange");
            w.Values["TrophyAnims.fx_prefab"] = anims =>
            {
                // The fx prefab is made through w.Prefab and gets an arrow prefab from EngineHost
                // as its child.
                GameObject fx = w.Prefab("fx_prefab");
                EngineHost.NewPrefab("arrow").transform.SetParent(fx.transform, false);
                return fx;
            };
            w.Values["PerkViewController.buttonName"] = perk => ButtonLabel<MIVEFEN.Localization.LocalizedLabel>(w, perk, "buttonName", "ButtonAction");
            // The menu tabs and the windows that fade in are closed when the scene opens.
            w.Values["MenuObject.groupObject"] = HiddenGroup;
            w.Values["CardAlbumController.canvas"] = HiddenGroup;
            w.Values["AchievmentPaneController.group"] = HiddenGroup;
            w.Values["OptionsPane.group"] = HiddenGroup;
            // Each Holds key names a field and the components its object or prefab carries; the
            // five menu tabs each hold their items controller.
            w.Holds["MenuPanel.basicUpgrades"] = new[] { typeof(BasicUpgradeItemsController) };
            w.Holds["MenuPanel.ascendUpgrades"] = new[] { typeof(AscendTeamMemberItemsController) };
            w.Holds["MenuPanel.skillsMenu"] = new[] { typeof(SkillItemsController) };
            w.Holds["MenuPanel.cardsMenu"] = new[] { typeof(CardsMenuController) };
            w.Holds["MenuPanel.premiumShop"] = new[] { typeof(PremiumShopItemController) };
            w.Holds["BasicUpgradeItemsController.prefabBasicUpgradeItem"] = new[] { typeof(BasicUpgradeItem) };
            w.Holds["SkillItemsController.skillItemPrefab"] = new[] { typeof(SkillItem) };
            w.Holds["CardAlbumController.cardPrefab"] = new[] { typeof(CardItem) };
            w.Holds["LeaderboardsController.friendPrefab"] = new[] { typeof(FriendElement) };
            w.Holds["CompetitionController.template"] = new[] { typeof(LeagueController) };
            // RewardsSetup, which runs after Prefabs, assigns this same key AchievmentItem
            // together with Animation.
            w.Holds["AchievmentPaneController.achievmentPrefab"] = new[] { typeof(AchievmentItem) };
            w.Holds["PremiumShopItemController.purchasePrefab"] = new[] { typeof(IAPItem) };
            w.Holds["PremiumShopItemController.perkPrefab"] = new[] { typeof(PerkViewController) };
            w.Holds["AscendTeamMemberItemsController.ascendTeamMemberItemPrefab"] = new[] { typeof(AscendTeamMemberItem), typeof(Animation) };
            w.Holds["CardBoxController.boxPrefab"] = new[] { typeof(CardsInstantiate) };
            w.Holds["CardsInstantiate.cardPrefab"] = new[] { typeof(CardViewer) };
            w.Holds["BlueprintAnimationContainer.blueprintPrefab"] = new[] { typeof(BlueprintAnimationController) };
            w.Holds["GameController.trophyPrefab"] = new[] { typeof(Trophy) };
            w.Holds["HireTheCrewCardsScriptBackUp.showCard"] = new[] { typeof(NewCrewMemberWindow) };
            // BasePool`1 is the runtime name of the one-parameter generic pool, so this key covers
            // every pool; only a TapTextPool gets a prefab, a TapText one, any other pool gets
            // null, and each pool gets a count of 10.
            w.Values["BasePool`1.prefab"] = pool => pool is TapTextPool ? w.Prefab("TapText", typeof(TapText)) : null;
            w.Values["BasePool`1.poolCount"] = pool => 10;
            // The opponent prefabs are listed in this order: ordinary car, treasure chest, boss
            // car; each carries an OpponentModel and an Animator.
            w.Values["GamePrefabHolder.opponentPrefabs"] = holder => new System.Collections.Generic.List<GameObject>
            {
                w.Prefab("OpponentCar", typeof(OpponentModel), typeof(Animator)),
                w.Prefab("Toon Treasure Chest", typeof(OpponentModel), typeof(Animator)),
                w.Prefab("BossCar", typeof(OpponentModel), typeof(Animator)),
            };
            w.Values["GamePrefabHolder.carModels"] = holder =>
            {
                // Six car prefabs named Car1 to Car6, each built with Car, SetRotation and
                // ShaderChanger.
                GameObject[] cars = new GameObject[6];
                for (int i = 0; i < cars.Length; i++) cars[i] = w.Prefab("Car" + (i + 1), typeof(Car), typeof(SetRotation), typeof(ShaderChanger));
                return cars;
            };
        }
    }
}
