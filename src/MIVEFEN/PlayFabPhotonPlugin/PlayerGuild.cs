/*
 * Serializable guild records. One holds a player's guild name with its membership status; the
 * other holds a member's id, name and experience.
 */
using System;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    [Serializable]
    public struct PlayerGuild
    {
        public string name;
        public GuildStatus status;
    }

    [Serializable]
    public struct PlayerGuildData
    {
        public string playfabID;
        public string name;
        public int exp;
    }
}
