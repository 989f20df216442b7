/*
 * Serializable archive records. One pairs a player value with a player id, the other tags a URL
 * with an iteration number. Each list of records is wrapped in a struct holding one array field.
 */
using System;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    [Serializable]
    internal struct ArchivePlayer
    {
        public int Value;
        public string PlayerId;
    }

    [Serializable]
    internal struct ArchivePlayers
    {
        public ArchivePlayer[] players;
    }

    [Serializable]
    internal struct ArchiveUrl
    {
        public int iteration;
        public string url;
    }

    [Serializable]
    internal struct ArchiveUrls
    {
        public ArchiveUrl[] urls;
    }
}
