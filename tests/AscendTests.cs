/*
 * Drives the game through Game.Do scripts of clicks, waits and backs, then checks on-screen
 * labels, the player's amounts and the rows of the crew list. Most tests start from Ascended,
 * which moves the player 50 stages on, ascends from the skills tab and waits one second for the
 * reload. CrewTab goes on from there: it claims the reward and opens the crew tab. The static
 * properties below read the controllers anew at each use, because ascending replaces them, as the
 * NotSame check shows. Game.Restart checks what is kept, and EngineHost.Errors must stay empty
 * wherever the flow should log nothing.
 */
using UnityEngine;
using Xunit;

// Ascend (start again for ascend points), its reward, and the crew the points buy: hire, level up, sell.
public class AscendTests
{
    /// <summary>
    /// Read through Instance each time, so the values come from whichever controllers the latest
    /// reload has put in place.
    /// </summary>
    static float Ascend { get { return PlayerAmountController.Instance.AscendAmount.GetAmountFloat(); } }
    static float Premium { get { return PlayerAmountController.Instance.PremiumAmount.GetAmountFloat(); } }
    /// <summary>
    /// Counts the AscendTeamMemberItem components under the crew list's layout group, one for each
    /// hired member row.
    /// </summary>
    static int Rows { get { return AscendTeamMemberItemsController.instance.verticalLayoutGroup.GetComponentsInChildren<AscendTeamMemberItem>().Length; } }

    // Past stage 50 the player ascends from the skills tab; GameScene reloads with the reward popup (250 points).
    static Game Ascended()
    {
        Game game = new Game();
        GameController.Instance.DebugAddStage(50);
        // The closing 'wait 1' gives the reload one second before the caller looks at the new
        // scene.
        game.Do("click SkillsMenuButton", "click AscendReset", "click Ascend", "click AscendActions", "wait 1");
        return game;
    }

    static Game CrewTab()
    {
        Game game = Ascended();
        // Claims the 250 points before opening the crew tab, so every crew test starts with that
        // balance.
        game.Do("click GetReward", "click AscendUpgradesButton");
        return game;
    }

