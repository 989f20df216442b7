/*
 * Serializable guild record holding the member list, level, experience, leader and an open flag,
 * with Count giving the member total.
 */
namespace MIVEFEN.PlayFabPhotonPlugin {
    [System.Serializable]
    public struct GuildData {
        public PlayerGuildData[] playerList;
        public int lv;
        public int exp;
        public string leader;
        public bool isOpen;

        public int Count => playerList.Length;
    }
}
