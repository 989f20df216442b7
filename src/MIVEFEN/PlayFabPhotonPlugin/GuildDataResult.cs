/*
 * Callback that receives one GuildData value.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void GuildDataResult(GuildData guildData);
}
