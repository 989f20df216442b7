/*
 * Names the plugin's script components, from authentication and leaderboards through purchases and
 * guilds to multiplayer.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public enum ScriptType
    {
        PlayFabAuthentication,
        PlayFabLeaderboards,
        RegionHelper,
        Helper,
        ArchiveFileManager,
        PlayerPrefsData,
        PlayerPrefsManager,
        PlayFabFriends,
        PlayFabTournament,
        PlayFabPurchase,
        PlayFabGuild,
        PlayFabMultiplayer_v1
    }
}