    [Fact]
    public void AscendStartsAgainAtStageOneInAReloadedScene()
    {
        // The test returns at once when Isolated.Fork gives true; its body runs only when Fork
        // gives false.
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            GameController before = GameController.Instance;
            GameController.Instance.DebugAddStage(50);
            PlayerAmountController.Instance.SoftAmount = 1000;
            game.Do("click SkillsMenuButton", "click AscendReset");
            // The reward is already shown before ascending: 250 points at stage 50.
            Assert.Equal("<sprite=3>250", game.Label("ascendPane/rewardText/localize"));
            game.Do("click Ascend", "click AscendActions", "wait 1");
            // A different GameController instance shows that the scene was reloaded, not reset in
            // place.
            Assert.NotSame(before, GameController.Instance);
            Assert.Equal("1/20", game.Label("enemyInStage"));
            // The 1000 soft amount set above is wiped to 0 by the ascend, and AscendsCount then
            // counts it as one.
            Assert.True(PlayerAmountController.Instance.SoftAmount == 0);
            Assert.Equal(1, PlayerDataController.AscendsCount);
            Assert.Equal("50 races", game.Label("ascendReward/RacesText"));
            Assert.Equal("<sprite=3> 250", game.Label("ascendReward/rewardValue/localize"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void AscendStaysLockedAtStageFifty()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // At 49 stages on, Ascend stays locked; the single extra stage added below unlocks it.
            GameController.Instance.DebugAddStage(49);
            game.Do("click SkillsMenuButton");
            Assert.Equal("Ascend unlocks after stage 50", game.Label("ascendButton/infoText"));
            // Do returns a message instead of clicking when the button refuses input.
            Assert.Equal("AscendReset can't be pressed now", game.Do("click AscendReset"));
            GameController.Instance.DebugAddStage(1);
            // After the stage reaches 50, the skills button is clicked twice before the check, and
            // the ascend button must then take input.
            game.Do("click SkillsMenuButton", "click SkillsMenuButton");
            Assert.True(SkillItemsController.instance.ascendButton.fadeGroup.interactable);
        }
    }

    [Fact]
    public void TheRewardIsClaimedOnce()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = Ascended())
        {
            game.Do("click GetReward", "wait 1");
            // The 250 points arrive, and the popup is gone both now and after Restart, so the
            // claim is kept.
            Assert.Equal(250f, Ascend);
            Assert.Null(game.Label("ascendReward/rewardValue/localize"));
            game.Restart();
            Assert.Null(game.Label("ascendReward/rewardValue/localize"));
        }
    }

    [Fact]
    public void HiringAddsACrewRowUntilThePointsRunShort()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = CrewTab())
        {
            // Each hire is followed by 'wait 3' before the next click or check.
            game.Do("click HireNewAscendMember", "wait 3", "click HireNewAscendMember", "wait 3");
            Assert.Equal(2, Rows);
            // The two hires cost 150 of the 250 points, which leaves 100, short of the 150 the
            // third member costs.
            Assert.Equal(100f, Ascend);
            // The next member costs 150: the price is gray and the hire does nothing.
            Assert.Equal("<sprite=7>150", game.Label("hireNewAscendMemberCost/localize"));
            game.Do("click HireNewAscendMember", "wait 3");
            // Neither the row count nor the balance moves.
            Assert.Equal(2, Rows);
            Assert.Equal(100f, Ascend);
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void TheHireFieldHidesOnceEveryMemberIsHired()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = new Game())
        {
            // 10500 points buy all 20 members with nothing left, as the 0 balance below confirms.
            PlayerAmountController.Instance.AscendAmount = 10500;
            game.Do("click AscendUpgradesButton");
            // The twenty hires are clicked with no waits between them; the single 'wait 3'
            // afterwards lets the rows appear.
            for (int i = 0; i < 20; i++) game.Do("click HireNewAscendMember");
            game.Do("wait 3");
            Assert.Equal(20, Rows);
            Assert.Equal(0f, Ascend);
            // With every member hired, the hire button no longer exists, so Do reports 'no
            // button'.
            Assert.StartsWith("no button", game.Do("click HireNewAscendMember"));
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void LevelUpRaisesAMemberUpToMaxAndIsKept()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = CrewTab())
        {
            game.Do("click HireNewAscendMember", "wait 3");
            // Four level-ups take the new member to level 5, the maximum.
            for (int i = 0; i < 4; i++) game.Do("click BuyUpgradeAscend", "wait 0.5");
            Assert.Equal("5", game.Label("ascendTeamMemberItemPrefab(Clone)/lv"));
            Assert.Equal("+25%", game.Label("bonusName3"));
            // The hire and four levels cost 200 of the 250 points.
            Assert.Equal(50f, Ascend);
            Assert.Equal("MAX", game.Label("ascendCost/localize"));
            Assert.EndsWith("can't be pressed now", game.Do("click BuyUpgradeAscend"));
            // After Restart the crew tab still shows level 5, so levels are saved.
            game.Restart();
            game.Do("click AscendUpgradesButton");
            Assert.Equal("5", game.Label("ascendTeamMemberItemPrefab(Clone)/lv"));
        }
    }

    [Fact]
    public void SellingRefundsTheCrewForThePremiumShown()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = CrewTab())
        {
            // Hires one member, raises it one level and opens its sell popup.
            game.Do("click HireNewAscendMember", "wait 3", "click BuyUpgradeAscend", "wait 0.5", "click ShowPopup", "click SellMember");
            // The sale costs 100 premium and refunds 60 points.
            Assert.Equal("<sprite=2>100", game.Label("sellPopup/premiumValue/localize"));
            Assert.Equal("<sprite=3>60", game.Label("sellPopup/ascendValue/localize"));
            game.Do("click DontSell");
            Assert.Equal(1, Rows);
            game.Do("click SellMember", "click Sell", "wait 1");
            Assert.Equal(0, Rows);
            // The balance is back at 250 from 190, so the 60 refund covers the hire and one level,
            // and the 100 premium is spent down to 0.
            Assert.Equal(250f, Ascend);
            Assert.Equal(0f, Premium);
            // No popup is left on the back queue: one back closes the crew tab.
            game.Do("back");
            Assert.Equal(MenuPanelEnum.None, MenuPanel.instance.menuPanelEnum);
            game.Restart();
            // After Restart no owned upgrade ids remain, so the sale is saved.
            Assert.Empty(AscendManager.GetOwnedAscendUpgradesIds());
        }
    }

    [Fact]
    public void TheSaleIsRefusedWithTooLittlePremium()
    {
        if (Isolated.Fork(this)) return;
        using (Game game = CrewTab())
        {
            game.Do("click HireNewAscendMember", "wait 3", "click HireNewAscendMember", "wait 3", "click ShowPopup", "click SellMember");
            // Two members make the sale cost 150 premium, more than the 100 held, so Sell refuses
            // and rows, premium and points all stay as they were.
            Assert.Equal("<sprite=2>150", game.Label("sellPopup/premiumValue/localize"));
            Assert.Contains("can't be pressed", game.Do("click Sell"));
            Assert.Equal(2, Rows);
            Assert.Equal(100f, Premium);
            Assert.Equal(100f, Ascend);
        }
    }
}
