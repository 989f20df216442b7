/*
 * Loads an ad configuration at startup and then tries to replace it with one downloaded over HTTP.
 * A config saved from an earlier download in PlayerPrefs is preferred, and a bundled Resources
 * text asset is read only when nothing is saved. The download coroutine can be cut short by a
 * countdown that the caller starts separately; a config that arrives after that is still saved,
 * but only for the next session. IsFinished tells callers they may stop waiting, whether the
 * download succeeded, failed or timed out.
 */
using System;
using System.Collections;
using UnityEngine;

namespace MIVEFEN.Ads.Internal
{
    internal class AdConfigDownloader : MonoBehaviour
    {
        /// <summary>
        /// PlayerPrefs key holding, as JSON, the last remote config that parsed; LoadConfig reads
        /// it back.
        /// </summary>
        private const string ConfigKey = "AdConfig";
        private const string LocalConfigResourcePath = "AdConfig";

        /// <summary>
        /// Where currentConfig came from; Unspecified means nothing has parsed yet, which is what
        /// IsConfigValid reports.
        /// </summary>
        private enum ConfigSource
        {
            Unspecified = 0, Local, Saved, Remote
        }

        /// <summary>
        /// Replaced, not mutated, when a new config is loaded, so anyone holding the old reference
        /// keeps seeing the old object.
        /// </summary>
        public AdConfig currentConfig = new AdConfig();
        /// <summary>
        /// URL override; when non-empty it wins over the remoteConfigUrl of the current config.
        /// </summary>
        public string configUrl;
        private bool configDownloadTimedOut;

        private bool isDownloadingConfig;
        private bool hasDownloadedConfig;
        
        /// <summary>
        /// The countdown in the download loop only runs once StartRemoteTimeout has set this.
        /// </summary>
        private bool remoteTimeoutStarted = false;
        private float remoteTimeout = 0;

        private ConfigSource currentConfigSource;

        public bool IsFinished { get; private set; }

        public float RemoteTimeoutLeft => remoteTimeout;

        public bool IsConfigValid
        {
            get { return currentConfigSource != ConfigSource.Unspecified; }
        }

        public static AdConfigDownloader Create(Transform parent = null)
        {
            GameObject gameObject = new GameObject(typeof(AdConfigDownloader).ToString());
            AdConfigDownloader adConfigDownloader = gameObject.AddComponent<AdConfigDownloader>();
            if (parent)
            {
                gameObject.transform.parent = parent;
            }

            return adConfigDownloader;
        }

        /// <summary>
        /// Runs LoadConfig first so the download has a fallback and, without an override, a URL
        /// from the loaded config; when waitForConfigUrl is set the download waits for
        /// StartDownloadNewConfig instead.
        /// </summary>
        public void Init()
        {
            LoadConfig();
            if (!AdParameters.current.waitForConfigUrl)
            {
                StartCoroutine(DownloadNewConfig());
            }
        }

        public void StartDownloadNewConfig()
        {
            StartCoroutine(DownloadNewConfig());
        }

