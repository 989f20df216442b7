/*
 * JSON-mapped switch values. The constructor defaults (playfab_switch true, anti_cheat_switch 2)
 * stay in effect when no parsed data replaces them.
 */
using UnityEngine;
using MIVEFEN.LitJson;

[System.Serializable]
public class KillSwitchData
{
    public bool playfab_switch;
    public int anti_cheat_switch;

    public KillSwitchData()
    {
        playfab_switch = true;
        anti_cheat_switch = 2;
    }
}
