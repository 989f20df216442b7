/*
 * Drives the bottom menu through typed lines and reads the static controllers behind it: tab
 * locks, part levels bought singly, by ten or up to MAX, milestones, info popups, and skills with
 * their active time and cooldown. Button numbers such as BuyUpgrade#2 count from 1 while
 * Row(index) counts from 0, so both of those name the steering wheel. Two tests restart on the
 * same save to check that milestones and cooldowns last.
 */
using MIVEFEN;
using UnityEngine;
using Xunit;

// The bottom menu's tabs, car-part upgrades and milestones, the detail popups, and skills.
public class MenusTests
{
    /// <summary>
    /// Soft cash as PlayerAmountController holds it, so a test can set it before pressing buttons.
    /// </summary>
    static BigNumber Soft
    {
        get { return PlayerAmountController.Instance.SoftAmount; }
        set { PlayerAmountController.Instance.SoftAmount = value; }
    }

    static BasicUpgradeItem Row(int index)
    {
        return BasicUpgradeItemsController.instance.GetBasicUpgradeItem(index);
    }

    // The cash a row's button shows (the label holds the currency sprite, then the amount).
    static string Price(int index)
    {
        // For a label such as "<sprite=0>20" the text after the last '>' is "20"; with no '>' the
        // whole text comes back.
        string text = Row(index).priceToUpgrade.localize.GetComponent<TMPro.TMP_Text>().text;
        return text.Substring(text.LastIndexOf('>') + 1);
    }

    // A "m:ss" timer in seconds.
    static double Seconds(string timer)
    {
        // "4:29" becomes "0:4:29", which parses as hours, minutes and seconds: 269 seconds.
        return System.TimeSpan.Parse("0:" + timer).TotalSeconds;
    }

    [Fact]
    public void TabsOpenUnlessLockedAndCloseMenuClosesThem()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // After the skill tutorial, before the ascend one.
            PlayerPrefsController.SetBool("AscendTutorialFinish", false);
            // Clearing the ascend flag before SetLockers locks the ascend tab, so pressing it
            // leaves the menu closed.
            MenuPanel.instance.SetLockers();
            game.Do("click AscendUpgradesButton", "wait 1");
            Assert.False(MenuPanel.instance.isShow);

            game.Do("click SkillsMenuButton", "wait 1");
            Assert.Equal(MenuPanelEnum.SkillsMenu, MenuPanel.instance.menuPanelEnum);
            // Showing skills sets their group's alpha to 1; switching to parts sets it back to 0
            // and lists the steering wheel in row 2.
            Assert.Equal(1f, SkillItemsController.instance.groupObject.alpha);
            Assert.Contains("Turbo", game.Screen);

            game.Do("click BasicUpgradesButton", "wait 1");
            Assert.Equal(0f, SkillItemsController.instance.groupObject.alpha);
            Assert.Equal("Steering wheel", game.Label("prefabBasicUpgradeItem(Clone)/nameDisplay#2"));

