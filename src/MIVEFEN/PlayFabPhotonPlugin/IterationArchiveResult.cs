/*
 * Callback that receives one IterationArchive value.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void IterationArchiveResult(IterationArchive iterationArchiveList);
}
