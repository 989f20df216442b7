/// <summary>
/// The effect of using a perk. Cash amounts follow the reward of the opponent being raced, so they
/// grow with the stage.
/// </summary>
public static class PerkRewards
{
    public static void Reward(PerkType type)
    {
        switch (type)
        {
            case PerkType.Soft:
                PlayerAmountController.Instance.forceUpdate = true;
                PlayerAmountController.Instance.SoftAmount += GetSoftRewardAmount();
                break;
            case PerkType.CriticalNitro:
                // Runs the critical-chance skill as an ad-granted run.
                GameController.Instance.ActivateSkillFromAd(SkillID.Skill_3);
                break;
            case PerkType.RandomBlueprint:
                // The perk's amount is the number of blueprints, each for a randomly picked car.
                int[] ids = new int[(int)PerkContainer.Instance.GetAmount(type)];
                for (int i = 0; i < ids.Length; i++)
                {
                    ids[i] = CarBlueprintsController.Instance.RandomBlueprintReward();
                }
                GUIController.instance.PlayBlueprintPerkAnim(ids);
                break;
            case PerkType.CarChange:
                // The key is spent by the garage when it changes the car; nothing more to give.
                break;
        }
    }

    /// <summary>
    /// A boss's reward is not used: like the daily cash reward, the most recent normal opponent's
    /// reward counts instead.
    /// </summary>
    public static BigNumber RewardForOpponent(Opponent opponent)
    {
        if (opponent.type == OpponentType.Boss)
        {
            opponent = StagesManager.LoadMostRecentNormalOpponent();
        }
        return GameManager.RewardForOpponent(opponent);
    }

    /// <summary>
    /// The cash case pays the perk's amount times the reward of the current normal opponent,
    /// floored; e.g. amount 50 with a reward of 1200 gives 60000.
    /// </summary>
    public static BigNumber GetSoftRewardAmount()
    {
        BigNumber reward = GameManager.RewardForOpponent(StagesManager.LoadMostRecentNormalOpponent());
        return (reward * PerkContainer.Instance.GetAmount(PerkType.Soft)).FloorRoundedValue();
    }
}
