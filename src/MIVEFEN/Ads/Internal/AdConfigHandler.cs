/*
 * Keeps per-player ad counters and uses them, with the current locale, to choose the active
 * sub-configuration of the ad config. Create builds an AdConfigDownloader and takes its current
 * config; a locale picks a country group, then the first sub-config whose required counters and
 * counter scopes fit. Triggers, rewarded videos, ad shows, sessions and playtime change counters,
 * and changes are followed by a new choice, or for playtime by a periodic one, since the values
 * decide which sub-config matches. Counters are stored as JSON under one key, in PlayerPrefs or
 * through caller-supplied delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MIVEFEN.Ads.Internal
{
    public class AdConfigHandler : MonoBehaviour
    {
        private const string LogTag = "[AdConfigHandler] ";

        private const string SessionCounterName = "session";
        private const string SessionTimeCounterName = "session_time";

        /// <summary>
        /// The downloader is placed under the same parent as this handler, not under this object.
        /// </summary>
        internal AdConfigDownloader downloader;
        /// <summary>
        /// A reference taken from downloader.currentConfig; since the downloader assigns a new
        /// object when a download is applied, RefreshConfig must be called to pick that up.
        /// </summary>
        internal AdConfig config;

        /// <summary>
        /// Country entry that marks a group as the fallback for locales with no better match.
        /// </summary>
        private readonly string defaultCountryGroupLocale = "all";
        private readonly string counterPrefsKey = "AdM_Counters";

        private AdConfig.CountryGroup currentCountryGroup;
        private AdConfig.SubConfig currentSubConfig;
        private string currentSubConfigLocale;
        /// <summary>
        /// Expected as "xx-XX", five characters with a hyphen at index 2; it must be set and
        /// non-null before RefreshSubConfig reads it.
        /// </summary>
        internal string currentLocale;

        /// <summary>
        /// Replaced wholesale by LoadAdPrefs; until then it is an empty in-memory status.
        /// </summary>
        private AdCounterStatus counterStatus = new AdCounterStatus();

        private bool alreadyIncrementedSessionCounter;
        internal bool firstGameInterstitialShown;
        internal bool firstSceneLoaded;

        private SessionDurationInfo sessionDurationInfo = new SessionDurationInfo();

        /// <summary>
        /// True by default for PlayerPrefs; SetCustomPrefsMethods clears it, and loads and saves
        /// are refused until it is set back.
        /// </summary>
        internal bool prefsReady = true;
        private bool isUsingCustomPrefs;
        /// <summary>
        /// Keeps RefreshSubConfig from saving before stored counters have been read, since a save
        /// writes the whole status under the same key.
        /// </summary>
        private bool prefsLoaded;

        private Action<string, string> customSaveDelegate;
        private Func<string, string> customLoadDelegate;

        /// <summary>
        /// The downloader's Init runs here, so a saved or bundled config is loaded, and possibly a
        /// download started, before config is first read.
        /// </summary>
        public static AdConfigHandler Create(Transform parent)
        {
            GameObject gameObject = new GameObject(typeof(AdConfigHandler).ToString());
            AdConfigHandler adConfigHandler = gameObject.AddComponent<AdConfigHandler>();
            if (parent)
            {
                gameObject.transform.parent = parent;
            }
            adConfigHandler.downloader = AdConfigDownloader.Create(parent);
            adConfigHandler.downloader.Init();
            adConfigHandler.config = adConfigHandler.downloader.currentConfig;
            adConfigHandler.sessionDurationInfo.Refresh();
            return adConfigHandler;
        }

        public void StartDownloader()
        {
            downloader.StartDownloadNewConfig();
        }

        public void SetConfigUrl(string url)
        {
            downloader.configUrl = url;
        }

        /// <summary>
        /// Must be called before LoadAdPrefs; the delegates receive counterPrefsKey and, for
        /// saving, the JSON text.
        /// </summary>
        public void SetCustomPrefsMethods(Action<string, string> saveMethod, Func<string, string> loadMethod)
        {
            isUsingCustomPrefs = true;
            prefsReady = false;
            customSaveDelegate = saveMethod;
            customLoadDelegate = loadMethod;
        }

        internal void RefreshConfig()
        {
            config = downloader.currentConfig;
        }

        /// <summary>
        /// On a missing country group or sub-config it returns early and keeps the previous
        /// currentSubConfig, so queries still answer from the last valid choice.
        /// </summary>
        internal void RefreshSubConfig()
        {
            string refreshReason = string.Empty;
            // Get best country group
            currentCountryGroup = GetBestCountryGroup(currentLocale);
            if (currentCountryGroup == null)
            {
                Logger.LogError(LogTag, "Subconfig refresh error: Unsupported country and no fallback: " + currentLocale);
                return;
            }
            // Only used for the debug text, e.g. countries ["de-DE","de-AT"] give "de-DE,de-AT".
            currentSubConfigLocale = string.Join(",", currentCountryGroup.countries.ToArray());
            // Get best Subconfig

            AdConfig.SubConfig bestSubConfig = GetBestSubconfig(currentCountryGroup);
            if (bestSubConfig == null)
            {
                return;
            }
            currentSubConfig = bestSubConfig;

            if (currentSubConfig == currentCountryGroup.defaultConfig)
            {
                refreshReason = "Using default";
            }
            else
            {
                refreshReason = "Using specific";
            }

            // Enabled counters of the chosen sub-config that are not stored yet are created with
            // their declared scope; EnsureCounterCreated is only called for absent names here, so
            // its scope-clash exception is not reached.
            bool needsSaving = false;
            foreach (AdConfig.Counter counter in currentSubConfig.counters)
            {
                if (counter.enabled && !counterStatus.CounterExists(counter.name))
                {
                    counterStatus.EnsureCounterCreated(counter.name, counter.sessionOnly);
                    needsSaving = true;
                }
            }
            if (needsSaving && prefsLoaded)
            {
                SaveAdPrefs();
            }

            Logger.Log(LogTag, "Subconfig refresh finished: " + refreshReason);
        }

        /// <summary>
        /// Preference order: a group listing the exact locale; otherwise, scanning groups in list
        /// order, the first with any entry ending in the "-XX" region part or containing "all", so
        /// an "all" group listed earlier wins over a later region match. A malformed locale goes
        /// straight to the first group containing "all". Example: "pt-BR" with groups
        /// [["pt-PT"],["es-BR"],["all"]] has no exact match, and the second pass picks ["es-BR"] by
        /// its "-BR" ending.
        /// </summary>
        private AdConfig.CountryGroup GetBestCountryGroup(string locale)
        {
            AdConfig.CountryGroup bestCountryGroup = null;
            if (locale.Length != 5 || locale[2] != '-')
            {
                Logger.LogWarning(LogTag, "User locale is not in a correct format: " + locale + " (expecting xx-XX)");
                bestCountryGroup = config.countryGroups.Find((cg) =>
                {
                    return cg.countries.Contains(defaultCountryGroupLocale);
                });
            }
            else
            {
                foreach (var configCountryGroup in config.countryGroups)
                {
                    List<string> cg = configCountryGroup.countries;
                    if (cg.Contains(locale))
                    {
                        bestCountryGroup = configCountryGroup;
                        break;
                    }
                }

                if (bestCountryGroup == null)
                {
                    // Substring(2) keeps the hyphen, so "en-GB" yields "-GB".
                    string latterUserLocalePart = locale.Substring(2);
                    foreach (var configCountryGroup in config.countryGroups)
                    {
                        var cgc = configCountryGroup.countries;
                        {
                            int i2 = cgc.FindIndex((l) =>
                            {
                                return l.EndsWith(latterUserLocalePart);
                            });
                            if (i2 != -1 || cgc.Contains(defaultCountryGroupLocale))
                            {
                                bestCountryGroup = configCountryGroup;
                                break;
                            }
                        }
                    }
                }
            }
            return bestCountryGroup;
        }

        /// <summary>
        /// Sub-configs are tried in list order and the first fit wins: all its requiredCounters
        /// must hold, an empty list counting as true and missing counters reading as 0, and each of
        /// its counters must be unstored or stored with the same session scope. Example: a
        /// condition session &gt;= 3 with the session counter at 2 fails, and the next sub-config
        /// is tried. The default is then checked for scope only, and null is returned when it is
        /// absent or clashes.
        /// </summary>
        private AdConfig.SubConfig GetBestSubconfig(AdConfig.CountryGroup countryGroup)
        {
            AdConfig.SubConfig bestSubconfig = null;
            for (int i = 0; i < countryGroup.subconfigs.Count; i++)
            {
                var subconfig = countryGroup.subconfigs[i];
                bool success = subconfig.requiredCounters.TrueForAll((r) =>
                {
                    return IsConditionSatisfied(GetCounterValue(r.counterName), r.condition, r.value);
                });
                if (success)
                {
                    bool scopeMatches = true;
                    foreach (AdConfig.Counter counter in subconfig.counters)
                    {
                        if (!counterStatus.CounterExistsOrCanBeCreated(counter.name, counter.sessionOnly))
                        {
                            Logger.LogWarning(LogTag, "Skipping config: Defined counter (" + counter.name + " session: " + counter.sessionOnly + " ) is invalid with saved state: " + counterStatus.GetCounter(counter.name, false));
                            scopeMatches = false;
                        }
                    }
                    if (scopeMatches)
                    {
                        bestSubconfig = subconfig;
                        break;
                    }
                }
            }
            // No match, use default
            if (bestSubconfig == null)
            {
                if (countryGroup.defaultConfig != null)
                {
                    bool scopeMatches = true;
                    foreach (AdConfig.Counter counter in countryGroup.defaultConfig.counters)
                    {
                        if (!counterStatus.CounterExistsOrCanBeCreated(counter.name, counter.sessionOnly))
                        {
                            Logger.LogError(LogTag, "Skipping default config: Defined counter (" + counter.name + " session: " + counter.sessionOnly + " ) is invalid with saved state: " + counterStatus.GetCounter(counter.name, false));
                            scopeMatches = false;
                        }
                    }
                    if (scopeMatches)
                    {
                        bestSubconfig = countryGroup.defaultConfig;
                    }
                    else
                    {
                        Logger.LogError(LogTag, "Subconfig refresh error: No matching subconfig and no valid default for country: " + currentLocale);
                    }
                }
                else
                {
                    Logger.LogError(LogTag, "Subconfig refresh error: No matching subconfig and no default for country: " + currentLocale);
                }
            }
            return bestSubconfig;
        }

        /// <summary>
        /// Before the first in-game interstitial the value is compared with firstCounter,
        /// afterwards with counter. Example: firstCounter 5, counter 3, comparison "&gt;=", value
        /// 4: false before the first show, true after.
        /// </summary>
        private bool IsCounterSatisfied(AdConfig.Counter counter)
        {
            return IsConditionSatisfied(GetCounterValue(counter.name), counter.comparison, firstGameInterstitialShown ? counter.counter : counter.firstCounter);
        }

        /// <summary>
        /// An unknown operator logs and yields false, so a condition or counter using it never
        /// holds.
        /// </summary>
        private bool IsConditionSatisfied(int lh, string op, int rh)
        {
            switch (op)
            {
                case ">":
                    return lh > rh;
                case ">=":
                    return lh >= rh;
                case "<=":
                    return lh <= rh;
                case "==":
                    return lh == rh;
                case "!=":
                    return lh != rh;
                case "<":
                    return lh < rh;
                default:
                    Logger.LogError(LogTag, "Unsupported op: " + op);
                    return false;
            }
        }

        /// <summary>
        /// Checks existence first because the status's own getter would create a missing counter;
        /// absent names read as 0 and nothing is added.
        /// </summary>
        public int GetCounterValue(string name)
        {
            return counterStatus.CounterExists(name) ? counterStatus.GetCounterValue(name) : 0;
        }

        /// <summary>
        /// Requires currentSubConfig to be set. Only enabled counters listing this trigger are
        /// raised by amount; prefs are written only when one of them is not session-only, and the
        /// sub-config is chosen again whenever any counter changed, since the choice depends on
        /// counter values.
        /// </summary>
        public void IncrementCountersForTrigger(string triggerName, int amount = 1)
        {
            var counters = currentSubConfig.counters.FindAll((AdConfig.Counter c) => {
                return c.enabled && Array.IndexOf(c.triggers, triggerName) != -1;
            });
            bool dirty = false;
            foreach (var counter in counters)
            {
                counterStatus.IncrementCounter(counter.name, amount);
                if (!counter.sessionOnly)
                {
                    dirty = true;
                }
            }

            if (dirty)
            {
                SaveAdPrefs();
            }
            if (counters.Count > 0)
            {
                RefreshSubConfig();
            }
        }

        /// <summary>
        /// This selects by decrementedByRewardedVideo alone, without the enabled flag, and lowers
        /// each by one with no floor, so 0 becomes -1.
        /// </summary>
        internal void DecrementCountersOnVideoShow()
        {
            bool dirty = false;
            var countersToDecrement = currentSubConfig.counters.FindAll((c) => { return c.decrementedByRewardedVideo; });
            foreach (var counter in countersToDecrement)
            {
                counterStatus.DecrementCounter(counter.name);
                if (!counter.sessionOnly)
                {
                    dirty = true;
                }
            }
            if (dirty)
            {
                SaveAdPrefs();
            }
            if (countersToDecrement.Count > 0)
            {
                RefreshSubConfig();
            }
        }

        /// <summary>
        /// Entry and in-game shows differ only in the flag that selects counters: resetOnEntryShow
        /// here, resetOnShow for ResetCountersOnIngameShow.
        /// </summary>
        internal void ResetCountersOnEntryShow()
        {
            var countersToReset = currentSubConfig.counters.FindAll((c) => { return c.resetOnEntryShow; });
            ResetCountersOnAdShow(countersToReset);
        }

        internal void ResetCountersOnIngameShow()
        {
            var countersToReset = currentSubConfig.counters.FindAll((c) => { return c.resetOnShow; });
            ResetCountersOnAdShow(countersToReset);
        }

        /// <summary>
        /// Resets each to 0, saving only when a lifetime counter was touched and choosing the
        /// sub-config again when the list is non-empty.
        /// </summary>
        private void ResetCountersOnAdShow(List<AdConfig.Counter> countersToReset)
        {
            bool dirty = false;
            foreach (var counter in countersToReset)
            {
                counterStatus.ResetCounter(counter.name);
                if (!counter.sessionOnly)
                {
                    dirty = true;
                }
            }
            if (dirty)
            {
                SaveAdPrefs();
            }
            if (countersToReset.Count > 0)
            {
                RefreshSubConfig();
            }
        }

        /// <summary>
        /// Runs once per handler instance thanks to the flag; the "session" counter is lifetime and
        /// persisted, so it counts sessions across launches, and it is saved and the sub-config
        /// chosen again at once.
        /// </summary>
        internal void IncrementSessionCounter()
        {
            if (!alreadyIncrementedSessionCounter)
            {
                alreadyIncrementedSessionCounter = true;
                counterStatus.EnsureCounterCreated(SessionCounterName, false);
                counterStatus.IncrementCounter(SessionCounterName);
                SaveAdPrefs();
                RefreshSubConfig();
            }
        }

        /// <summary>
        /// Neither saves nor refreshes; Update's save and refresh timers do that. A missing counter
        /// is created as a lifetime counter on first use.
        /// </summary>
        internal void IncrementSessionTimeCounter(int count = 1)
        {
            counterStatus.IncrementCounter(SessionTimeCounterName, count);
        }

        /// <summary>
        /// Disabling the component stops Unity from calling Update, which pauses all three session
        /// timers.
        /// </summary>
        public void SetSessionDurationEnabled(bool enabled)
        {
            this.enabled = enabled;
        }

        public void SetSessionDurationTimings(float incrementTime, float refreshTime, float sendTime)
        {
            sessionDurationInfo.incrementTime = incrementTime;
            sessionDurationInfo.configRefreshTime = refreshTime;
            sessionDurationInfo.saveTime = sendTime;
            sessionDurationInfo.Refresh();
        }

        /// <summary>
        /// Only runs after the first scene has loaded. Unscaled time keeps the timers independent
        /// of Time.timeScale, and each frame adds at most one second, so a long stall counts as one
        /// second. Each timer fires at most once per frame and adds its interval back instead of
        /// resetting, so overshoot carries over: with incrementTime 60, 0.4 left and a 0.5 frame,
        /// it fires and 59.9 remains.
        /// </summary>
        void Update()
        {
            if (firstSceneLoaded)
            {
                float deltaTime = Time.unscaledDeltaTime;
                if (deltaTime > 1)
                {
                    deltaTime = 1;
                }
                sessionDurationInfo.duration += deltaTime;
                sessionDurationInfo.timeUntilIncrement -= deltaTime;
                if (sessionDurationInfo.timeUntilIncrement <= 0)
                {
                    IncrementSessionTimeCounter(sessionDurationInfo.timeUnitsToIncrement);
                    sessionDurationInfo.timeUntilIncrement += sessionDurationInfo.incrementTime;
                }

                sessionDurationInfo.timeUntilSave -= deltaTime;
                if (sessionDurationInfo.timeUntilSave <= 0)
                {
                    SaveAdPrefs();
                    sessionDurationInfo.timeUntilSave += sessionDurationInfo.saveTime;
                }

                sessionDurationInfo.timeUntilRefresh -= deltaTime;
                if (sessionDurationInfo.timeUntilRefresh <= 0)
                {
                    RefreshSubConfig();
                    sessionDurationInfo.timeUntilRefresh += sessionDurationInfo.configRefreshTime;
                }
            }
        }

        #region DebugOperations

        /// <summary>
        /// Shows scope ([s] session, [g] lifetime), enabled flag, name, current value, operator,
        /// active threshold and whether it holds, e.g. "[g][e]ads 2&gt;=3 -&gt; False".
        /// </summary>
        private string GetCounterDebugString(AdConfig.Counter counter)
        {
            return (counter.sessionOnly ? "[s]" : "[g]") + (counter.enabled ? "[e]" : "[!e]") + counter.name + " " + GetCounterValue(counter.name) + counter.comparison + (firstGameInterstitialShown ? counter.counter : counter.firstCounter) + " -> " + IsCounterSatisfied(counter);
        }

        #endregion

        #region Queries

        internal bool IsConfigReady()
        {
            return currentSubConfig != null;
        }

        internal bool AreAnyIngameInterstitialsActive()
        {
            return IsConfigReady() && currentSubConfig.showTriggers.Length > 0;
        }

        internal bool IsIngameInterstitialActive(string triggerName)
        {
            return IsConfigReady() && Array.IndexOf(currentSubConfig.showTriggers, triggerName) != -1;
        }

        /// <summary>
        /// Disabled counters are ignored, so a sub-config with no enabled counters is satisfied;
        /// false while no sub-config has been chosen.
        /// </summary>
        internal bool AreAllCountersSatisfied()
        {
            if (!IsConfigReady())
            {
                return false;
            }
            bool result = true;
            for (int i = 0; i < currentSubConfig.counters.Count; i++)
            {
                AdConfig.Counter counter = currentSubConfig.counters[i];
                if (counter.enabled && !IsCounterSatisfied(counter))
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// The trigger must be listed in showTriggers and every enabled counter must hold.
        /// </summary>
        internal bool CanShowIngameInterstitial(string triggerName)
        {
            return IsIngameInterstitialActive(triggerName) && AreAllCountersSatisfied();
        }

        internal bool IsEntryInterstitialEnabled()
        {
            return IsConfigReady() && currentSubConfig.entryEnabled;
        }

        /// <summary>
        /// Unity's bool conversion makes this false when the downloader is missing or destroyed;
        /// IsFinished is also true after a failed or timed-out download, so this means the attempt
        /// ended, not that a config arrived.
        /// </summary>
        internal bool IsConfigDownloaded()
        {
            return downloader && downloader.IsFinished;
        }

        #endregion

        #region Save and load data

        /// <summary>
        /// Empty stored text, or a null result from the custom loader, gives an empty status
        /// because FromJson returns null. Session-only counters are stored with the rest but zeroed
        /// here, so they start every session at 0. Only after this may RefreshSubConfig save newly
        /// created counters.
        /// </summary>
        internal void LoadAdPrefs()
        {
            if (!prefsReady)
            {
                Logger.LogError(LogTag, "Prefs not ready, ignoring load");
                return;
            }

            string data = null;
            if (isUsingCustomPrefs)
            {
                if (customLoadDelegate == null)
                {
                    Logger.LogError(LogTag, "Counter load failure: Null custom loading method");
                }
                else
                {
                    data = customLoadDelegate.Invoke(counterPrefsKey);
                }
            }
            else
            {
                data = PlayerPrefs.GetString(counterPrefsKey);
            }
            Logger.Log(LogTag, "Loaded ad counter status: " + data);
            counterStatus = AdCounterStatus.FromJson(data);
            if (counterStatus == null)
            {
                counterStatus = new AdCounterStatus();
            }
            else
            {
                // Reset session counters
                counterStatus.ResetAllSessionCounters();
            }
            prefsLoaded = true;
            RefreshSubConfig();
        }

        /// <summary>
        /// The default path flushes with PlayerPrefs.Save; the custom path leaves persistence to
        /// the delegate.
        /// </summary>
        internal void SaveAdPrefs()
        {
            if (!prefsReady)
            {
                Logger.LogError(LogTag, "Prefs not ready, ignoring save");
                return;
            }
            string json = counterStatus.ToJson();
            if (isUsingCustomPrefs)
            {
                if (customSaveDelegate == null)
                {
                    Logger.LogError(LogTag, "Counter save failure: Null custom saving method");
                }
                else
                {
                    customSaveDelegate.Invoke(counterPrefsKey, json);
                }
            }
            else
            {
                PlayerPrefs.SetString(counterPrefsKey, json);
                PlayerPrefs.Save();
            }
        }

        #endregion

        #region Debugging

        /// <summary>
        /// Builds Unity rich text: the current sub-config is wrapped in a color tag, the condition
        /// and counter names of the current sub-config are gathered in usedCounters, and stored
        /// counters not among them are listed at the end as unused.
        /// </summary>
        internal string GetDebugString()
        {
            List<string> usedCounters = new List<string>();
            string debugString = string.Empty;
            if (currentCountryGroup != null)
            {
                debugString += "Subconfig locale: " + currentSubConfigLocale;
                debugString += "\n";
                for (int i = 0; i < currentCountryGroup.subconfigs.Count; i++)
                {
                    var subconfig = currentCountryGroup.subconfigs[i];
                    bool isCurrentSubconfig = currentSubConfig != null && subconfig == currentSubConfig;
                    if (isCurrentSubconfig)
                    { // Mark this as affected
                        debugString += "<color=#EE4422>";
                    }
                    debugString += "\nSubconfig " + i;
                    if (isCurrentSubconfig)
                    { // Mark this as used
                        debugString += " [Current]";
                    }
                    if (subconfig.requiredCounters.Count > 0)
                    {
                        foreach (AdConfig.SubConfigCondition condition in subconfig.requiredCounters)
                        {
                            debugString += "\n\\- " + condition;
                            if (isCurrentSubconfig)
                            {
                                usedCounters.Add(condition.counterName);
                            }
                        }
                    }
                    else
                    {
                        debugString += "\n(No counters)";
                    }
                    debugString += "\n";
                    if (isCurrentSubconfig)
                    { // Mark this as affected
                        debugString += "</color>";
                    }
                }
                if (currentSubConfig == currentCountryGroup.defaultConfig)
                {
                    debugString += "\n";
                    debugString += "<color=#EE4422>Default [Current]</color>";
                    debugString += "\n";
                }
                debugString += "--------";
            }
            if (currentSubConfig != null)
            {
                debugString += "\nEntry enabled: " + IsEntryInterstitialEnabled();
                debugString += "\nShow triggers: " + (currentSubConfig.showTriggers.Length == 0 ? "None" : string.Empty);
                foreach (string trigger in currentSubConfig.showTriggers)
                {
                    debugString += "\n \\- " + trigger;
                }
                debugString += "\n\nCurrent ingame conditions:";
                foreach (var counter in currentSubConfig.counters)
                {
                    if (!usedCounters.Contains(counter.name))
                    {
                        usedCounters.Add(counter.name);
                    }
                    debugString += "\n" + GetCounterDebugString(counter);
                    debugString += "\n \\- Triggers: " + string.Join(",", counter.triggers);
                }
            }

            // The unused list is only built when fewer names were gathered than are stored.
            if (usedCounters.Count < counterStatus.GetCounterCount())
            {
                List<string> allCounters = counterStatus.GetAllCounterNames();
                debugString += "\nUnused counters:";
                foreach (string counterName in allCounters)
                {
                    if (usedCounters.Contains(counterName))
                    {
                        continue;
                    }
                    var counter = counterStatus.GetCounter(counterName, true);
                    debugString += "\n \\- " + (counter.sessionOnly ? "[s]" : "[g]") + counter.name + " " + counter.value;
                }
            }

            return debugString;
        }

        #endregion
    }
}
