/*
 * Serializable shapes for prefs data from the server: a string-to-string pref map, plus the device
 * id and model that each update sends as its revision.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MIVEFEN.Connectivity.Internal;
using CodeStage.AntiCheat.ObscuredTypes;

namespace MIVEFEN.PlayFabPhotonPlugin {
    [Serializable]
    public class PlayerPrefsData {
        public RevisionData revisionData;
        public Dictionary<string, string> playerPrefs = new Dictionary<string, string>();
    }

    [Serializable]
    public class RevisionData {
        public string deviceId;
        public string deviceModel;
    }
}
