/*
 * Picks and grants rewards for watched ads and counts game sessions in player prefs. GetReward
 * returns the container's reward for the current session number when there is one, and otherwise a
 * random one. NormalReward draws from the normal pool, and both paths redraw skill rewards whose
 * slot is taken. AddReward dispatches on the reward type to a handler that credits a currency,
 * activates a skill, adds cards or extends the cash-multiplier timer, usually with a reward
 * animation. Soft rewards scale by a base locked in from the most recent normal opponent, cached
 * until ResetOpponentReward clears it.
 */
using UnityEngine;
using System;

public class AdRewardController
{

    private static AdRewardController instance;
    private const string sessionNumberLabel = "Session";

    /// <summary>
    /// Goes up once per LoadSessionNumber, goes down in BackFromPause, and is saved under
    /// "Session".
    /// </summary>
    private int sessionNumber;

    /// <summary>
    /// Read by GetCurrentSoftReward and never assigned within this class.
    /// </summary>
    public RewardData currentReward;

    /// <summary>
    /// Cached soft base from the last opponent lock-in. Zero means nothing is locked yet, which is
    /// what SoftReward checks.
    /// </summary>
    BigNumber currentOpponentReward;

    private AdRewardController()
    {
    }

    public static AdRewardController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AdRewardController();
            }
            return instance;
        }
    }

    public void Init()
    {
        LoadSessionNumber();
    }

    public int GetSessionNumber()
    {
        return sessionNumber;
    }

    public void LoadSessionNumber()
    {
        // Reading and then saving counts this launch. A stored 4 becomes 5 both in memory and in
        // prefs.
        sessionNumber = PlayerPrefsController.GetInt(sessionNumberLabel, 0);
        SaveSessionNumber();
    }

    public void BackFromPause()
    {
        // Undoes one increment. ASCEND_RESET calls this just before it reloads the game scene.
        this.sessionNumber--;
        PlayerPrefsController.SetInt(sessionNumberLabel, this.sessionNumber);
    }

    public void SaveSessionNumber()
    {
        this.sessionNumber++;
        PlayerPrefsController.SetInt(sessionNumberLabel, this.sessionNumber);
    }

    /// <summary>
    /// softMulti only affects Soft rewards. Types without a case here grant nothing.
    /// </summary>
    public void AddReward(RewardData reward, int softMulti = 1)
    {
        switch (reward.type)
        {
            case RewardType.Soft:
                SoftReward(reward, softMulti);
                break;
            case RewardType.Collect:
                CollectReward(reward);
                break;
            case RewardType.Hard:
                HardReward(reward);
                break;
            case RewardType.Skill1:
                Skill1Reward();
                break;
            case RewardType.Skill5:
                Skill5Reward();
                break;
            case RewardType.RandomCard:
                RandomCardReward();
                break;
            case RewardType.CardPack:
                CardPackReward((int)reward.amount);
                break;
            case RewardType.CashMultipler:
                CashMultiplierReward();
                break;
        }
    }

    public RewardData GetReward()
    {
        if (AdRewardContainer.Instance.SessionRewardAvabile(sessionNumber))
        {
            return SessionReward();
        }
        else
        {
            return RandomAdReward();
        }
    }

    public void NormalReward()
    {
        RewardData tmpReward = AdRewardContainer.Instance.GetNormalReward();
        // A skill slot counts as taken when the skill is already active or its level is below 1.
        // Skill levels 0 and 4 are paired with Skill_1 and Skill_5.
        bool skill1LvSmallerThanOne = SkillsManager.GetSkillLv(0) < 1;
        var skill1Act = SkillsManager.GetSkillActive(SkillID.Skill_1);
        bool Skill1slotTaken = skill1Act || skill1LvSmallerThanOne;
        bool skill1_isActiveSkill = Skill1slotTaken && tmpReward.type == RewardType.Skill1;
        bool skill5LvSmallerThanOne = SkillsManager.GetSkillLv(4) < 1;
        var skill5Act = SkillsManager.GetSkillActive(SkillID.Skill_5);
        bool Skill5slotTaken = skill5Act || skill5LvSmallerThanOne;
        bool skill5_isActiveSkill = Skill5slotTaken && tmpReward.type == RewardType.Skill5;
        // Redraws until the reward is not a blocked skill. The taken flags are computed once
        // before the loop, since drawing does not change skill state.
        while (skill1_isActiveSkill || skill5_isActiveSkill)
        {
            tmpReward = AdRewardContainer.Instance.GetNormalReward();
            skill1_isActiveSkill = Skill1slotTaken && tmpReward.type == RewardType.Skill1;
            skill5_isActiveSkill = Skill5slotTaken && tmpReward.type == RewardType.Skill5;
        }

        // Bonus cash doubles only soft rewards, through softMulti.
        if (GameController.Instance.BonuCashIsActive)
        {
            AddReward(tmpReward, 2);
        }
        else
        {
            AddReward(tmpReward);
        }
    }

    public RewardData CashMutiplerReward()
    {
        // The amount 4 is not read when AddReward handles this type, since CashMultiplierReward
        // takes no reward data.
        return new RewardData() { type = RewardType.CashMultipler, amount = 4 };
    }

    private RewardData SessionReward()
    {
        return AdRewardContainer.Instance.GetReward(sessionNumber);
    }

    private RewardData RandomAdReward()
    {
        RewardData reward = AdRewardContainer.Instance.GetRandomReward();

        bool skill1LvSmallerThanOne = SkillsManager.GetSkillLv(0) < 1;
        var skill1Act = SkillsManager.GetSkillActive(SkillID.Skill_1);

        bool Skill1slotTaken = skill1Act || skill1LvSmallerThanOne;
        bool skill1_isActiveSkill = Skill1slotTaken && reward.type == RewardType.Skill1;
        bool skill5LvSmallerThanOne = SkillsManager.GetSkillLv(4) < 1;
        var skill5Act = SkillsManager.GetSkillActive(SkillID.Skill_5);
        bool Skill5slotTaken = skill5Act || skill5LvSmallerThanOne;
        bool skill5_isActiveSkill = Skill5slotTaken && reward.type == RewardType.Skill5;
        while (skill1_isActiveSkill || skill5_isActiveSkill)
        {
            reward = AdRewardContainer.Instance.GetRandomReward();
            skill1_isActiveSkill = Skill1slotTaken && reward.type == RewardType.Skill1;
            skill5_isActiveSkill = Skill5slotTaken && reward.type == RewardType.Skill5;
        }
        return reward;
    }

    private void SoftReward(RewardData reward, int softMulti)
    {
        // The most recent normal opponent's reward is fetched only once. Later soft rewards and
        // GetCurrentSoftReward reuse it.
        if (currentOpponentReward == 0)
        {
            LockInOpponentReward();
        }

        PlayerAmountController.Instance.forceUpdate = true;
        // For example, an opponent reward of 200, a reward amount of 3 and active bonus cash (2)
        // give 1200, which is floored before being added.
        BigNumber amount = currentOpponentReward * reward.amount * softMulti;
        PlayerAmountController.Instance.SoftAmount += amount.FloorRoundedValue();
        MapController.instance.PlayRewardParticles(true, false);

        // The title animation is skipped when offline ads are on, but the particles above still
        // play.
        if(!GameController.Instance.offlineAds)
            GUIController.instance.TrophyRewardAnimation(String.Format(MIVEFEN.Localization.LocalizationManager.GetText("collectible_reward_soft_title"), amount.GetAmount()));
    }

    public void LockInOpponentReward()
    {
        var opponent = StagesManager.LoadMostRecentNormalOpponent();
        currentOpponentReward = GameManager.RewardForOpponent(opponent);
    }

    public void ResetOpponentReward()
    {
        currentOpponentReward = (BigNumber)0;
    }

    public BigNumber GetCurrentSoftReward()
    {
        if (currentReward.type != RewardType.Soft)
        {
            return (BigNumber)0;
        }

        // Uses the same formula as SoftReward but without softMulti, so it shows the unboosted
        // value, e.g. 200 × 3 = 600.
        return (currentOpponentReward * currentReward.amount).FloorRoundedValue();
    }

    private void CollectReward(RewardData reward)
    {
        PlayerAmountController.Instance.CollectAmount += reward.amount;
        MapController.instance.PlayRewardParticles(false, true);
        GUIController.instance.TrophyRewardAnimation(String.Format(MIVEFEN.Localization.LocalizationManager.GetText("collectible_reward_collect_title"), reward.amount));

    }

    private void HardReward(RewardData reward)
    {
        PlayerAmountController.Instance.PremiumAmount += reward.amount;
        GUIController.instance.TrophyRewardAnimation(String.Format(MIVEFEN.Localization.LocalizationManager.GetText("collectible_reward_hard_title"), reward.amount));
        GUIController.instance.trophyHardCashAnimation.Play();
    }

    private void Skill1Reward()
    {
        GameController.Instance.ActivateSkillFromAd(SkillID.Skill_1);
        GUIController.instance.TrophyRewardAnimation(MIVEFEN.Localization.LocalizationManager.GetText("collectible_reward_skill1_title"));
    }

    private void Skill5Reward()
    {
        GameController.Instance.ActivateSkillFromAd(SkillID.Skill_5);
        GUIController.instance.TrophyRewardAnimation(MIVEFEN.Localization.LocalizationManager.GetText("collectible_reward_skill5_title"));
    }

    private void RandomCardReward()
    {
        CardManager.Instance.AddRandomCard();
    }
    private void CardPackReward(int amount)
    {
        // The reward amount is cast to BoxType, so it selects the kind of pack rather than a
        // count.
        GameController.Instance.RotateCarsds((BoxType)amount, true);
    }

    private void CashMultiplierReward()
    {
        string bonuCash = "CashMultiplerTime";
        string cashMulti = PlayerPrefsController.GetString(bonuCash, string.Empty);

        // Parsing player pref time to DateTime object
        DateTime playerPrefsTime;
        // When the stored text does not parse, server time stands in, which sends the check below
        // into its first branch.
        if (!DateTime.TryParse(cashMulti, out playerPrefsTime))
            playerPrefsTime = PlayfabManager.Instance.ServerTime;

        // Setting player pref value when it is empty or time difference is greater than server time
        if (string.IsNullOrEmpty(cashMulti) || (playerPrefsTime.CompareTo(PlayfabManager.Instance.ServerTime) <= 0))
        {
            // For a new or expired timer, the expiry becomes server time plus two hours.
            PlayerPrefsController.SetString(bonuCash, PlayfabManager.Instance.ServerTime.AddHours(2).ToString());
        }
        // Extend player pref time by two hours with maximum of 24h difference from now
        else
        {
            // This branch is reached only when TryParse succeeded above, so Parse reads the same
            // valid text. For example, 23 hours left plus 2 makes 25, which is capped at 24 hours
            // from server time.
            DateTime time = DateTime.Parse(cashMulti);
            time = time.AddHours(2);
            if (time > PlayfabManager.Instance.ServerTime.AddHours(24))
                time = PlayfabManager.Instance.ServerTime.AddHours(24);
            PlayerPrefsController.SetString(bonuCash, time.ToString());
        }
        // Refreshes the on-screen timer after the stored expiry changes.
        GameController.Instance.CashMultiplerItem.GetComponent<BonusCashAds>().UpdateTimer();
    }

}
