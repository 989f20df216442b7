/*
 * Serializable friend record holding ids and names, optional Facebook details, integer scores
 * keyed by leaderboard, string data and an avatar texture.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    [Serializable]
    public struct FriendData
    {
        public string playfabID;
        public string username;
        public string displayName;
        public FacebookData facebookData;
        public Dictionary<string, int> leaderboards;
        public Dictionary<string, string> data;

        /// <summary>
        /// The avatar is a runtime Texture2D reference stored alongside the plain data fields.
        /// </summary>
        public Texture2D avatar;

        [Serializable]
        public struct FacebookData
        {
            public String facebookID;
            public String fullName;
        }

    }
    
}
