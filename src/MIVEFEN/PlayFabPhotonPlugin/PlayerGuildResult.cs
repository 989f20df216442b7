/*
 * Callback that receives one PlayerGuild value.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void PlayerGuildResult(PlayerGuild playerGuild);
}
