/*
 * Callback that receives a list of Tournament values.
 */
using System.Collections.Generic;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void TournamentListResult(List<Tournament> tournaments);
}
