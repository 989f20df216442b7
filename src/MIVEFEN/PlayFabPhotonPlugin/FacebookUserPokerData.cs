/*
 * Serializable profile records for Facebook-linked users. An internal list type holds the users
 * that have data alongside the ids of users that have none.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    [Serializable]
    public struct FacebookUserPokerData
    {
        public string playfabID;
        public string facebookID;
        public string soft;
        public string avatarId;
        public string bestTrophie;
        public string hard;
        /// <summary>
        /// lv is the only numeric field; every other profile value is kept as a string.
        /// </summary>
        public int lv;

    }

    [Serializable]
    internal struct FacebookUserPokerDataList
    {
        public List<FacebookUserPokerData> userList;
        public List<string> userWithoutDataList;
    }
}
