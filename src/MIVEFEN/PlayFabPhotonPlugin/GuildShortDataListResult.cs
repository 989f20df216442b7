/*
 * Callback that receives a list of short guild summary records.
 */
using System.Collections.Generic;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void GuilShortdDataListResult(List<GuildShortdData> guildData);
}
