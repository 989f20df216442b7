/*
 * Serializable record pairing a PlayFab id with a dictionary of string data for a Facebook user.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    [Serializable]
    public struct FacebookUserData
    {
        public string playfabID;
        public Dictionary<string, string> data;

    }
}