            game.Do("click CloseMenu", "wait 1");
            Assert.False(MenuPanel.instance.isShow);
            Assert.Equal(MenuPanelEnum.None, MenuPanel.instance.menuPanelEnum);
            // Closing the menu removes every row's name label from the screen.
            Assert.Null(game.Label("nameDisplay"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void BuyingPartLevelsChargesThePriceShownAndRaisesLevelAndPR()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // A rare steering-wheel card takes 1% off its price: the cash is enough for both levels.
            Soft = new BigNumber(29.95);
            CardManager.Instance.AddCard(CardType.Rare, 0);
            CardManager.Instance.Refresh(true);
            game.Do("click BasicUpgradesButton", "wait 1");
            // Tap costs 20 and the steering wheel 10 less 1%, which is 9.9, so 29.95 covers both
            // and leaves 0.05.
            Assert.Equal("20", Price(0));
            Assert.Equal("9.9", Price(1));

            game.Do("click BuyUpgrade#1", "wait 0.5");
            // After paying 20, the 9.95 left still covers 9.9, so the steering wheel's button
            // stays green.
            Assert.Equal(SpriteHolder.instance.greenButtonSprite, Row(1).buyButton.image.sprite);
            game.Do("click BuyUpgrade#2", "wait 0.5");
            Assert.Equal(0.05, (double)Soft, 3);
            // Tap starts at level 1, so one purchase reaches 2; the steering wheel reaches 1, and
            // the gear score reads PR 1.
            Assert.Equal(2, BasicUpgradeParametersManager.GetUpgradeLv(BasicUpgradeType.Tap));
            Assert.EndsWith(">1</color>", Row(1).levelText.text.text);
            Assert.Equal("PR 1", game.Label("gearScoreText"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void MultiplierBuysTenLevelsThenAsManyAsTheCashAllows()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            Soft = new BigNumber(1000);
            game.Do("click BasicUpgradesButton", "click SwitchUpgradeMultiplier", "wait 1");
            Assert.Equal("x10", game.Label("UpgradeMultiplierInfo"));
            // Ten levels from 1 reach 11 for 650, leaving 350.
            game.Do("click BuyUpgrade#1", "wait 0.5");
            Assert.Equal(11, BasicUpgradeParametersManager.GetUpgradeLv(BasicUpgradeType.Tap));
            Assert.Equal(new BigNumber(350), Soft);

            // Two more presses bring the multiplier to MAX, where the price is what the cash buys:
            // 250 for two levels up to 13, leaving 100.
            game.Do("click SwitchUpgradeMultiplier", "click SwitchUpgradeMultiplier", "wait 1");
            Assert.Equal("MAX", game.Label("UpgradeMultiplierInfo"));
            Assert.Equal("250", Price(0));
            game.Do("click BuyUpgrade#1", "wait 0.5");
            Assert.Equal(13, BasicUpgradeParametersManager.GetUpgradeLv(BasicUpgradeType.Tap));
            Assert.Equal(new BigNumber(100), Soft);
        }
    }

    [Fact]
    public void PurchasesAreRefusedForWantOfCash()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // Five cash covers neither the steering wheel's 10 nor the first skill's 100, so both
            // levels stay 0 and the cash is untouched.
            Soft = new BigNumber(5);
            game.Do("click BasicUpgradesButton", "wait 1", "click BuyUpgrade#2", "wait 0.5");
            Assert.Equal(0, BasicUpgradeParametersManager.GetUpgradeLv(BasicUpgradeType.SteeringWheel));

            game.Do("click SkillsMenuButton", "wait 1", "click BuySkill#1", "wait 0.5");
            Assert.Equal(0, SkillsManager.GetSkillLv(0));
            Assert.Equal(new BigNumber(5), Soft);
        }
    }