        /// <summary>
        /// A non-empty saved string is parsed; if that parse throws, only the error is logged and
        /// currentConfig and currentConfigSource keep their previous values.
        /// </summary>
        private void LoadConfig()
        {
            string str = PlayerPrefs.GetString(ConfigKey);
            if (string.IsNullOrEmpty(str))
            {
                Logger.Log(GetTag(), "No saved config");
                LoadLocalConfig();
            }
            else
            {
                try
                {
                    AdConfig adConfig = AdConfig.FromJson(str);
                    currentConfig = adConfig;
                    currentConfigSource = ConfigSource.Saved;
                }
                catch (Exception ex)
                {
                    Logger.LogError(GetTag(), "Loaded config is invalid: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// A missing asset, empty text or a parse failure is logged and leaves the state unchanged.
        /// </summary>
        private void LoadLocalConfig()
        {
            Logger.Log(GetTag(), "Loading local config");
            TextAsset res = Resources.Load<TextAsset>(LocalConfigResourcePath);
            if (!res)
            {
                Logger.LogError(GetTag(), "Fatal error, local config [" + LocalConfigResourcePath + "] not found");
                return;
            }
            string text = res.text;
            if (string.IsNullOrEmpty(text))
            {
                Logger.LogError(GetTag(), "Local config is invalid: Empty");
                return;
            }
            try
            {
                AdConfig currentConfig = AdConfig.FromJson(text);
                this.currentConfig = currentConfig;
                currentConfigSource = ConfigSource.Local;
                Logger.Log(GetTag(), "Local config loaded successfully");
            }
            catch (Exception ex)
            {
                Logger.LogError(GetTag(), "Local config is invalid: " + ex.Message);
            }
        }

        /// <summary>
        /// With no connection or no URL at all it ends through MarkAsTimedOut, so waiting callers
        /// still see IsFinished.
        /// </summary>
        private IEnumerator DownloadNewConfig()
        {
            hasDownloadedConfig = false;
            if (!IsInternetAvailable())
            {
                Logger.LogWarning(GetTag(), "Couldnt download config: No internet");
                MarkAsTimedOut();
                yield break;
            }

            if (!currentConfig.HasConfigUrl() && string.IsNullOrEmpty(configUrl))
            {
                Logger.LogWarning(GetTag(), "Couldnt download config: No url");
                MarkAsTimedOut();
                yield break;
            }

            isDownloadingConfig = true;
            configDownloadTimedOut = false;

            // The override configUrl is used when non-empty, otherwise the URL stored in the
            // current config.
            WWW www = string.IsNullOrEmpty(configUrl)
                ? new WWW(currentConfig.remoteConfigUrl)
                : new WWW(configUrl);

            while (!www.isDone)
            {
                // Time.deltaTime is scaled game time, so the countdown slows or stops with
                // Time.timeScale. Example: remoteTimeout 3 at 60 frames per second reaches zero
                // after about 180 frames; IsFinished is then set, but the loop keeps waiting on
                // the request.
                if (remoteTimeoutStarted)
                {
                    remoteTimeout -= Time.deltaTime;
                    if (!IsFinished && remoteTimeout <= 0)
                    {
                        MarkAsTimedOut();
                    }
                }
                yield return null;
            }

            isDownloadingConfig = false;
            if (!string.IsNullOrEmpty(www.error))
            {
                Logger.LogError(GetTag(), "Error downloading config: " + www.error);
            }
            else if (string.IsNullOrEmpty(www.text))
            {
                Logger.LogError(GetTag(), "Config downloaded, but it's empty!");
            }
            else
            {
                // Set before parsing, so it stays true even when the downloaded text turns out to
                // be invalid.
                hasDownloadedConfig = true;
                try
                {
                    AdConfig config = AdConfig.FromJson(www.text);
                    // After a timeout the parsed config is not applied; it is only saved, so
                    // LoadConfig picks it up in the next session.
                    if (configDownloadTimedOut)
                    {
                        Logger.Log(GetTag(), "Config [" + config.id + "] downloaded successfully after timeout, saving for next session");
                    }
                    else
                    {
                        Logger.Log(GetTag(), "Config [" + config.id + "] downloaded successfully, setting as current");
                        currentConfig = config;
                        currentConfigSource = ConfigSource.Remote;
                    }
                    SaveConfig(config);
                }
                catch (Exception ex)
                {
                    Logger.LogError(GetTag(), "Config downloaded, but it's invalid: " + ex.Message);
                }
            }
            // Reached after every finished request, including errors, empty bodies and parse
            // failures.
            IsFinished = true;
            yield break;
        }
        
        /// <summary>
        /// The countdown length is read from whichever config is current at the time of the call,
        /// saved or local; a second call only logs a warning and does not restart it.
        /// </summary>
        public void StartRemoteTimeout()
        {
            if (!remoteTimeoutStarted)
            {
                remoteTimeoutStarted = true;
                remoteTimeout = currentConfig.remoteTimeout;
            }
            else
            {
                Logger.LogWarning(GetTag(), "Trying to start remote timeout again");
            }
        }

        private void MarkAsTimedOut()
        {
            configDownloadTimedOut = true;
            IsFinished = true;
        }

        /// <summary>
        /// Called only from the download path, after a successful parse.
        /// </summary>
        private void SaveConfig(AdConfig config)
        {
            PlayerPrefs.SetString(ConfigKey, config.ToJson(false));
        }

        private bool IsInternetAvailable()
        {
            return AdHelper.IsConnected();
        }

        /// <summary>
        /// With verboseConfig false only the config id is printed, or "-" when currentConfig is
        /// null.
        /// </summary>
        public string GetDebugString(bool verboseConfig = true)
        {
            string debugString = string.Empty;
            debugString += "\nIs waiting for url: " + AdParameters.current.waitForConfigUrl;
            debugString += "\nUrl override: " + configUrl;
            debugString += "\nIs downloading config: " + isDownloadingConfig;
            debugString += "\nHas downloaded config: " + hasDownloadedConfig;
            debugString += "\nDownload timed out: " + configDownloadTimedOut;
            debugString += "\nCurrent config source: " + currentConfigSource;
            debugString += "\nIs finished: " + IsFinished;
            debugString += "\nIs valid: " + IsConfigValid;
            if (verboseConfig)
                debugString += "\n\nCurrent config:\n" + currentConfig.ToString();
            else
                debugString += "\nCurrent config id: " + (currentConfig == null ? "-" : currentConfig.id);

            return debugString;
        }

        private string GetTag()
        {
            return "[" + GetType().Name + "] ";
        }
    }
}
