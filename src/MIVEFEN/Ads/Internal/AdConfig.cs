using System;
using System.Collections.Generic;
using UnityEngine;

namespace MIVEFEN.Ads.Internal
{
    /// <summary>
    /// Ad rules read from JSON with JsonUtility: per country group, subconfigs chosen by counter
    /// conditions, each with counters that gate interstitials and the triggers that show them.
    /// Fields start non-null, as Unity's serializer leaves them.
    /// </summary>
    [Serializable]
    public class AdConfig
    {
        public string id = string.Empty;
        public string remoteConfigUrl = string.Empty;
        public float remoteTimeout;
        public float snrTimeout;
        public float customPrefsTimeout;
        public string mediationSwitch = string.Empty;
        public string maxAdContentRating = string.Empty;
        public int[] appVersionNoAds = new int[0];
        public List<CountryGroup> countryGroups = new List<CountryGroup>();

        [Serializable]
        public class CountryGroup
        {
            public List<string> countries = new List<string>();
            public List<SubConfig> subconfigs = new List<SubConfig>();
            public SubConfig defaultConfig = new SubConfig();
        }

        [Serializable]
        public class SubConfig
        {
            public List<SubConfigCondition> requiredCounters = new List<SubConfigCondition>();
            public List<Counter> counters = new List<Counter>();
            public bool entryEnabled;
            public string[] showTriggers = new string[0];
        }

        /// <summary>
        /// The subconfig applies while the named counter compares true against value.
        /// </summary>
        [Serializable]
        public class SubConfigCondition
        {
            public string counterName;
            public string condition;
            public int value;
        }

        /// <summary>
        /// Counts its triggers; an ad may show while the count compares true against firstCounter
        /// (before the first in-game interstitial) or counter (after it).
        /// </summary>
        [Serializable]
        public class Counter
        {
            public string name;
            public bool enabled;
            public bool sessionOnly;
            public string[] triggers = new string[0];
            public int counter;
            public int firstCounter;
            public string comparison;
            public bool resetOnShow;
            public bool resetOnEntryShow;
            public bool decrementedByRewardedVideo;
        }

        /// <summary>
        /// Throws on malformed JSON, as JsonUtility does.
        /// </summary>
        public static AdConfig FromJson(string json)
        {
            return JsonUtility.FromJson<AdConfig>(json);
        }

        public string ToJson(bool prettyPrint)
        {
            return JsonUtility.ToJson(this, prettyPrint);
        }

        public bool HasConfigUrl()
        {
            return !string.IsNullOrEmpty(remoteConfigUrl);
        }

        public override string ToString()
        {
            return ToJson(true);
        }
    }
}
