/*
 * Callback that receives a list of strings.
 */
using System.Collections.Generic;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void StringListResult(List<string> list);
}
