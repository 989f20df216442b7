/*
 * Callback that receives one Tournament value.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void TournamentResult(Tournament tournament);
}
