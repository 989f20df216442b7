/*
 * Manages ascend upgrades and saves them in player prefs: which types are owned, their levels, the
 * order they were acquired in, and the soft-currency bonus they give. Init must run before other
 * calls. It sizes the id range from the AscendType enum, loads the saved order and levels, loads
 * the cost and bonus containers, then caches the soft bonus. Buying, upgrading, adding and selling
 * keep ownedAscends, ascendOrder and the cached bonus in step and save to prefs. Effective levels
 * for bonuses add the player's Epic card level for the same id. ASCEND_RESET performs the ascend:
 * it resets run progress, records the ascend reward and reloads the game scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AscendManager
{
    /// <summary>
    /// Count of AscendType values. Ids run from 1 up to this count inclusive.
    /// </summary>
    public static int AscendsMaxCount;
    public static bool ascendFlag = false;

    private const string orderLabel = "AscendOrder";

    /// <summary>
    /// GetAscends clears and refills this same list on every call, so a reference a caller keeps
    /// will change on the next call.
    /// </summary>
    private static List<AscendBase> ascends;
    /// <summary>
    /// Maps each type to its saved level and holds only types whose level is above 0.
    /// </summary>
    private static Dictionary<AscendType, int> ownedAscends;

    /// <summary>
    /// Types in acquisition order, saved as id-plus-semicolon pieces, e.g. "3;1;".
    /// </summary>
    private static List<AscendType> ascendOrder;

    /// <summary>
    /// Cached total from UpdateSoftBonus. It only reflects level changes after UpdateSoftBonus runs
    /// again.
    /// </summary>
    private static float softBonus;

    public static void Init()
    {
        AscendsMaxCount = Enum.GetValues(typeof(AscendType)).Length;

        LoadAscendOrder();
        LoadOwnedAscends();
        AscendParametersDataContainer.Instance.Load();
        AscendUpgradeContainer.Instance.Load();
        UpdateSoftBonus();
    }

    public static void LoadOwnedAscends()
    {
        if (ownedAscends == null)
        {
            ownedAscends = new Dictionary<AscendType, int>();
        }
        else
        {
            ownedAscends.Clear();
        }

        // Ids start at 1, matching the "AscendUpgradeLv" keys that SetAscendUpgradeLv writes.
        for (int i = 1; i <= AscendsMaxCount; i++)
        {
            int ascendLv = PlayerPrefsController.GetInt("AscendUpgradeLv" + i.ToString(), 0);
            if (ascendLv > 0)
            {
                AscendType type = (AscendType)i;
                ownedAscends.Add(type, ascendLv);
            }
        }
    }

    private static void RefreshOwnedAscends()
    {
        // Rebuilds from ascends, so after GetAscends the dictionary holds only types in
        // ascendOrder with a level above 0.
        ownedAscends.Clear();
        for (int i = 0; i < ascends.Count; i++)
        {
            ownedAscends.Add(ascends[i].type, ascends[i].upgradelv);
        }
    }
    public static float GetSoftBonus()
    {
        return softBonus;
    }

    internal static float GetAscendCostBonus()
    {
        return GetAscendBonus((int)AscendType.AscendReward);
    }

    public static void SaveAscendOrder()
    {
        string ascIDs = string.Empty;
        for (int i = 0; i < ascendOrder.Count; i++)
        {
            // An order of 3 then 1 gives "3;1;". The trailing separator is what LoadAscendOrder
            // expects.
            ascIDs += ((int)ascendOrder[i]).ToString();
            ascIDs += ";";
        }
        PlayerPrefsController.SetString(orderLabel, ascIDs);
        PlayerPrefsController.SaveAll();
    }

    private static void LoadAscendOrder()
    {
        ascendOrder = new List<AscendType>();
        string savedOrder = PlayerPrefsController.GetString(orderLabel, string.Empty);
        string[] order = savedOrder.Split(new char[] { ';' });
        // Split leaves an empty piece after the trailing ";", so the last element is skipped. An
        // empty saved string gives one empty piece and no iterations, while any other non-numeric
        // piece makes int.Parse throw.
        for (int i = 0; i < order.Length - 1; i++)
        {
            int typeID = int.Parse(order[i]);
            ascendOrder.Add((AscendType)typeID);
        }
    }

    public static int GetAscendUpgradeLv(int id)
    {
        if (ownedAscends != null && ownedAscends.ContainsKey((AscendType)id))
        {
            return ownedAscends[(AscendType)id];
        }
        return 0;
    }

    public static int GetMaxLevel(int id)
    {
        // Returns one more than the container's maximum level.
        return AscendUpgradeContainer.Instance.GetMaxLevel(id) + 1;
    }

    public static void UpdateSoftBonus()
    {
        softBonus = 0f;

        // Requires LoadOwnedAscends first, because ownedAscends is null until then. For example,
        // level 2 with Epic card level 1 reads the gold bonus at level 3.
        foreach (var entry in ownedAscends)
        {
            int epicBonus = CardManager.Instance.GetLevel(CardType.Epic, (int)entry.Key);
            int ascendLv = entry.Value + epicBonus;
            softBonus += GetAscendUpgradeBonusSoft((int)entry.Key, ascendLv);
        }
    }

    public static void SetAscendUpgradeLv(int id, int lv)
    {
        // Level 1 marks a new acquisition, so only then is the type appended to the order and the
        // order saved.
        if (lv == 1)
        {
            ascendOrder.Add((AscendType)id);
            SaveAscendOrder();
        }

        PlayerPrefsController.SetInt("AscendUpgradeLv" + id.ToString(), lv);
        PlayerPrefsController.SaveAll();
        UpdateAscends(id, lv);
        UpdateSoftBonus();
    }

    public static void DeleteAscendUpgrade(int id)
    {
        PlayerPrefsController.DeleteKey("AscendUpgradeLv" + id.ToString());
        // After the key is deleted, the prefs are pushed out through PlayerPrefsManager.Send.
        MIVEFEN.PlayFabPhotonPlugin.PlayerPrefsManager.Send();
    }

    public static BigNumber GetAscendCost(int id)
    {
        int ascendEpicBonus = CardManager.Instance.GetLevel(CardType.Epic, id);
        int ascendLv = GetAscendUpgradeLv(id) - ascendEpicBonus;
        return AscendUpgradeContainer.Instance.GetUpgradeCost(id, ascendLv);
    }

    public static BigNumber GetAscendCost(int id, int lv)
    {
        return AscendUpgradeContainer.Instance.GetUpgradeCost(id, lv);
    }

    public static float GetAscendBonus(AscendType type)
    {
        int ascendLv = GetAscendUpgradeLv((int)type);
        // An unowned ascend reads level 0 with no Epic card levels added. Owned ones add the Epic
        // card level for the same id.
        if (ascendLv == 0)
        {
            return AscendUpgradeContainer.Instance.GetUpgradeBonusValue((int)type, 0);
        }
        int ascendBonus = ascendLv + CardManager.Instance.GetLevel(CardType.Epic, (int)type);
        return AscendUpgradeContainer.Instance.GetUpgradeBonusValue((int)type, ascendBonus);
    }

    public static float GetAscendBonus(int id)
    {
        int ascendLv = GetAscendUpgradeLv(id);
        if (ascendLv == 0)
        {
            return AscendUpgradeContainer.Instance.GetUpgradeBonusValue(id, 0);
        }
        int ascendBonus = ascendLv + CardManager.Instance.GetLevel(CardType.Epic, id);
        return AscendUpgradeContainer.Instance.GetUpgradeBonusValue(id, ascendBonus);
    }

    public static float GetAscendBonus(int id, int lv)
    {
        return AscendUpgradeContainer.Instance.GetUpgradeBonusValue(id, lv);
    }

    public static float GetAscendUpgradeBonusSoft(int id)
    {
        // Unlike GetAscendBonus, this adds the Epic card level even when the ascend is not owned.
        int ascendBonus = GetAscendUpgradeLv(id) + CardManager.Instance.GetLevel(CardType.Epic, id);
        return AscendUpgradeContainer.Instance.GetUpgradeBonusGold(id, ascendBonus);
    }

    public static float GetAscendUpgradeBonusSoftForNextLevel(int id)
    {
        int ascendBonus = GetAscendUpgradeLv(id) + 1 + CardManager.Instance.GetLevel(CardType.Epic, id);
        return AscendUpgradeContainer.Instance.GetUpgradeBonusGold(id, ascendBonus);
    }

    public static float GetAscendUpgradeBonusSoft(int id, int lv)
    {
        return AscendUpgradeContainer.Instance.GetUpgradeBonusGold(id, lv);
    }

    /// <summary>
    /// true if someone still can upgrade
    /// </summary>
    public static bool GetNewAscendCost(out BigNumber ret)
    {
        // The price of the next new ascend is indexed by how many are already owned. When every
        // type is owned there is nothing left to buy, and ret is a default BigNumber.
        int count = GetOwnedAscendUpgradesIds().Count;
        if (count >= AscendsMaxCount)
        {
            ret = new BigNumber();
            return false;
        }

        ret = AscendParametersDataContainer.Instance.GetNewAscendCost(count);

        return true;
    }

    public static AscendBase GetAscendBaseById(int id)
    {
        AscendBase upgrade = new AscendBase();
        upgrade.upgradeid = id;
        upgrade.upgradelv = GetAscendUpgradeLv(id);
        // The next-level cost and bonuses are looked up directly at upgradelv + 1, while the
        // current bonuses come from the getters that add Epic card levels.
        upgrade.ascendUpgradeCost = GetAscendCost(id, upgrade.upgradelv + 1);
        upgrade.currentBonus = GetAscendBonus(id);
        upgrade.currentSoftMultiplierBonus = GetAscendUpgradeBonusSoft(id);
        upgrade.nextBonus = GetAscendBonus(id, upgrade.upgradelv + 1);
        upgrade.nextSoftMultiplierBonus = GetAscendUpgradeBonusSoft(id, upgrade.upgradelv + 1);
        upgrade.type = (AscendType)id;

        return upgrade;
    }

    public static List<AscendBase> GetAscends()
    {
        if (ascends == null)
        {
            ascends = new List<AscendBase>();
        }
        else
        {
            ascends.Clear();
        }

        for (int i = 0; i < ascendOrder.Count; i++)
        {
            AscendBase upgrade = GetAscendBaseById((int)ascendOrder[i]);
            // Only ids from ascendOrder with a level above 0 enter the list, kept in acquisition
            // order.
            if (upgrade.upgradelv > 0)
            {
                ascends.Add(upgrade);
            }
        }

        RefreshOwnedAscends();
        return ascends;
    }

    private static void UpdateAscends(int id, int lv)
    {
        if (ownedAscends.ContainsKey((AscendType)id))
        {
            ownedAscends[(AscendType)id] = lv;
        }
        else
        {
            ownedAscends.Add((AscendType)id, lv);
        }
    }
    public static List<int> GetOwnedAscendUpgradesIds()
    {
        List<int> upgrades = new List<int>();
        for (int i = 1; i <= AscendsMaxCount; i++)
        {
            if (GetAscendUpgradeLv(i) != 0)
            {
                upgrades.Add(i);
            }
        }
        return upgrades;
    }

    public static List<int> GetNotOwnedAscendUpgradesIds()
    {
        List<int> upgrades = new List<int>();
        for (int i = 1; i <= AscendsMaxCount; i++)
        {
            if (GetAscendUpgradeLv(i) == 0)
            {
                upgrades.Add(i);
            }
        }
        return upgrades;
    }

    public static int GetRandomNotOwnedAscendUpgradesId()
    {
        List<int> upgrades = GetNotOwnedAscendUpgradesIds();
        if (upgrades.Count > 0)
        {
            // Returns 0 when none are left, since valid ids start at 1.
            return upgrades[UnityEngine.Random.Range(0, upgrades.Count)];
        }
        else return 0;
    }

    public static bool CanBuyNewAscend()
    {
        int count = GetOwnedAscendUpgradesIds().Count;
        BigNumber cost = AscendParametersDataContainer.Instance.GetNewAscendCost(count);
        if (PlayerAmountController.Instance.AscendAmount >= cost)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static int BuyNewAscend() //returns new owned upgrade's id
    {
        int count = GetOwnedAscendUpgradesIds().Count;
        BigNumber cost = AscendParametersDataContainer.Instance.GetNewAscendCost(count);
        if (PlayerAmountController.Instance.AscendAmount >= cost)
        {
            // Pays first, then picks a random unowned id. SetAscendUpgradeLv at level 1 appends it
            // to the order and saves.
            PlayerAmountController.Instance.AscendAmount -= cost;
            List<int> notOwnedUpgrades = GetNotOwnedAscendUpgradesIds();
            int newAscendUpgradeId = notOwnedUpgrades[UnityEngine.Random.Range(0, notOwnedUpgrades.Count)];
            SetAscendUpgradeLv(newAscendUpgradeId, 1);
            AscendTeamMemberItemsController.instance.AddAscendTeamMemberItem(newAscendUpgradeId);
            SaveAscendOrder();
            return newAscendUpgradeId;
        }
        else return 0;
    }

    public static void AddAscend(AscendType type)
    {
        // Grants level 1 for free only when the type is not owned. An owned type is left
        // unchanged.
        if (!ownedAscends.ContainsKey(type))
        {
            SetAscendUpgradeLv((int)type, 1);
            AscendTeamMemberItemsController.instance.AddAscendTeamMemberItem((int)type);
            SaveAscendOrder();
        }
    }

    public static bool CanUpgradeAscend(int id)
    {
        int lv = GetAscendUpgradeLv(id);
        if (PlayerAmountController.Instance.AscendAmount >= AscendUpgradeContainer.Instance.GetUpgradeCost(id, lv + 1))
        {
            return true;
        }
        return false;
    }

    public static bool IsMaxUpgradeAscend(int id)
    {
        int lv = GetAscendUpgradeLv(id);
        BigNumber upgradeCost = AscendUpgradeContainer.Instance.GetUpgradeCost(id, lv + 1);
        // A next-level cost of 0 is treated as the top level.
        if (upgradeCost == 0)
        {
            return true;
        }

        return false;
    }

    public static AscendBase UpgradeAscend(int id)
    {
        int lv = GetAscendUpgradeLv(id);
        BigNumber upgradeCost = AscendUpgradeContainer.Instance.GetUpgradeCost(id, lv + 1);
        // The zero check stops a maxed ascend from being upgraded for free. The snapshot is
        // returned whether or not a purchase happened.
        if (PlayerAmountController.Instance.AscendAmount >= upgradeCost && upgradeCost != 0)
        {
            PlayerAmountController.Instance.AscendAmount -= upgradeCost;
            SetAscendUpgradeLv(id, lv + 1);
        }
        SaveAscendOrder();
        return GetAscendBaseById(id);
    }

    public static BigNumber GetAscendAllCosts(AscendType ascendID)
    {
        if (ownedAscends.ContainsKey(ascendID))
        {
            int lv = ownedAscends[ascendID];
            BigNumber cost = 0;
            // Sums the container costs at levels 0 through lv − 1, then adds the new-ascend price
            // at index owned count − 1.
            for (int i = 0; i < lv; i++)
            {
                cost += AscendUpgradeContainer.Instance.GetUpgradeCost((int)ascendID, i);
            }

            cost += AscendParametersDataContainer.Instance.GetNewAscendCost(ownedAscends.Count - 1);
            return cost;
        }
        else
        {
            return 0;
        }
    }

    public static BigNumber GetAscendAllCosts(int ascendID)
    {
        if (ownedAscends.ContainsKey((AscendType)ascendID))
        {
            int lv = ownedAscends[(AscendType)ascendID];
            BigNumber cost = 0;
            // Sums the container costs at levels 0 through lv inclusive, then adds the same
            // new-ascend price.
            for (int i = 0; i <= lv; i++)
            {
                cost += AscendUpgradeContainer.Instance.GetUpgradeCost(ascendID, i);
            }

            cost += AscendParametersDataContainer.Instance.GetNewAscendCost(ownedAscends.Count - 1);
            return cost;
        }
        else
        {
            return 0;
        }
    }


    public static BigNumber GetAscendSellPrice()
    {
        // Priced by the current owned count.
        return AscendParametersDataContainer.Instance.GetRerollAscendPremiumCost(ownedAscends.Count);
    }

    public static void SellAscend(AscendType ascendID)
    {

        if (ownedAscends.ContainsKey(ascendID))
        {
            // Removed before UpdateSoftBonus so the cached bonus loses this type's share. Only the
            // first matching entry in the order is removed.
            ownedAscends.Remove(ascendID);
        }

        UpdateSoftBonus();

        for (int i = 0; i < ascendOrder.Count; i++)
        {
            if (ascendOrder[i] == ascendID)
            {
                ascendOrder.RemoveAt(i);
                break;
            }
        }

        SaveAscendOrder();
        DeleteAscendUpgrade((int)ascendID);
    }

    public static float GetAscendBonusByType(AscendType type)
    {
        return GetAscendBonus((int)type);
    }

    public static void ShareAscend(int stageNum)
    {
        BoxManager.Instance.AddCardsToAlbums(BoxManager.Instance.RandCardsFromBox(BoxType.Iron));
    }

    public static void ASCEND_RESET()
    {
        AddSoftFromOff.ClearOpponentInfo();
        UnityEngine.Object.Instantiate(GUIController.instance.loaderBlendPrefab);

        PerkManager.Instance.Add(PerkType.CarChange, 1);

        GameManager.gameModeEnum = GameModeEnum.Normal;

        GUIController.instance.skillButtons.ResetSkills();
        GUIController.instance.skillButtons.AscendReset();
        PlayerDataController.AscendsCount++;
        PlayerAmountController.Instance.ResetSoftValue();
        BasicUpgradeParametersManager.ResetBasicUpgradeParameters();

        SkillsManager.ResetSkills();
        BasicUpgradeSkillsManager.AscendReset();

        // The reward uses the last cleared stage (current − 1). It is read, along with Best_stage
        // and Stages_to_Ascend, before StagesManager.Reset changes the current stage.
        BigNumber coins = CalculateAscendRewardByStages(StagesManager.LoadCurrentStage().stageNumber - 1);
             
        PlayerPrefsController.SetFloat("Ascend_Reward", coins.GetAmountFloat());

        if (PlayerPrefsController.GetInt("Best_stage", 0) < StagesManager.LoadCurrentStage().stageNumber)
            PlayerPrefsController.SetInt("Best_stage", StagesManager.LoadCurrentStage().stageNumber);

        PlayerPrefsController.SetInt("Stages_to_Ascend", StagesManager.LoadCurrentStage().stageNumber - 1);
        StagesManager.Reset();

        // Takes back one session count before the scene reload.
        AdRewardController.Instance.BackFromPause();
        // Every pref is saved before the scene is loaded and ascendFlag is set.
        PlayerPrefsController.SaveAll();
        GameController.Instance.ascendSplash.gameObject.SetActive(true);

        ascendFlag = true;
        SceneManager.LoadScene("GameScene");
    }

    public static float GetAscendBonus()
    {
        return AscendManager.GetAscendBonusByType(AscendType.MoreAscendResource);
    }

    public static float GetGrandPrixBonus(int stages)
    {
        // Integer division counts whole blocks of 50, so 123 stages give 2.
        return (stages / 50) * StartParametersManager.GrandPrixAscendMultiplier();
    }

    public static float GetTournamentBonus(int stages)
    {
        // Counts multiples of 5 past the last multiple of 50. For 123, 123/5 = 24 minus 2×10 = 20
        // gives 4 (105, 110, 115 and 120).
        return ((stages / 5 - stages / 50 * 10) * StartParametersManager.TournamentAscendMultiplier());
    }

    public static BigNumber CalculateAscendRewardByStages(int stages)
    {
        BigNumber ret = 0;
        // For example, 123 stages with both multipliers at 1 and an ascend bonus of 0.5 give (2 +
        // 4) × 123 × 1.5 = 1107.
        ret += (GetGrandPrixBonus(stages) + GetTournamentBonus(stages)) * stages * (1 + GetAscendBonus());
        return ret;
    }
}
