using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lock state of the menu tabs (0 upgrades, 1 skills, 2 ascend, 3 cards, as MenuPanel.SetLockers
/// numbers them), with one locker object per tab shown while it is locked. HideLockers only hides
/// the objects; the next SetLocker shows them again.
/// </summary>
public class MenuLockerController : MonoBehaviour
{
    public GameObject[] lockers;

    private Dictionary<int, bool> locked = new Dictionary<int, bool>();

    public event Action<int> UnlockAction;

    /// <summary>
    /// The tab buttons ask with a MenuPanelEnum value, whose order has ascend before skills.
    /// </summary>
    public bool GetLockerState(int menuPanel)
    {
        int menuIndex = menuPanel == (int)MenuPanelEnum.AscendUpgrades ? 2 : menuPanel == (int)MenuPanelEnum.SkillsMenu ? 1 : menuPanel;
        bool state;
        return locked.TryGetValue(menuIndex, out state) && state;
    }

    public void SetLocker(int menuIndex, bool state)
    {
        locked[menuIndex] = state;
        lockers[menuIndex].SetActive(state);
    }

    public void UnlockMenu(int menuIndex)
    {
        SetLocker(menuIndex, false);
        if (UnlockAction != null)
        {
            UnlockAction(menuIndex);
        }
    }

    public void HideLockers()
    {
        for (int i = 0; i < lockers.Length; i++)
        {
            lockers[i].SetActive(false);
        }
    }
}
