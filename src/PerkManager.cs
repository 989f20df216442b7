/*
 * Lazily created singleton that keeps a count per perk type, stored in player preferences under
 * the prefix plus the enum name. Adding a perk saves and raises AddPerkAction. Using one
 * decrements it, grants its reward and saves, without raising the action.
 */
using System.Collections.Generic;
using UnityEngine;

public class PerkManager
{
    private const string perkKeyPrefix = "Perk";
    static PerkManager instance;
    private Dictionary<PerkType, int> perks;
    public System.Action AddPerkAction;

    private PerkManager()
    {
        Load();
    }

    public static PerkManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PerkManager();
            }
            return instance;
        }
    }

    public Dictionary<PerkType, int> Perks => perks;

    public void Load()
    {
        // None gets no entry, so Add, Use or GetCount called with None throws
        // KeyNotFoundException.
        perks = new Dictionary<PerkType, int>();
        foreach(PerkType type in System.Enum.GetValues(typeof(PerkType)))
        {
            if (type == PerkType.None) continue;
            string key = string.Format("{0}{1}", perkKeyPrefix, type.ToString());
            int count = PlayerPrefsController.GetInt(key);
            perks.Add(type, count);
        }
    }

    public void Save()
    {
        foreach (KeyValuePair<PerkType, int> pair in perks)
        {
            string key = string.Format("{0}{1}", perkKeyPrefix, pair.Key.ToString());
            PlayerPrefsController.SetInt(key, pair.Value);
        }
    }

    public void Add(PerkType type, int value = 1)
    {
        // Every add rewrites the stored count of all perks, not just this one.
        perks[type] += value;
        Save();
        if(AddPerkAction!= null)
        {
            AddPerkAction.Invoke();
        }
    }

    /// <summary>
    /// Does nothing when the count is zero, so no reward is granted.
    /// </summary>
    public void Use(PerkType type)
    {
        if (perks[type] > 0)
        {
            perks[type]--;
            PerkReward(type);
            Save();
        }
    }
    public int GetCount(PerkType type)
    {
        return perks[type];
    }
    private void PerkReward(PerkType type)
    {
        PerkRewards.Reward(type);
    }
}
