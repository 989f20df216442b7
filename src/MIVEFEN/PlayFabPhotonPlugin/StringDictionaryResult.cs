/*
 * Callback that receives a dictionary of string keys to string values.
 */
using System.Collections.Generic;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void StringDictionaryResult(Dictionary<string, string> stringDictionary);
}
