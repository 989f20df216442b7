/*
 * Internal callback that carries a list of iteration archives and optional custom data.
 */
using System.Collections.Generic;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    internal delegate void IterationArchiveListResult(List<IterationArchive> iterationArchiveList, object customData = null);
}