    [Fact]
    public void MilestoneAtItsLevelIsBoughtAppliesItsBonusAndIsSaved()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // Five steering levels cost 150 of the 249 and bring up a milestone priced at 100.
            Soft = new BigNumber(249);
            game.Do("click BasicUpgradesButton", "wait 1");
            for (int i = 0; i < 5; i++) game.Do("click BuyUpgrade#2", "wait 0.5");
            Assert.Equal(5, BasicUpgradeParametersManager.GetUpgradeLv(BasicUpgradeType.SteeringWheel));
            Assert.Equal("+50% performance", Row(1).gearScoreToUpgrade.GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal("100", Price(1));

            // 99 left: the milestone is refused, then bought with enough cash.
            game.Do("click BuyUpgrade#2", "wait 0.5");
            Assert.Equal(0, BasicUpgradeSkillsManager.GetLevel(BasicUpgradeType.SteeringWheel));
            // With 1000 the milestone is bought for 100, its +50% lifts the gear score to PR 7.5,
            // and that value must come back after a restart.
            Soft = new BigNumber(1000);
            game.Do("click BuyUpgrade#2");
            Assert.Equal(1, BasicUpgradeSkillsManager.GetLevel(BasicUpgradeType.SteeringWheel));
            Assert.Equal(new BigNumber(900), Soft);
            Assert.Equal("PR 7.5", game.Label("gearScoreText"));
            Assert.Empty(EngineHost.Errors);

            game.Restart();
            game.Do("click BasicUpgradesButton", "wait 1");
            Assert.Equal("PR 7.5", game.Label("gearScoreText"));
        }
    }

    [Fact]
    public void DetailPopupsShowLevelAndBonusesAndClose()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            Soft = new BigNumber(1000);
            game.Do("click BasicUpgradesButton", "wait 1", "click BuyUpgrade#2", "wait 0.5", "click ShowInfo#2", "wait 0.5");
            UpgradeInfoPopup upgradeInfo = GUIController.instance.upgradeInfo;
            Assert.Equal("1", upgradeInfo.levelText.text);
            // At level 1 the popup already lists the first milestone, at level 5 with +50%.
            Assert.Equal("5", upgradeInfo.list[0].level.text);
            Assert.Equal("+50%", upgradeInfo.list[0].description.text);
            game.Do("click Close");
            Assert.False(upgradeInfo.gameObject.activeSelf);

            game.Do("click SkillsMenuButton", "wait 1", "click BuySkill#2", "wait 2", "click ShowInfo#2", "wait 0.5");
            SkillInfoPane skillInfo = SkillItemsController.instance.skillInfo;
            // Skill 2's pane shows level 1 with its current and next bonus, 5 and 6.
            Assert.Equal("1", skillInfo.levelValue.text);
            Assert.Equal("5", skillInfo.bonusName.text);
            Assert.Equal("6", skillInfo.bonusNameNext.text);
            game.Do("click Close");
            Assert.False(skillInfo.gameObject.activeSelf);

            // An ascend of CritChance added directly gives the crew popup level "1 (+0)" and a
            // next bonus that differs from the current one.
            AscendManager.AddAscend(AscendType.CritChance);
            game.Do("click AscendUpgradesButton", "wait 1", "click ShowPopup", "wait 0.5");
            InfoPopupController crewInfo = AscendTeamMemberItemsController.instance.infoPopup;
            Assert.Equal("1 (+0)", crewInfo.levelValue.text);
            Assert.NotEqual(crewInfo.bonus1Value.text, crewInfo.bonus1ValueNext.text);
            game.Do("click Close");
            Assert.False(crewInfo.gameObject.activeSelf);
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void BuyingASkillUnlocksItAndItsHudButtonAppears()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            Soft = new BigNumber(1000);
            Assert.DoesNotContain("Skill_1Button", game.Screen);
            // Skill 1 costs 100 of the 1000, and its HUD button appears only once it is bought.
            game.Do("click SkillsMenuButton", "wait 1", "click BuySkill#1", "wait 2");
            Assert.Equal(1, SkillsManager.GetSkillLv(0));
            Assert.Equal(new BigNumber(900), Soft);
            Assert.Contains("Skill_1Button", game.Screen);
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void ActiveSkillBoostsForItsTimeThenCoolsDownAndCannotRun()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // A player who has chosen a name: the nickname popup would stop the clock.
            PlayerPrefsController.SetBool("NicknameFinish", true);
            Soft = new BigNumber(1000);
            game.Do("click SkillsMenuButton", "wait 1", "click BuySkill#1", "wait 2", "click CloseMenu", "wait 1");
            BigNumber tap = PlayerGearScoreController.GetTapDamage();

            // While active, the skill doubles tap damage; one second in, its timer reads 0:28.
            game.Do("click Skill_1Button", "wait 1");
            Assert.True(SkillsManager.GetSkillActive(SkillID.Skill_1));
            Assert.Equal(tap * 2f, PlayerGearScoreController.GetTapDamage());
            Assert.Equal("0:28", GameController.Instance.skills[0].timeText.text);

            // After 30 s more the boost has ended, tap damage is back to base and the cooldown
            // reads 4:29. A press during the cooldown runs nothing, and the use count stays at 1.
            game.Do("wait 30");
            Assert.False(SkillsManager.GetSkillActive(SkillID.Skill_1));
            Assert.Equal(tap, PlayerGearScoreController.GetTapDamage());
            Assert.Equal("4:29", GameController.Instance.skills[0].timeText.text);
            game.Do("click Skill_1Button", "wait 1");
            Assert.False(SkillsManager.GetSkillActive(SkillID.Skill_1));
            Assert.Equal(1, PlayerDataController.SkillUsedCount);
            Assert.Empty(EngineHost.Errors);

            // The next start's server clock goes on from the quit's by the real time between; the cooldown reads it
            // on the return to the app (until the login answers, the game reads the device's clock).
            game.Do("wait 120");
            // If the timer reads 2:29 (149 s) here, then after the restart and a pause and resume
            // it must read between 89 and 144 s.
            string left = GameController.Instance.skills[0].timeText.text;
            game.Restart();
            game.Do("pause", "resume");
            Assert.InRange(Seconds(game.Label("Skill_1/timeText")), Seconds(left) - 60, Seconds(left) - 5);
        }
    }

    [Fact]
    public void ASkillRunDuringItsAdRunEndsTheAdBoostAndShowsTheCooldown()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            PlayerPrefsController.SetBool("NicknameFinish", true);
            Soft = new BigNumber(1000);
            game.Do("click SkillsMenuButton", "wait 1", "click BuySkill#1", "wait 2", "click CloseMenu", "wait 1");
            BigNumber tap = PlayerGearScoreController.GetTapDamage();
            // The first run of the skill ends within these 31 s, before the ad activation.
            game.Do("click Skill_1Button", "wait 31");

            GameController.Instance.ActivateSkillFromAd(SkillID.Skill_1);
            // The debug button clears the cooldown so the skill can run during the ad boost; 31 s
            // later neither boost remains, tap damage is back to base and the cooldown reads 4:29.
            game.Do("wait 1", "click DebugResetSkillCooldowns", "wait 1", "click Skill_1Button", "wait 31");
            Assert.False(SkillsManager.GetSkillAdActive(SkillID.Skill_1));
            Assert.Equal(tap, PlayerGearScoreController.GetTapDamage());
            Assert.Equal("4:29", GameController.Instance.skills[0].timeText.text);
            Assert.Empty(EngineHost.Errors);
        }
    }
}
