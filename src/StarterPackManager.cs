/*
 * Decides when a starter pack offer appears. Init loads the bought-pack list and the pack table,
 * restores the last shown offer and starts a once-per-second loop that increments timeCount and
 * tries each pack in table order against CheckConditions. The first pack that passes every
 * condition is recorded as the current offer (index, start time, tick) and shown. State is static
 * and persisted in PlayerPrefs, and the button and windows read starterPackStartTime and
 * LoadLastStarterPackIndex for their countdowns. BuyStarterPack adds an id to the excluded list
 * and saves it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarterPackManager : MonoBehaviour
{
    /// <summary>
    /// These are PlayerPrefs keys for the last offered index, the offer start time as text, and the
    /// '|'-joined list of bought or excluded pack ids.
    /// </summary>
    private const string lastStarterPackLabel = "LastStarterPack";
    private const string starterpackStartTimeLabel = "StarterPackStartTime";
    private const string buyedStaretrPacksLabel = "BuyedStarterPacks";

    /// <summary>
    /// Server time when the current offer began; windows and the button add the pack's activeTime
    /// seconds to it for their countdowns.
    /// </summary>
    public DateTime starterPackStartTime;
    /// <summary>
    /// Counts loop ticks since the coroutine started, one per second-long iteration. The tick-based
    /// conditions compare against it, so they measure only this run of the app.
    /// </summary>
    private static int timeCount = 0;
    /// <summary>
    /// Tick at which the last offer was shown; 0 means none has been shown yet in this run.
    /// </summary>
    private static int lastShow = 0;
    private static int lastShowIndex = 0;
    /// <summary>
    /// Set by BuyStarterPack and cleared when a new offer shows; CanColectStarterPack reads it.
    /// </summary>
    private static bool buyed;
    /// <summary>
    /// Static, so it is shared by every instance and kept until ClearBuyedStarterPacks.
    /// </summary>
    private static List<string> buyedStarterPacks = new List<string>();
    void SaveLastStarterPackIndex(int index)
    {
        PlayerPrefsController.SetInt(lastStarterPackLabel, index);
    }
    public int LoadLastStarterPackIndex()
    {
        // Returns -1 when nothing has been offered yet.
        return PlayerPrefsController.GetInt(lastStarterPackLabel, -1);
    }

    public static void ClearBuyedStarterPacks()
    {
        buyedStarterPacks.Clear();
    }

    public void Init()
    {
        LoadBuyedStartePacks();
        StarterPackContainer.Instance.Load();
        // The coroutine increments timeCount and yields before its first check. The index and
        // start time loaded below are therefore in place when that check runs a second later.
        StartCoroutine("TryShowStarterPackCoroutine");
        lastShowIndex = LoadLastStarterPackIndex();
        // On a missing or unparsable value, TryParse leaves starterPackStartTime at
        // DateTime.MinValue.
        DateTime.TryParse(PlayerPrefsController.GetString(starterpackStartTimeLabel, string.Empty), out starterPackStartTime);
        // Re-shows the button for the last offer after a restart unless that pack's bought flag is
        // set; the button's countdown then resumes from the stored start time.
        if (lastShowIndex >= 0 && !PlayerPrefsController.GetBool(StarterPackContainer.Instance.GetStarterPack(lastShowIndex).iapID + "_bougth", false))
        {
            ShowStarterPack();
        }
    }

    private static void LoadBuyedStartePacks()
    {
        string packString = PlayerPrefsController.GetString(buyedStaretrPacksLabel, string.Empty);
        // Entries are '|'-separated, matching SaveBuyedStarterPacks, and are appended to the
        // current list without clearing it.
        string[] packs = packString.Split('|');
        for (int i = 0; i < packs.Length; i++)
        {
            buyedStarterPacks.Add(packs[i]);
        }

    }

    private static void SaveBuyedStarterPacks()
    {
        string packsString = string.Empty;
        // Joins ids with '|' and no trailing separator, so ["a", "b"] saves "a|b".
        for (int i = 0; i < buyedStarterPacks.Count; i++)
        {
            packsString += buyedStarterPacks[i];
            if (i < buyedStarterPacks.Count - 1)
            {
                packsString += "|";
            }
        }
        PlayerPrefsController.SetString(buyedStaretrPacksLabel, packsString);
    }

    public static bool StarterPackBuyed(string id)
    {
        for (int i = 0; i < buyedStarterPacks.Count; i++)
        {
            if (buyedStarterPacks[i] == id)
            {
                return true;
            }
        }
        return false;
    }

    void ShowStarterPack()
    {
        GUIController.instance.starterPackButton.Init();
    }
    
    
    /// <summary>
    /// Passes once the session count reaches the pack's sessionNumber, with 0 meaning no minimum.
    /// It never passes for the pack shown last, so the same offer is not repeated back to back.
    /// Example: sessionNumber 5 fails in session 4 and passes from session 5.
    /// </summary>
    private bool SessionNumberCondition(StarterPackData starterPack, int index)
    {
        int sessionNumber = AdRewardController.Instance.GetSessionNumber();
        if (sessionNumber >= starterPack.sessionNumber || starterPack.sessionNumber == 0)
        {
            if (lastShowIndex != index)
            {
                return true;
            }
        }
        return false;
    }

    private bool SessionTimeCondition(StarterPackData starterPack)
    {

        // sessionTime is in ticks of this run; with sessionTime 60, a pack can appear from the
        // 60th tick on.
        if (timeCount >= starterPack.sessionTime || starterPack.sessionTime == 0)
        {
            return true;
        }
        return false;
    }

    private bool AscendNumberCondition(StarterPackData starterPack)
    {

        // Requires an exact ascend count match, not a minimum, unless ascendNumber is 0.
        if (PlayerDataController.AscendsCount == starterPack.ascendNumber || starterPack.ascendNumber == 0)
        {
            return true;
        }
        return false;
    }

    private bool TimeAfterAscendCondition(StarterPackData starterPack)
    {
        DateTime serverTime = PlayfabManager.Instance.ServerTime;
        DateTime ascendTime = PlayerDataController.AscendTime;
        // ascendTime is a count of seconds; with 3600 and an ascend at 12:00 server time, the
        // check passes from 13:00.
        TimeSpan subTime = new TimeSpan(0, 0, starterPack.ascendTime);

        ascendTime += subTime;
        if (starterPack.ascendTime == 0 || ascendTime <= serverTime)
        {
            return true;
        }

        return false;
    }

    private bool PremiumTresholdCondition(StarterPackData starterPack)
    {
        // The threshold is an upper bound: with premiumTreshold 100, a player holding 99 passes
        // and one holding 100 fails. 0 disables the check.
        if (PlayerAmountController.Instance.PremiumAmount < starterPack.premiumTreshold  || starterPack.premiumTreshold == 0)
        {
            return true;
        }
        return false;
    }

    private bool CollectTresholdCondition(StarterPackData starterPack)
    {
        if (PlayerAmountController.Instance.CollectAmount < starterPack.collectTreshold || starterPack.collectTreshold == 0)
        {
            return true;
        }
        return false;
    }

    private bool TimeAfterPurchaseCondition(StarterPackData starterPack)
    {
        DateTime serverTime = PlayfabManager.Instance.ServerTime;
        DateTime purchaseTime = PlayerDataController.purchaseTime;
        // Same seconds-delay rule as TimeAfterAscendCondition, measured from the last purchase
        // time.
        TimeSpan subTime = new TimeSpan(0,0,starterPack.timeAfterPurchase);
       
        purchaseTime += subTime;
        if (starterPack.timeAfterPurchase == 0 || purchaseTime <= serverTime)
        {
            return true;
        }

        return false;
    }


    private bool TimeAfterShowStarterpackCondition(StarterPackData starterPack)
    {
        // Example: if an offer was shown at tick 100 with timeAfterShowStarterPack 60, another may
        // appear from tick 160. Before any offer in this run, lastShow is 0 and the check passes.
        int time = lastShow + starterPack.timeAfterShowStarterPack;
        if (starterPack.timeAfterShowStarterPack == 0 || time <= timeCount || lastShow == 0)
        {
            return true;
        }

        return false;
    }

    private bool LastTimeStarterPackPurchaseCondition(StarterPackData starterPack)
    {
        DateTime serverTime = PlayfabManager.Instance.ServerTime;
        DateTime purchaseTime = PlayerDataController.starterPackPurchaseTime;
        // Same seconds-delay rule, measured from the last starter pack purchase.
        TimeSpan subTime = new TimeSpan(0, 0, starterPack.timeAfterPurchaseStarterPack);

        purchaseTime += subTime;
        if (starterPack.timeAfterPurchaseStarterPack == 0 || purchaseTime <= serverTime)
        {
            return true;
        }

        return false;
    }

    private bool PremiumMinCondition(StarterPackData starterPack)
    {
        // The recent count is negated before comparing, so a count of -500 becomes 500 and passes
        // any lastTimePremium of 500 or less. 0 disables the check.
        BigNumber amount = PlayerAmountController.Instance.GetLastMinutesPremiumCount() * -1f;

        if (starterPack.lastTimePremium == 0 || ((BigNumber)starterPack.lastTimePremium) <= amount)
        {
            return true;
        }

        return false;
    }

    private bool CollectMinCondition(StarterPackData starterPack)
    {
        // Same negated comparison for collect units against lastTimeCollect.
        BigNumber amount = PlayerAmountController.Instance.GetLastMinutesCollectCount() * -1f;

        if (starterPack.lastTimeCollect == 0 || ((BigNumber)starterPack.lastTimeCollect) <= amount)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Every condition must pass, and the first failure returns false. Besides the configured
    /// limits, a pack is rejected when its bought flag is set or the offer button is already
    /// visible. The two car packs are also rejected when the listed car ids are already unlocked.
    /// </summary>
    private bool CheckConditions(StarterPackData starterPack, int index)
    {
        if (!SessionNumberCondition(starterPack, index))
        {
            return false;
        }

        if (!SessionTimeCondition(starterPack))
        {
            return false;
        }
        if (!AscendNumberCondition(starterPack))
        {
            return false;
        }
        if (!TimeAfterAscendCondition(starterPack))
        {
            return false;
        }
        if (!PremiumTresholdCondition(starterPack))
        {
            return false;
        }
        if (!CollectTresholdCondition(starterPack))
        {
            return false;
        }
        if (!PremiumMinCondition(starterPack))
        {
            return false;
        }
        if (!CollectMinCondition(starterPack))
        {
            return false;
        }
        if (!TimeAfterPurchaseCondition(starterPack))
        {
            return false;
        }
        if (!LastTimeStarterPackPurchaseCondition(starterPack))
        {
            return false;
        }

        if (!TimeAfterShowStarterpackCondition(starterPack))
        {
            return false;
        }

        if (PlayerPrefsController.GetBool(starterPack.iapID + "_bougth", false))
        {
            return false;
        }

        // A visible offer button blocks any new offer from starting over it.
        if (GUIController.instance.starterPackButton.gameObject.activeSelf)
        {
            return false;
        }

        if ("starter_car_1" == starterPack.iapID)
        {
            if (CarManager.Instance.IsCarUnlock(3) || CarManager.Instance.IsCarUnlock(6))
            {
                return false;
            }
        }
        if ("starter_car_2" == starterPack.iapID)
        {
            if (CarManager.Instance.IsCarUnlock(6))
            {
                return false;
            }
        }
        return true;
    }

    public void TryShowAscendStarterPack()
    {
        int count = StarterPackContainer.Instance.GetStarterPacksCount();
        // Walks from the last pack to the first, skipping packs without an ascend requirement.
        for (int i = count - 1; i >= 0; i--)
        {
            StarterPackData starterPack = StarterPackContainer.Instance.GetStarterPack(i);
            if(starterPack.ascendNumber == 0)
            {
                continue;
            }
            DateTime starterPackEndTime = starterPackStartTime.AddHours(10);
            // Returns outright while less than 10 hours have passed since the current offer
            // started. A successful show below resets that start time to now, so the next pack
            // with an ascend requirement hits this return. At most one pack is therefore shown per
            // call.
            if(PlayfabManager.Instance.ServerTime < starterPackEndTime)
            {
                return;
            }
            // Unlike AscendNumberCondition, this accepts any count at or above the requirement.
            if (PlayerDataController.AscendsCount >= starterPack.ascendNumber)
            {
                PlayerPrefsController.SetString(starterpackStartTimeLabel, PlayfabManager.Instance.ServerTime.ToString());
                starterPackStartTime = PlayfabManager.Instance.ServerTime;
                SaveLastStarterPackIndex(i);
                GUIController.instance.ShowStarterPack(i);
                lastShowIndex = i;
                lastShow = timeCount;
                buyed = false;
            }
        }
    }

    private bool TryShowStarterPack()
    {
        int count = StarterPackContainer.Instance.GetStarterPacksCount();
        // Packs are tried in table order, so the lowest qualifying index wins; bought packs are
        // skipped.
        for (int i = 0; i < count; i++)
        {
            StarterPackData starterPack = StarterPackContainer.Instance.GetStarterPack(i);

            if (StarterPackBuyed(starterPack.iapID))
            {
                continue;
            }

            if (CheckConditions(starterPack, i))
            {
                // The start time is saved as text and also kept in memory, so countdowns and a
                // later Init agree on when the offer began.
                PlayerPrefsController.SetString(starterpackStartTimeLabel, PlayfabManager.Instance.ServerTime.ToString());
                starterPackStartTime = PlayfabManager.Instance.ServerTime;
                SaveLastStarterPackIndex(i);
                GUIController.instance.ShowStarterPack(i);
                lastShowIndex = i;
                lastShow = timeCount;
                buyed = false;
                // Car packs are added to the bought list as soon as they are offered, so each is
                // offered at most once even without a purchase.
                if (starterPack.iapID == "starter_car_1" || starterPack.iapID == "starter_car_2")
                {
                    buyedStarterPacks.Add(starterPack.iapID);
                    SaveBuyedStarterPacks();
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Static, so it can be called without an instance; the whole list is saved on every call.
    /// </summary>
    public static void BuyStarterPack(string id)
    {
        buyed = true;
        buyedStarterPacks.Add(id);
        SaveBuyedStarterPacks();
    }

    /// <summary>
    /// True only while an offer has been shown in this run, has not been bought, and fewer than its
    /// activeTime ticks have passed since it appeared.
    /// </summary>
    private bool CanColectStarterPack()
    {
        if (!buyed && lastShow > 0)
        {
            int timeDif = timeCount - lastShow;
            if (timeDif < StarterPackContainer.Instance.GetStarterPack(lastShowIndex).activeTime)
            {
                return true;
            }
        }
        return false;
    }

    IEnumerator TryShowStarterPackCoroutine()
    {
        while (true)
        {
            // Incremented before the wait, so the first tick happens at start and each later tick
            // comes about a second after the previous one.
            timeCount++;
            yield return new WaitForSeconds(1.0f);
            if (TryShowStarterPack())
            {
                // A new offer turns off the particle effects on the offer and tournament buttons.
                GUIController.instance.starterPackButton.ActiveParticles(false);
                GUIController.instance.tournamentButton.SetParticleActive(false);
            }
        }
    }
}
