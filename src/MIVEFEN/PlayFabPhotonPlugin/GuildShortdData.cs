/*
 * Serializable guild summary holding level, experience, a count, a position, a name and whether
 * the guild is open.
 */
using System;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    [Serializable]
    public struct GuildShortdData
    {
        public int lv;
        public int exp;
        public int count;
        public int position;
        public string name;
        public bool isOpen;
    }
}
