/*
 * Serializable PHP reply that pairs a result kind with its raw data as text.
 */
using System;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    [Serializable]
    internal struct PhpResult
    {
        public PhpResultType resultType;
        public string data;
    }
}
