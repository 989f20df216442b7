/*
 * Tracks a saved level for each achievement id and uses AchievmentsContainer for descriptions,
 * requirements, rewards and level caps. Init must run first. It loads the container, reads one
 * saved level per container entry into a list indexed by id, and marks the disabled types. Lookups
 * return neutral values for ids outside that list. UpgradeAchievment pays the premium reward for
 * the current level, raises the level, saves it and fires onAchievementsChanged.
 */
using System;
using System.Collections.Generic;

public class AchievmentManager
{
    private static AchievmentManager instance;
    private const string achievmentLabel = "Achievment";
    /// <summary>
    /// Holds the level of each achievement, indexed by id. Its length is the container's
    /// achievement count at the last LoadCollected.
    /// </summary>
    private List<int> collectedAchievments;
    /// <summary>
    /// Stays empty until Init runs, so IsAchievEnabled reports every id as enabled before then.
    /// </summary>
    private static AchievmentType[] disabledAchievs = new AchievmentType[0];

    public static Action onAchievementsChanged;

    private AchievmentManager()
    {
        collectedAchievments = new List<int>();
    }

    public static AchievmentManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AchievmentManager();
            }
            return instance;
        }
    }

    public void Init()
    {
        AchievmentsContainer.Instance.Load();
        LoadCollected();
        disabledAchievs = new List<AchievmentType>()
        {
            AchievmentType.Tournament
        }.ToArray();
    }

    private void SaveAchievment(int id)
    {
        // The key is the label plus the id, e.g. "Achievment3", and the stored value is that id's
        // current level.
        PlayerPrefsController.SetInt(achievmentLabel + id.ToString(), collectedAchievments[id]);
    }

    public void LoadCollected()
    {
        // The container must already be loaded, because its count decides how many saved levels
        // are read. Ids with no saved value start at level 0.
        int maxCount = AchievmentsContainer.Instance.GetAchievmentsCount();
        collectedAchievments.Clear();
        for (int i = 0; i < maxCount; i++)
        {
            int lvl = PlayerPrefsController.GetInt(achievmentLabel + i.ToString(), 0);
            collectedAchievments.Add(lvl);
        }
    }

    public bool IsAchievEnabled(int id)
    {
        // The id is cast straight to AchievmentType, so the list index and the enum value must
        // agree.
        AchievmentType achiev = (AchievmentType)id;
        return Array.IndexOf(disabledAchievs, achiev) == -1;
    }

    public int GetLevel(int id)
    {
        if (id < 0 || id >= collectedAchievments.Count)
        { 
            return 0;
        }

        return collectedAchievments[id];
    }

    public int GetMaxLevelSum()
    {
        // Adds ten for each achievement left after subtracting the disabled count. For example, 8
        // achievements with 1 disabled give 70.
        int sum = 0;
        // Tournament disabled for now
        for (int i = 0; i < collectedAchievments.Count - disabledAchievs.Length; i++)
        {
            sum += 10;
        }
        return sum;
    }

    public int GetLevelsSum()
    {
        int sum = 0;
        for (int i = 0; i < collectedAchievments.Count; i++)
        {
            sum += collectedAchievments[i];
        }
        return sum;
    }

    public string GetDescription(int id)
    {
        if (id < 0 || id >= collectedAchievments.Count)
        {
            return string.Empty;
        }
    
        return AchievmentsContainer.Instance.GetDescription(id, collectedAchievments[id]);
    }

    public BigNumber GetAmountReq(int id)
    {
        if (id < 0 || id >= collectedAchievments.Count) 
        {
            return (BigNumber)0;
        }

        return AchievmentsContainer.Instance.GetAmountReq(id, collectedAchievments[id]);
    }

    public BigNumber GetAmountReq(AchievmentType ID)
    {
        int id = (int)ID;
        if (id < 0 || id >= collectedAchievments.Count)
        {
            return (BigNumber)0;
        }

        return AchievmentsContainer.Instance.GetAmountReq(id, collectedAchievments[id]);
    }

    public BigNumber GetReward(int id)
    {
        if (id < 0 || id >= collectedAchievments.Count)
        {
            return (BigNumber)0;
        }

        return AchievmentsContainer.Instance.GetReward(id, collectedAchievments[id]);
    }

    public void UpgradeAchievment(int id)
    {
        if (id < 0 || id >= collectedAchievments.Count)
        {
            return;
        }

        // The reward is read before the increment, so moving from level L to L+1 pays level L's
        // reward. At the cap nothing changes and no event fires.
        if (collectedAchievments[id] < AchievmentsContainer.Instance.GetMaxLevel(id))
        {
            PlayerAmountController.Instance.PremiumAmount += GetReward(id);
            collectedAchievments[id]++;
            SaveAchievment(id);

            if (onAchievementsChanged != null)
                onAchievementsChanged();
        }
    }
}
