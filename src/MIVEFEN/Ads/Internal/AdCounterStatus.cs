/*
 * Holds named integer counters, each flagged as lasting for one session or for the player's
 * lifetime, and converts them to and from JSON with LitJson. Any accessor that goes through
 * GetCounter with its default creates a missing counter on the spot, as a lifetime counter with
 * value 0, so reads and writes on unknown names succeed. A counter's scope may not change once it
 * exists: CounterExistsOrCanBeCreated tests that and EnsureCounterCreated throws on it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MIVEFEN.Ads.Internal
{
    internal class AdCounterStatus
    {
        private const string LogTag = "[AdCounterStatus]";
        public class AdCounter
        {
            public string name;
            public int value;
            public bool sessionOnly;
            public override string ToString()
            {
                return string.Format("[AdCounter: name={0}, value={1}, sessionOnly={2}]", name, value, sessionOnly);
            }
        }

        /// <summary>
        /// Private but marked for LitJson, so this dictionary is the serialized state; keys are
        /// counter names and match each AdCounter.name when created through GetCounter.
        /// </summary>
        [LitJson.JsonInclude]
        private Dictionary<string, AdCounter> counters = new Dictionary<string, AdCounter>();

        public bool CounterExists(string name)
        {
            return counters.ContainsKey(name);
        }

        /// <summary>
        /// Unstored names pass; stored ones pass only with the same sessionOnly flag.
        /// </summary>
        public bool CounterExistsOrCanBeCreated(string name, bool sessionOnly)
        {
            if (counters.TryGetValue(name, out AdCounter c))
            {
                return c.sessionOnly == sessionOnly;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// A fresh counter is created as lifetime by GetCounter and then flagged, so the given
        /// scope is what ends up stored.
        /// </summary>
        public void EnsureCounterCreated(string name, bool sessionOnly)
        {
            if (CounterExists(name))
            {
                AdCounter ca = GetCounter(name, true);
                if (ca.sessionOnly != sessionOnly)
                {
                    throw new Exception("Ad config exception! Attempting to change scope of a counter: " + name + " from " + ca.sessionOnly + " to " + sessionOnly);
                }
            }
            else
            {
                AdCounter c = GetCounter(name, true);
                c.sessionOnly = sessionOnly;
            }
        }

        /// <summary>
        /// With createNewIfNotFound false a missing name returns null and nothing is added.
        /// </summary>
        public AdCounter GetCounter(string name, bool createNewIfNotFound = true)
        {
            if (!counters.TryGetValue(name, out AdCounter c))
            {
                if (createNewIfNotFound)
                {
                    c = new AdCounter();
                    c.name = name;
                    counters[name] = c;
                    Logger.Log(LogTag, "Creating counter: " + name);
                }
                else
                {
                    c = null;
                }
            }
            return c;
        }

        public int GetCounterValue(string name)
        {
            return GetCounter(name).value;
        }

        public void SetCounterValue(string name, int value)
        {
            GetCounter(name).value = value;
        }

        public void IncrementCounter(string name, int amount = 1)
        {
            GetCounter(name).value += amount;
        }

        /// <summary>
        /// No lower bound: 0 minus 1 gives -1.
        /// </summary>
        public void DecrementCounter(string name, int amount = 1)
        {
            GetCounter(name).value -= amount;
        }

        public void ResetCounter(string name)
        {
            GetCounter(name).value = 0;
        }

        public bool HasAnyCounters()
        {
            return counters.Count != 0;
        }

        public int GetCounterCount()
        {
            return counters.Count;
        }
        public List<string> GetAllCounterNames()
        {
            List<string> counterNames = new List<string>();
            foreach (var pair in counters)
            {
                counterNames.Add(pair.Key);
            }
            return counterNames;
        }

        /// <summary>
        /// Only values are zeroed; session-only counters stay in the dictionary and keep their
        /// scope.
        /// </summary>
        public void ResetAllSessionCounters()
        {
            foreach (var pair in counters)
            {
                if (pair.Value.sessionOnly)
                {
                    pair.Value.value = 0;
                }
            }
        }

        /// <summary>
        /// The clone shares the AdCounter objects with this status rather than copying them, so a
        /// value change through either shows in both.
        /// </summary>
        public AdCounterStatus GetCloneWithLifetimeValues()
        {
            AdCounterStatus other = new AdCounterStatus();
            foreach (var pair in counters)
            {
                Logger.Log(LogTag, "Trying counter: " + pair.Key + " -> " + pair.Value.sessionOnly);
                if (!pair.Value.sessionOnly)
                {
                    other.counters.Add(pair.Key, pair.Value);
                }
            }
            return other;
        }

        /// <summary>
        /// Copies values only, creating missing names as lifetime counters whatever scope they had
        /// in the source.
        /// </summary>
        public void SetValuesFrom(AdCounterStatus otherStatus)
        {
            foreach (var pair in otherStatus.counters)
            {
                GetCounter(pair.Key).value = pair.Value.value;
            }
        }

        public string ToJson()
        {
            return LitJson.JsonMapper.ToJson(this);
        }

        /// <summary>
        /// Null or empty input returns null rather than an empty status, which LoadAdPrefs replaces
        /// with a new instance.
        /// </summary>
        public static AdCounterStatus FromJson(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            return LitJson.JsonMapper.ToObject<AdCounterStatus>(jsonString);
        }

        public string GetDebugString()
        {
            string status = string.Empty;
            foreach (var pair in counters)
            {
                status += pair.Value + "\n";
            }
            return status;
        }
    }
}
