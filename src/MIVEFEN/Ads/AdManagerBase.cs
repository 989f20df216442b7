/*
 * Runs one persistent ad manager per game: it loads ad settings and then a downloaded config,
 * picks an ad backend and forwards ad callbacks as static events. Init reads the parameters and
 * local config, then starts SetConfigWhenReady. Once the download finishes, that coroutine applies
 * the downloaded config and calls InitAdMediationSource, which creates adSetter and either
 * enqueues the first ad requests or waits for StartDelayedRequests. From then on, every fetch goes
 * through a one-at-a-time request queue, and failure and close callbacks put requests back into it
 * with Invoke delays. The game calls MarkSceneLoaded to start the timeouts that IsInitFinished
 * waits on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MIVEFEN.Ads.Internal;
using UnityEngine;
using Logger = MIVEFEN.Ads.Internal.Logger;

namespace MIVEFEN.Ads
{
    /// <summary>
    /// Generic singleton base, where T is the concrete subclass, so each subclass gets its own
    /// static instance field. A subclass implements Init and must call one of the protected Init
    /// overloads from it.
    /// </summary>
    public abstract class AdManagerBase<T> : MonoBehaviour where T : AdManagerBase<T>
    {
        /// <summary>
        /// The two kinds of work the request queue accepts; EnqueueAdRequest allows at most one
        /// entry of each kind at a time.
        /// </summary>
        private enum RequestType
        {
            Interstitial,

            Rewarded
        };

        /// <summary>
        /// Assigned only by CreateNew, so a component that was not created through Instance never
        /// becomes the singleton.
        /// </summary>
        private static T instance;
        /// <summary>
        /// Set from OnDestroy and never cleared, so after the manager is destroyed Instance stops
        /// creating new ones.
        /// </summary>
        private static bool applicationIsQuitting;

        private static string LogTag
        {
            get { return "[AdManagerBase] "; }
        }

        /// <summary>
        /// Lazily creates the manager on first access. After OnDestroyInternal has run, it returns
        /// the stored reference, which Unity then compares as null, instead of building a new
        /// GameObject during shutdown.
        /// </summary>
        public static T Instance
        {
            get {
                if (!instance && !applicationIsQuitting)
                {
                    instance = CreateNew();
                }

                return instance;
            }
        }

        /// <summary>
        /// The GameObject is marked DontDestroyOnLoad, so the manager, its coroutines and its
        /// pending Invoke calls survive scene changes.
        /// </summary>
        private static T CreateNew()
        {
            var go = new GameObject("AdManager");
            DontDestroyOnLoad(go);

            return go.AddComponent<T>();
        }

        private static string AdsLibVersion = "v2.4.4";

        // in order to be able to create the start banners, you have to specify an ad unit id
        private string bannerAdUnitId = string.Empty;

        /// <summary>
        /// Returned by GetCurrentLocale only when running in the editor; subclasses may overwrite
        /// it before Init to test another locale.
        /// </summary>
        protected string mockLocale = "en-GB";

        /// <summary>
        /// Set in steps from 0 to 1 inside Init, which runs synchronously. Callers on later frames
        /// therefore see 1 even though the config download and backend setup still run in
        /// coroutines afterwards.
        /// </summary>
        public float InitProgress { get; private set; }
        /// <summary>
        /// Null until InitAdMediationSource assigns a backend. Code that reads it directly, such as
        /// DestroyBanner, ShowRewardedVideo and the callback handlers, relies on that having
        /// happened; adSetterInitialized records it for the guarded paths.
        /// </summary>
        private IAdSetter adSetter;
        private bool adSetterInitialized = false;
        private AdConfigHandler configHandler;

        /// <summary>
        /// Must be set through SetCustomPrefsMethods before Init runs, because Init chooses between
        /// default prefs loading and the custom delegates only once.
        /// </summary>
        private bool isUsingCustomPrefs = false;
        private Action<string, string> customSaveDelegate = null;
        private Func<string, string> customLoadDelegate = null;

        /// <summary>
        /// Both countdowns stay at 0 until UpdateTimeouts loads them from the config. A value of 0
        /// does not count as timed out, because the checks test for strictly less than 0.
        /// </summary>
        private float snrTimeoutLeft = 0f;
        private float customPrefsTimeoutLeft = 0f;

        /// <summary>
        /// Becomes true once RequestInitialAds has run. When delayInitialRequests is set,
        /// IsReadyForRequests stays false until then.
        /// </summary>
        private bool isRequestingReady = false;
        /// <summary>
        /// Remembers a StartDelayedRequests call that came before the backend existed, so
        /// InitAdMediationSource can issue the initial requests as soon as it finishes.
        /// </summary>
        private bool triedDelayedRequestsWithNoSetter = false;

        // re-request delays
        private float secondsToRequestInterstitialOnSuccess = 2f; // interstitial
        private float secondsToRequestInterstitialOnFail = 10f;
        private float secondsToRequestVideoAdOnSuccess = 2f; // rewarded video
        private float secondsToRequestVideoAdOnFail = 10f;
        /// <summary>
        /// A failed banner load retries RequestBanner after this many seconds. BannerReceiveFailed
        /// skips scheduling when a retry is already pending, so repeated failures never stack more
        /// than one retry.
        /// </summary>
        private float secondsToRequestBannerOnFail = 10f;

        // request queue
        private List<RequestType> adRequestQueue = new List<RequestType>();
        /// <summary>
        /// True while AdRequestQueueCoro runs. It also covers the pause between items, so enqueuing
        /// during that pause adds to the running loop rather than starting a second one.
        /// </summary>
        private bool requestingAds = false;
        /// <summary>
        /// The queue waits up to 3 seconds of real time for each fetch to report loaded, then
        /// pauses 1 second before the next item, whether or not the ad loaded.
        /// </summary>
        private float secondsForRequestTimeout = 3f;
        private float secondsBetweenQueuedRequests = 1f;

        // new events
        public static event Action BannerReceivedEvent;
        /// <summary>
        /// All these events are static, so subscribers stay attached until they unsubscribe. Each
        /// one is raised only from the matching private handler below, after it has logged and,
        /// where needed, scheduled a re-request.
        /// </summary>
        public static event Action BannerReceiveFailedEvent;
        public static event Action BannerClickedEvent;
        public static event Action BannerExpandedEvent;
        public static event Action BannerCollapsedEvent;
        public static event Action InterstitialReceivedEvent;
        public static event Action InterstitialReceiveFailedEvent;
        public static event Action InterstitialShownEvent;
        public static event Action InterstitialClickedEvent;
        public static event Action InterstitialDismissedEvent;
        public static event Action InterstitialShowFailedEvent;
        public static event Action RewardedVideoReceivedEvent;
        public static event Action RewardedVideoReceiveFailedEvent;
        public static event Action RewardedVideoShownEvent;
        public static event Action RewardedVideoFailedToPlayEvent;
        public static event Action RewardedVideoReceivedRewardEvent;
        public static event Action RewardedVideoReceiveRewardFailedEvent;
        public static event Action RewardedVideoDismissedEvent;
        public static event Action RewardedVideoLeavingAppEvent;
        public static event Action RewardedVideoClickedEvent;
        public static event Action<bool> NetworkStateChangedEvent;

        protected AdManagerBase()
        {
        }

        // INIT

        public abstract void Init();

        // BACKWARDS COMPATIBILITY
        [Obsolete("Use the other overload")]
        protected void Init(string appId, string entryInterstitialAdUnitId, string ingameInterstitialAdUnitId, string rewardedVideoAdUnitId,
            string phoneBannerAdUnitId, string tabletBannerAdUnitId, string nativeAdUnitId,
            bool shouldWaitForAd, bool disableVideo, bool logsEnabled, bool debugAdsEnabled, Func<bool> isConnected)
        {
            // Copies the arguments into an AdParameters object. Only the fields set here are
            // passed on; the remaining fields keep AdParameters' defaults.
            AdParameters adParameters = new AdParameters
            {
                appId = appId,
                entryInterstitialAdUnitId = entryInterstitialAdUnitId,
                ingameInterstitialAdUnitId = ingameInterstitialAdUnitId,
                rewardedVideoAdUnitId = rewardedVideoAdUnitId,
                phoneBannerAdUnitId = phoneBannerAdUnitId,
                tabletBannerAdUnitId = tabletBannerAdUnitId,
                logsEnabled = logsEnabled,
                debugAdsEnabled = debugAdsEnabled,
                isConnected = isConnected,
            };

            Init(adParameters);
        }

        /// <summary>
        /// Order matters here. AdParameters.current must be set before the debug settings and the
        /// tablet check read it. The handler must exist and have its locale before the local config
        /// is applied. The prefs branch depends on whether SetCustomPrefsMethods was already
        /// called.
        /// </summary>
        protected void Init(AdParameters adParameters)
        {
            InitProgress = 0f;

            Logger.Log(LogTag, "MIVEFEN AdsLib " + AdsLibVersion);
            AdUtils.CheckPlatform();

            // Other code in this class, such as the log messages, IsReadyForRequests and the
            // InitAdMediationSource setup, reads ad unit ids and flags from this shared static
            // object rather than from a field.
            AdParameters.current = adParameters;
            InitProgress = 0.1f;

            // apply appropriate settings
            AdUtils.SetDebugAdsSettings();
            InitProgress = 0.2f;

            // set banner ad unit id
            if (AdUtils.IsTablet())
            {
                // The chosen id is only used in log messages here; the backend itself is later
                // initialized with phoneBannerAdUnitId.
                bannerAdUnitId = adParameters.tabletBannerAdUnitId;
                Logger.Log(LogTag, "Device is Tablet");
            }
            else
            {
                bannerAdUnitId = adParameters.phoneBannerAdUnitId;
                Logger.Log(LogTag, "Device is Phone");
            }

            // config handler init
            InitProgress = 0.3f;
            configHandler = AdConfigHandler.Create(transform);
            configHandler.currentLocale = GetCurrentLocale();
            // Applies the locally available config first, so AdsEnabled and the content rating
            // have values before the download finishes. SetConfigWhenReady overwrites them with
            // the downloaded config.
            SetConfig(configHandler.config);
            InitProgress = 0.7f;

            RefreshSubConfig();
            InitProgress = 0.8f;

            // player prefs methods set
            if (!isUsingCustomPrefs)
            {
                // Without custom prefs, stored ad prefs are loaded and the session counter is
                // bumped right away. With custom prefs, both steps wait for MarkCustomPrefsReady.
                configHandler.LoadAdPrefs();
                configHandler.IncrementSessionCounter();
            }
            else
            {
                configHandler.SetCustomPrefsMethods(customSaveDelegate, customLoadDelegate);
            }

            // Backend creation is deferred until the config downloader finishes, because the
            // mediation source and the version blacklist come from that config.
            StartCoroutine(SetConfigWhenReady());

            InitProgress = 1f;
        }

        /// <summary>
        /// Subscribes the private handlers to the listener's callbacks. Handlers are only added
        /// here, so calling it twice would raise each public event twice per callback. Banner
        /// expansion has no subscription in this method.
        /// </summary>
        protected virtual void ListenForEvents()
        {
            AdsListener.onInterstitialReceivedEvent += InterstitialReceived;
            AdsListener.onInterstitialReceiveFailedEvent += InterstitialReceiveFailed;
            AdsListener.onInterstitialDismissedEvent += InterstitialDismissed;
            AdsListener.onInterstitialShownEvent += InterstitialShown;
            AdsListener.onInterstitialShowFailedEvent += InterstitialShowFailed;
            AdsListener.onInterstitialClickedEvent += InterstitialClicked;


            AdsListener.onRewardedVideoReceivedEvent += RewardedVideoReceived;
            AdsListener.onRewardedVideoReceiveFailedEvent += RewardedVideoReceiveFailed;
            AdsListener.onRewardedVideoShownEvent += RewardedVideoShown;
            AdsListener.onRewardedVideoShowFailedEvent += RewardedVideoShowFailed;
            AdsListener.onRewardedVideoReceivedRewardEvent += RewardedVideoReceivedReward;
            AdsListener.onRewardedVideoFailedReceiveRewardEvent += RewardedVideoReceiveRewardFailed;
            AdsListener.onRewardedVideoDismissedEvent += RewardedVideoDismissed;
            AdsListener.onRewardedVideoLeavingApplicationEvent += RewardedVideoLeavingApp;
            AdsListener.onRewardedVideoClickedEvent += RewardedVideoClicked;

            AdsListener.onBannerReceivedEvent += BannerReceived;
            AdsListener.onBannerHideEvent += BannerCollapsed;
            AdsListener.onBannerReceiveFailedEvent += BannerReceiveFailed;
            AdsListener.onBannerClickedEvent += BannerClicked;
        }

        /// <summary>
        /// Has an effect only when the parameters say to wait for a config URL. A malformed URL is
        /// ignored, but the downloader is started either way, so it then runs with whatever URL it
        /// already had.
        /// </summary>
        public void SetConfigUrl(string url)
        {
            if (AdParameters.current.waitForConfigUrl)
            {
                if (Uri.IsWellFormedUriString(url, UriKind.RelativeOrAbsolute))
                {
                    configHandler.SetConfigUrl(url);
                }

                configHandler.StartDownloader();
            }
        }

        /// <summary>
        /// Replaces AdParameters.current with a new object that carries only these two flags. Any
        /// ad unit ids or other settings stored by Init are no longer reachable through
        /// AdParameters.current afterwards.
        /// </summary>
        public static void SetTestMode(bool option)
        {
            var p = new AdParameters()
            {
                debugAdsEnabled = option,
                logsEnabled = option
            };

            AdParameters.current = p;

            AdUtils.SetDebugAdsSettings();
        }

        public static bool IsTestMode()
        {
            return AdParameters.current.debugAdsEnabled;
        }

        // TIMEOUTS
        private IEnumerator SetConfigWhenReady()
        {
            // Polls once per frame. The downloader can also finish through its remote timeout,
            // which MarkSceneLoaded starts.
            while (!configHandler.downloader.IsFinished)
            {
                yield return null;
            }

            Logger.Log(LogTag, "Config is ready");

            configHandler.RefreshConfig();

            // The downloaded config replaces the values applied in Init, so the mediation source
            // used just below comes from the download.
            SetConfig(configHandler.downloader.currentConfig);
            RefreshSubConfig();

            // Runs once per Init, after the downloaded config has been applied.
            InitAdMediationSource();
        }

        /// <summary>
        /// Counts both timeouts down in unscaled time, so pausing with timeScale does not stall
        /// init. For example, with snrTimeout 5 and no interstitial loaded, the interstitial
        /// condition becomes true after about 5 real seconds. The loop ends on the first frame
        /// where both conditions hold.
        /// </summary>
        private IEnumerator UpdateTimeouts()
        {
            AdConfig config = configHandler.config;
            // Reads the config the handler holds when MarkSceneLoaded is called, not any config
            // applied later.
            snrTimeoutLeft = config.snrTimeout;

            if (isUsingCustomPrefs)
            {
                // Without custom prefs this countdown stays at 0. The first loop pass then drops
                // it below 0 unless prefsReady is already set, so the prefs condition is satisfied
                // one frame later.
                customPrefsTimeoutLeft = config.customPrefsTimeout;
            }

            bool keepLooping = false;
            do
            {
                keepLooping = false;

                // snr
                if (!IsInitialInterstitialCachedOrTimedOut())
                {
                    snrTimeoutLeft -= Time.unscaledDeltaTime;
                    keepLooping = true;
                }

                // customPrefs
                if (!ArePrefsReadyOrTimedOut())
                {
                    customPrefsTimeoutLeft -= Time.unscaledDeltaTime;
                    keepLooping = true;
                }

                // Yielding after each pass lets the next frame's delta time be subtracted.
                yield return null;
            } while (keepLooping);
        }

        /// <summary>
        /// Starts the remote download timeout and the init countdowns. It needs configHandler, so
        /// it must come after Init, and each call starts another countdown coroutine.
        /// </summary>
        public void MarkSceneLoaded()
        {
            configHandler.firstSceneLoaded = true;
            configHandler.downloader.StartRemoteTimeout();
            StartCoroutine(UpdateTimeouts());
        }

        /// <summary>
        /// Makes the in-game interstitial the main one once the loading phase is over. It requests
        /// one immediately unless one is loaded, requests are not allowed yet, or a delayed retry
        /// is already scheduled.
        /// </summary>
        public void MarkLoaderFinished()
        {
            if (adSetterInitialized)
            {
                adSetter.SwitchMainInterstitialToIngame();

                // The IsInvoking check prevents a duplicate request while a retry scheduled by a
                // failure or dismiss handler is still pending.
                if (IsReadyForRequests() && !adSetter.IsInterstitialLoaded() && !IsInvoking("EnqueueInterstitialRequest"))
                {
                    EnqueueInterstitialRequest();
                }
            }
        }

        /// <summary>
        /// Marks prefs ready in any mode, which also satisfies ArePrefsReadyOrTimedOut. Loading
        /// prefs and counting the session happen here only for custom prefs, since Init already did
        /// both otherwise.
        /// </summary>
        public void MarkCustomPrefsReady()
        {
            configHandler.prefsReady = true;

            if (isUsingCustomPrefs)
            {
                configHandler.LoadAdPrefs();
                configHandler.IncrementSessionCounter();
            }
        }

        /// <summary>
        /// True once any of these holds: the countdown has gone below 0, an interstitial is loaded,
        /// the config is downloaded and has no entry interstitial, or the backend has already
        /// switched to the in-game interstitial.
        /// </summary>
        private bool IsInitialInterstitialCachedOrTimedOut()
        {
            return snrTimeoutLeft < 0 ||
                   IsInterstitialReady() ||
                   (IsConfigReadyOrTimedOut() && !configHandler.IsEntryInterstitialEnabled()) ||
                   (adSetterInitialized && adSetter.IsIngameInterstitialMain());
        }

        private bool ArePrefsReadyOrTimedOut()
        {
            return customPrefsTimeoutLeft < 0 || configHandler.prefsReady;
        }

        /// <summary>
        /// Despite the name, this only asks the handler whether the config has been downloaded; the
        /// remote timeout is handled inside the downloader.
        /// </summary>
        private bool IsConfigReadyOrTimedOut()
        {
            return configHandler.IsConfigDownloaded();
        }

        /// <summary>
        /// Requires a ready config. If ads are disabled, nothing else is checked; otherwise the
        /// interstitial, prefs and download conditions must all hold, because &amp;&amp; binds
        /// tighter than ||.
        /// </summary>
        public bool IsInitFinished()
        {
            return configHandler.IsConfigReady() &&
                   (!AdsEnabled ||
                    IsInitialInterstitialCachedOrTimedOut() &&
                    ArePrefsReadyOrTimedOut() &&
                    IsConfigReadyOrTimedOut());
        }

        // custom sprefs
        public void SetCustomPrefsMethods(Action<string, string> saveMethod, Func<string, string> loadMethod)
        {
            // Stores the delegates only. They reach configHandler in Init, so this has to be
            // called before Init to take effect.
            isUsingCustomPrefs = true;
            customSaveDelegate = saveMethod;
            customLoadDelegate = loadMethod;
        }

        // trigger
        public void IncrementCountersForTrigger(string triggerName, int amount = 1)
        {
            // Forwards the trigger to the config handler; the handler's counters are what
            // CanShowIngameInterstitial checks for that trigger.
            configHandler.IncrementCountersForTrigger(triggerName, amount);
        }

        // config
        private void SetConfig(AdConfig config)
        {
            // Pushes three config values into AdHelper's static state. It runs twice, with the
            // local config and then the downloaded one, and the second call overrides the first.
            SetAppVersionNoAds(config);
            SetAdMediationSource(config.mediationSwitch);
            SetMaxAdContentRating(config.maxAdContentRating);
        }

        private void RefreshSubConfig()
        {
            // After the handler recalculates its sub-config, an in-game interstitial is requested
            // right away if one is now active, is the main slot, is not loaded, and requests are
            // allowed. During Init adSetterInitialized is still false, so this only fires on the
            // later call.
            configHandler.RefreshSubConfig();

            if (AdsEnabled && configHandler.AreAnyIngameInterstitialsActive() &&
                adSetterInitialized && adSetter.IsIngameInterstitialMain() && !adSetter.IsInterstitialLoaded() &&
                IsReadyForRequests())
            {
                EnqueueInterstitialRequest();
            }

            Logger.Log(LogTag, "Subconfig refresh finished");
        }

        /// <summary>
        /// In the editor a fixed locale is used; on devices it is read from LocaleGetter.
        /// </summary>
        private string GetCurrentLocale()
        {
            if (Application.isEditor)
            {
                return mockLocale;
            }
            else
            {
                return LocaleGetter.GetLocale();
            }
        }

        // INTERSTITIALS

        public bool CanShowEntryInterstitial()
        {
            // Each check short-circuits in order, so the config handler and the connection are
            // only consulted while ads are enabled.
            return AdsEnabled &&
                   configHandler.IsEntryInterstitialEnabled() &&
                   IsConnected() &&
                   IsInterstitialReady();
        }

        public bool TryShowEntryInterstitial()
        {
            if (!CanShowEntryInterstitial())
            {
                return false;
            }

            // Counters are reset before the show is requested. A show that later fails is reported
            // through InterstitialShowFailed, not through this return value.
            configHandler.ResetCountersOnEntryShow();
            ShowInterstitial();
            return true;
        }

        /// <summary>
        /// Adds the backend-initialized check and the handler's per-trigger rule to the entry
        /// interstitial checks.
        /// </summary>
        public bool CanShowInGameInterstitial(string trigger)
        {
            return AdsEnabled &&
                   adSetterInitialized &&
                   configHandler.CanShowIngameInterstitial(trigger) &&
                   IsConnected() &&
                   IsInterstitialReady();
        }

        /// <summary>
        /// Unlike TryShowEntryInterstitial, this shows first and then resets the in-game counters
        /// and records that an in-game interstitial has been shown.
        /// </summary>
        public bool ShowInGameInterstitial(string trigger)
        {
            if (CanShowInGameInterstitial(trigger))
            {
                ShowInterstitial();
                configHandler.ResetCountersOnIngameShow();
                configHandler.firstGameInterstitialShown = true;
                return true;
            }

            return false;
        }
        /// <summary>
        /// Same as ShowInGameInterstitial but skips the config handler's trigger rules; it still
        /// resets the in-game counters afterwards.
        /// </summary>
        protected bool ShowInGameInterstitialNoConfig()
        {
            if (AdsEnabled &&
                   adSetterInitialized &&
                   IsConnected() &&
                   IsInterstitialReady())
            {
                ShowInterstitial();
                configHandler.ResetCountersOnIngameShow();
                configHandler.firstGameInterstitialShown = true;
                return true;
            }

            return false;
        }

        // BANNER

        // create standard bottom center banner
        public void CreateStandardBanner()
        {
            // Returns at once; the banner is requested by a coroutine once the config and backend
            // are ready.
            Logger.Log(LogTag, "Createting standard banner at bottom center with ad unit id: " +
                bannerAdUnitId);

            StartCoroutine(CreateStandardBannerCor());
        }

        private IEnumerator CreateStandardBannerCor()
        {
            // Polls every frame. If the backend is never created, for example because the build
            // version disables ads, this keeps waiting.
            while (!IsConfigReadyOrTimedOut() || !adSetterInitialized)
            {
                yield return null;
            }

            RequestBanner();
        }

        /// <summary>
        /// AdsEnabled is false when AdHelper has flagged the current app version as having no ads,
        /// which InitAdMediationSource does for versions on the config list. Also the target of the
        /// delayed Invoke in BannerReceiveFailed, so its name must stay unchanged.
        /// </summary>
        private void RequestBanner()
        {
            if (AdsEnabled)
            {
                Logger.Log(LogTag, "Loading banner");
                adSetter.LoadBanner();
            }
            else
            {
                Logger.LogWarning(LogTag, "Ads disabled, ignoring banner load");
            }
        }

        /// <summary>
        /// Calls the backend directly, so it relies on adSetter having been created.
        /// </summary>
        public void DestroyBanner()
        {
            Logger.Log(LogTag, "Destroying banner");
            adSetter.DestroyBanner();
        }

        // ads enabled
        public virtual bool AdsEnabled { get { return AdHelper.currentAppVersionNoAds == false; } }

        // interstitial
        public bool IsInterstitialReady()
        {
            // Returns false instead of touching adSetter until the config is downloaded, the
            // backend exists and there is a connection.
            if (!IsConfigReadyOrTimedOut() || !adSetterInitialized || !IsConnected())
            {
                return false;
            }

            return adSetter.IsInterstitialLoaded();
        }

        /// <summary>
        /// The show request goes to the backend without checking whether an interstitial is loaded;
        /// callers in this class check IsInterstitialReady first.
        /// </summary>
        private bool ShowInterstitial()
        {
            if (!IsConnected())
            {
                Logger.Log(LogTag, "Show interstitial failed. No connection.");
                return false;
            }

            Logger.Log(LogTag, "Showing interstitial");
            adSetter.ShowInterstitial();
            return true;
        }

        // rewarded video

        protected void RequestRewardedVideo()
        {
            // Fetches directly instead of going through the request queue, so it is not
            // deduplicated against queued rewarded requests.
            Logger.Log(LogTag, "Requesting rewarded video, adUnitId: " + AdParameters.current.rewardedVideoAdUnitId);

            adSetter.FetchRewardedVideo();
        }

        // for cases when video is used as interstitial (probably temporary solution)

        protected void RequestInterstitialVideo()
        {
            // Also bypasses the queue. It logs the in-game interstitial id, while the backend
            // fetches its current main interstitial.
            Logger.Log(LogTag, "Requesting interstitial video, adUnitId: " + AdParameters.current.ingameInterstitialAdUnitId);

            adSetter.FetchInterstitial();
        }

        /// <summary>
        /// Virtual so subclasses can change readiness; the base version uses the same guards as
        /// IsInterstitialReady.
        /// </summary>
        public virtual bool IsRewardedVideoReady()
        {
            if (!IsConfigReadyOrTimedOut() || !adSetterInitialized || !IsConnected())
            {
                return false;
            }

            return adSetter.IsRewardedVideoLoaded();
        }

        /// <summary>
        /// Does not check IsRewardedVideoReady or adSetterInitialized itself. The handler's
        /// counters are decremented as soon as the show is requested.
        /// </summary>
        public virtual void ShowRewardedVideo()
        {
            if (!IsConnected())
            {
                Logger.Log(LogTag, "Show rewarded video failed. No connection.");
                return;
            }

            Logger.Log(LogTag, "Showing rewarded video, adUnitId: " + AdParameters.current.rewardedVideoAdUnitId);
            adSetter.ShowRewardedVideo();
            configHandler.DecrementCountersOnVideoShow();
        }

        // connection state
        public static bool IsConnected()
        {
            // Static, so it can be called without creating the singleton.
            return AdHelper.IsConnected();
        }

        // BANNER
        private void BannerReceived()
        {
            Logger.Log(LogTag, "Banner received, adUnitId: " + bannerAdUnitId);

            if (BannerReceivedEvent != null)
            {
                BannerReceivedEvent();
            }
        }

        private void BannerReceiveFailed()
        {
            Logger.Log(LogTag, "Banner receive failed, adUnitId: " + bannerAdUnitId);

            // Schedules RequestBanner by name after secondsToRequestBannerOnFail, at most one
            // pending at a time.
            if (!IsInvoking("RequestBanner"))
            {
                Invoke("RequestBanner", secondsToRequestBannerOnFail);
            }

            if (BannerReceiveFailedEvent != null)
            {
                BannerReceiveFailedEvent();
            }
        }

        private void BannerClicked()
        {
            Logger.Log(LogTag, "Banner clicked");

            if (BannerClickedEvent != null)
            {
                BannerClickedEvent();
            }
        }

        private void BannerCollapsed()
        {
            Logger.Log(LogTag, "Banner collapsed");

            if (BannerCollapsedEvent != null)
            {
                BannerCollapsedEvent();
            }
        }

        // INTERSTITIAL
        private void InterstitialReceived()
        {
            Logger.Log(LogTag, "Interstitial Ad received");

            if (InterstitialReceivedEvent != null)
            {
                InterstitialReceivedEvent();
            }
        }

        private void InterstitialReceiveFailed()
        {
            Logger.LogWarning(LogTag, "Interstitial Ad receive failed");

            // No IsInvoking guard here. Extra retries are absorbed by EnqueueAdRequest, which
            // ignores a type that is already queued.
            Invoke("EnqueueInterstitialRequest", secondsToRequestInterstitialOnFail);

            // After any interstitial load failure the backend falls back to the in-game
            // interstitial, so the retry fetches that one.
            adSetter.SwitchMainInterstitialToIngame();

            if (InterstitialReceiveFailedEvent != null)
            {
                InterstitialReceiveFailedEvent();
            }
        }

        private void InterstitialShown()
        {
            Logger.Log(LogTag, "Interstitial shown");

            if (InterstitialShownEvent != null)
            {
                InterstitialShownEvent();
            }
        }

        /// <summary>
        /// A failed show schedules a fresh fetch after the failure delay.
        /// </summary>
        private void InterstitialShowFailed()
        {
            Logger.Log(LogTag, "Interstitial show failed");

            Invoke("EnqueueInterstitialRequest", secondsToRequestInterstitialOnFail);

            if (InterstitialShowFailedEvent != null)
            {
                InterstitialShowFailedEvent();
            }
        }

        private void InterstitialDismissed()
        {
            Logger.Log(LogTag, "Interstitial Ad closed");

            // The switch comes before the re-request, so the fetch scheduled 2 seconds later
            // targets the in-game interstitial.
            adSetter.SwitchMainInterstitialToIngame();
            Invoke("EnqueueInterstitialRequest", secondsToRequestInterstitialOnSuccess);

            if (InterstitialDismissedEvent != null)
            {
                InterstitialDismissedEvent();
            }
        }

        private void InterstitialClicked()
        {
            Logger.Log(LogTag, "Interstitial clicked");

            if (InterstitialClickedEvent != null)
            {
                InterstitialClickedEvent();
            }
        }

        // REWARDED
        private void RewardedVideoReceived()
        {
            Logger.Log(LogTag, "Rewarded video received, adUnitId: " + AdParameters.current.rewardedVideoAdUnitId);

            if (RewardedVideoReceivedEvent != null)
            {
                RewardedVideoReceivedEvent();
            }
        }

        private void RewardedVideoReceiveFailed()
        {
            Logger.Log(LogTag, "Rewarded video receive failed, adUnitId: " + AdParameters.current.rewardedVideoAdUnitId);

            // Rewarded failures and closes re-enqueue through EnqueueRewardedRequest by name,
            // after 10 or 2 seconds.
            Invoke("EnqueueRewardedRequest", secondsToRequestVideoAdOnFail);

            if (RewardedVideoReceiveFailedEvent != null)
            {
                RewardedVideoReceiveFailedEvent();
            }
        }

        /// <summary>
        /// Closing the video triggers a reload with the short success delay, so another rewarded
        /// video is usually fetched soon after each one is watched.
        /// </summary>
        private void RewardedVideoDismissed()
        {
            Logger.Log(LogTag, "Rewarded video closed, adUnitId: " + AdParameters.current.rewardedVideoAdUnitId);

            Invoke("EnqueueRewardedRequest", secondsToRequestVideoAdOnSuccess);

            if (RewardedVideoDismissedEvent != null)
            {
                RewardedVideoDismissedEvent();
            }
        }

        private void RewardedVideoShown()
        {
            Logger.Log(LogTag, "Rewarded video finished with success, adUnitId: " + AdParameters.current.rewardedVideoAdUnitId);

            if (RewardedVideoShownEvent != null)
            {
                RewardedVideoShownEvent();
            }
        }

        /// <summary>
        /// A failed rewarded show schedules a reload with the failure delay and raises
        /// RewardedVideoFailedToPlayEvent.
        /// </summary>
        private void RewardedVideoShowFailed()
        {
            Logger.Log(LogTag, "Video Interstitial show failed, adUnitId: ");

            Invoke("EnqueueRewardedRequest", secondsToRequestVideoAdOnFail);

            if (RewardedVideoFailedToPlayEvent != null)
            {
                RewardedVideoFailedToPlayEvent();
            }
        }

        private void RewardedVideoReceivedReward()
        {
            Logger.Log(LogTag, "Rewarded video received reward");

            if (RewardedVideoReceivedRewardEvent != null)
            {
                RewardedVideoReceivedRewardEvent();
            }
        }

        private void RewardedVideoReceiveRewardFailed()
        {
            Logger.Log(LogTag, "Rewarded video receive reward failed");

            if (RewardedVideoReceiveRewardFailedEvent != null)
            {
                RewardedVideoReceiveRewardFailedEvent();
            }
        }

        private void RewardedVideoLeavingApp()
        {
            Logger.Log(LogTag, "Rewarded video leaving app, adUnitId: ");

            if (RewardedVideoLeavingAppEvent != null)
            {
                RewardedVideoLeavingAppEvent();
            }
        }

        private void RewardedVideoClicked()
        {
            Logger.Log(LogTag, "Rewarded video clicked ");

            if (RewardedVideoClickedEvent != null)
            {
                RewardedVideoClickedEvent();
            }
        }

        /// <summary>
        /// Builds a multi-line status text in sections separated by dash lines: config and
        /// downloader, mediation and content settings, timeouts and flags, handler state, backend
        /// state, and the request queue.
        /// </summary>
        public string GetDebugString()
        {
            AdConfig config = configHandler.config;
            string outString = string.Empty;
            outString += "\nConfig valid: " + (config != null);
            // The downloader is tested with Unity's object truthiness, so a missing or destroyed
            // downloader prints a dash.
            outString += "\n-------------\nDownloader info:" +
                (configHandler.downloader ? configHandler.downloader.GetDebugString(false) : "-");
            outString += "\nDevice locale: " + configHandler.currentLocale;
            outString += "\n-------------\n";

            if (config != null)
            {
                outString += "Config ad source: " + config.mediationSwitch;
                outString += "\nConfig appVersionNoAds: ";
                foreach (var i in config.appVersionNoAds)
                {
                    outString += i + ", ";
                }
                outString += "\nAd Content Filtering: " + config.maxAdContentRating;
                outString += "\n-------------\n";
            }

            // R, S and P are the remote, initial interstitial and custom prefs countdowns.
            // Negative values mean that timeout has expired.
            outString += "Timeouts: R" + configHandler.downloader.RemoteTimeoutLeft + " | S" + snrTimeoutLeft + " | P" + customPrefsTimeoutLeft;
            outString += "\nVersion blacklisted: " + AdHelper.currentAppVersionNoAds;
            outString += "\nAds enabled: " + AdsEnabled;
            outString += "\nUses mock ads: " + (adSetter is MockAdSetter);
            outString += "\nRequesting ready: " + isRequestingReady +
            " | Delayed: " + AdParameters.current.delayInitialRequests;
            outString += "\n-------------\n";

            outString += configHandler.GetDebugString();
            outString += "\n-------------\n";

            if (adSetterInitialized)
            {
                outString += adSetter.GetDebugString();
            }
            outString += "\n-------------\n";

            outString += "Request queue:";
            if (adRequestQueue.Count > 0)
            {
                // While the queue coroutine is working, its current item is still at index 0, so
                // it is printed as Working and the listing of queued items starts at index 1.
                int i = 0;
                if (requestingAds)
                {
                    i = 1;
                    outString += "Working (" + adRequestQueue[0] + ") | ";
                }

                outString += "Queued: ";
                for (; i < adRequestQueue.Count; i++)
                {
                    outString += adRequestQueue[i] + ", ";
                }
            }
            else
            {
                outString += "-";
            }

            return outString;
        }

        /// <summary>
        /// Matches the two known source names case-insensitively. Any other string leaves
        /// AdHelper.MediationSrc at its previous value.
        /// </summary>
        private void SetAdMediationSource(string rawConfigMedSrc)
        {
            if (rawConfigMedSrc.Equals("admob", StringComparison.OrdinalIgnoreCase))
            {
                AdHelper.MediationSrc = AdHelper.MediationSource.adMob;
            }
            else if (rawConfigMedSrc.Equals("heyzap", StringComparison.OrdinalIgnoreCase))
            {
                AdHelper.MediationSrc = AdHelper.MediationSource.heyzap;
            }

            Logger.Log(LogTag, "SetAdMediationSource, current med src: " + AdHelper.MediationSrc);
        }

        private void SetMaxAdContentRating(string rawMaxAdContentRating)
        {
            // A missing rating means no content filtering. An unrecognized non-empty value leaves
            // the previous setting in place.
            if (string.IsNullOrEmpty(rawMaxAdContentRating))
            {
                AdHelper.AdContentFilteringVal = AdHelper.AdContentFiltering.None;
                return;
            }

            if (rawMaxAdContentRating.Equals("G", StringComparison.OrdinalIgnoreCase))
            {
                AdHelper.AdContentFilteringVal = AdHelper.AdContentFiltering.G;
            }
            else if (rawMaxAdContentRating.Equals("PG", StringComparison.OrdinalIgnoreCase))
            {
                AdHelper.AdContentFilteringVal = AdHelper.AdContentFiltering.PG;
            }
            else if (rawMaxAdContentRating.Equals("T", StringComparison.OrdinalIgnoreCase))
            {
                AdHelper.AdContentFilteringVal = AdHelper.AdContentFiltering.T;
            }
            else if (rawMaxAdContentRating.Equals("MA", StringComparison.OrdinalIgnoreCase))
            {
                AdHelper.AdContentFilteringVal = AdHelper.AdContentFiltering.MA;
            }

            Logger.Log(LogTag, "SetMaxAdContentRating, current val: " + AdHelper.AdContentFilteringVal);
        }

        /// <summary>
        /// Stores the list of bundle version codes for which ads are turned off;
        /// InitAdMediationSource checks the running version against it.
        /// </summary>
        private void SetAppVersionNoAds(AdConfig config)
        {
            AdHelper.AppVersionNoAds = config.appVersionNoAds;
        }

        /// <summary>
        /// Picks the backend for the current mediation source, wires the listener, initializes the
        /// backend and then issues the first requests unless they are delayed. If the version is on
        /// the no-ads list, it returns early, so adSetterInitialized stays false.
        /// </summary>
        private void InitAdMediationSource()
        {
            Logger.Log(LogTag, "InitAdMediationSource, med src: " + AdHelper.MediationSrc);

            AdUtils.SetLogSettings();

            int versionCode = VersionChecker.GetBundleVersionCode();

            // For example, if the config lists 41 and 42 and this build's bundle version code is
            // 42, ads are disabled for this run.
            if (ArrayContains(AdHelper.AppVersionNoAds, versionCode))
            {
                Logger.Log(LogTag, "bundleVersionCode is blacklisted, disabling ad system.");
                // version number disables ad system
                AdHelper.currentAppVersionNoAds = true;
                // Setting this flag makes AdsEnabled false everywhere, without creating a backend
                // or listener.
                return;
            }

            // create an event listener
            AdsListener listener = gameObject.AddComponent<AdsListener>();

            Logger.Log(LogTag, "bundleVersionCode is not blacklisted, enabling ad system.");

            // Mock AdSetter
            if (Application.isEditor)
            {
                // In the editor the mock backend is always used, whatever the configured source.
                Logger.Log(LogTag, "Enabling mock ad setter");
                var mockSetter = new MockAdSetter();
                mockSetter.SetParent(gameObject);

                adSetter = mockSetter;
            }
            else if (AdHelper.MediationSrc == AdHelper.MediationSource.heyzap)
            {
                // The heyzap backend is loaded by type name through ModuleManager, so it only
                // exists if that module is in the project.
                bool heyzapAdded = ModuleManager.InitModule("MIVEFEN.Ads.Internal.HeyzapManager");

                if (heyzapAdded)
                {
                    adSetter = ModuleManager.GetModuleIAdSetter();
                }
                else
                {
                    Logger.LogError(LogTag,
                        "Mediation source is set to heyzap, but there's no module imported, falling back to admob");
                    // Switches the source and runs the whole setup again, which then takes the
                    // other backend branch.
                    SetAdMediationSource("admob");
                    InitAdMediationSource();
                    return;
                }
            }
            else if (AdHelper.MediationSrc == AdHelper.MediationSource.adMob)
            {
                adSetter = new AdMobAdSetter();
            }

            // init listener - must be done after
            listener.Init();
            ListenForEvents();

            // The backend gets the phone banner id even on tablets; bannerAdUnitId is not passed.
            adSetter.Init(AdParameters.current.appId, AdParameters.current.entryInterstitialAdUnitId,
                AdParameters.current.ingameInterstitialAdUnitId, AdParameters.current.rewardedVideoAdUnitId,
                AdParameters.current.phoneBannerAdUnitId);

            // If the config has no entry interstitial, the backend starts with the in-game
            // interstitial as its main one.
            if (!configHandler.IsEntryInterstitialEnabled())
            {
                adSetter.SwitchMainInterstitialToIngame();
            }

            // Set only after the backend is initialized, so the guarded readiness checks never
            // reach a half-set backend.
            adSetterInitialized = true;

            // Requests start now unless they are delayed. A StartDelayedRequests call made before
            // this point counts as the go-ahead.
            if (!AdParameters.current.delayInitialRequests ||
                triedDelayedRequestsWithNoSetter)
            {
                RequestInitialAds();
            }
        }

        /// <summary>
        /// Marks requests as allowed, then queues the first ads. Because the queue runs items one
        /// by one, this order decides what is fetched first.
        /// </summary>
        private void RequestInitialAds()
        {
            isRequestingReady = true;

            Logger.Log(LogTag, "Requesting initial ads");

            // The entry interstitial goes first so it has the best chance of loading before the
            // initial countdown ends.
            if (configHandler.IsEntryInterstitialEnabled())
            {
                EnqueueAdRequest(RequestType.Interstitial);
            }

            EnqueueAdRequest(RequestType.Rewarded);

            // Without an entry interstitial, an in-game interstitial is queued after the rewarded
            // video, but only if one is active.
            if (!configHandler.IsEntryInterstitialEnabled() && configHandler.AreAnyIngameInterstitialsActive())
            {
                EnqueueAdRequest(RequestType.Interstitial);
            }
        }

        /// <summary>
        /// True when the backend exists and requests are either not delayed or already started.
        /// </summary>
        public bool IsReadyForRequests()
        {
            return adSetterInitialized &&
                   (!AdParameters.current.delayInitialRequests ||
                      isRequestingReady);
        }

        /// <summary>
        /// A call before the backend exists is remembered for InitAdMediationSource. A call when
        /// delaying is off only logs a warning, since requests already started.
        /// </summary>
        public void StartDelayedRequests()
        {
            if (!adSetterInitialized)
            {
                Logger.Log(LogTag, "Trying to start delayed requests but adSetter isnt initialized");
                triedDelayedRequestsWithNoSetter = true;
            }
            else if (!AdParameters.current.delayInitialRequests)
            {
                Logger.LogWarning(LogTag, "Trying to start delayed requests, but they arent set");
            }
            else
            {
                RequestInitialAds();
            }
        }

        // queued requests
        private void EnqueueInterstitialRequest()
        {
            EnqueueAdRequest(RequestType.Interstitial);
        }

        private void EnqueueRewardedRequest()
        {
            EnqueueAdRequest(RequestType.Rewarded);
        }

        /// <summary>
        /// Adds the request type at the back unless that type is already waiting or in progress. A
        /// new coroutine starts only when none is running.
        /// </summary>
        private void EnqueueAdRequest(RequestType reqType)
        {
            // The item being worked on stays in the list until its wait ends, so Contains also
            // blocks a duplicate of an in-flight request.
            if (!adRequestQueue.Contains(reqType))
            {
                Logger.Log(LogTag, "Ad request added to queue: " + reqType);
                adRequestQueue.Add(reqType);

                if (!requestingAds)
                {
                    StartCoroutine(AdRequestQueueCoro());
                }
            }
            else
            {
                Logger.LogWarning(LogTag, "Ad request queue already contains: " + reqType);
            }
        }

        /// <summary>
        /// Processes the head item, waits for it to load or time out, removes it and pauses before
        /// the next. For example, an interstitial and a rewarded request queued in the same frame
        /// are handled in that order, with the rewarded fetch starting at least 1 second after the
        /// interstitial one ends.
        /// </summary>
        private IEnumerator AdRequestQueueCoro()
        {
            requestingAds = true;

            // Waits one frame before the first fetch, so requests queued in the same frame are
            // already in the list when processing begins.
            yield return null;

            while (adRequestQueue.Count > 0)
            {
                float timeout = secondsForRequestTimeout;
                RequestType reqType = adRequestQueue[0];
                Action fetchDelegate = null;
                Func<bool> loadCheckDelegate = null;

                switch (reqType)
                {
                    case RequestType.Interstitial:
                        fetchDelegate = adSetter.FetchInterstitial;
                        loadCheckDelegate = adSetter.IsInterstitialLoaded;
                        break;
                    case RequestType.Rewarded:
                        fetchDelegate = adSetter.FetchRewardedVideo;
                        loadCheckDelegate = adSetter.IsRewardedVideoLoaded;
                        break;
                    default:
                        Logger.LogError(LogTag, "Unsupported ad request type: " + reqType);
                        break;
                }

                if (fetchDelegate != null)
                {
                    Logger.Log(LogTag, "Requesting ad: " + reqType);
                    fetchDelegate();

                    // The wait uses unscaled time and ends early as soon as the backend reports
                    // the ad loaded. A timeout does not cancel the fetch; the queue just moves on.
                    while (timeout > 0 && !loadCheckDelegate())
                    {
                        timeout -= Time.unscaledDeltaTime;
                        yield return null;
                    }

                    Logger.Log(LogTag, "Finished ad request: " + reqType +
                    ", timeout left: " + timeout);
                }

                // The head is removed only after its wait, which keeps the dedupe check and the
                // debug output accurate.
                adRequestQueue.RemoveAt(0);

                // Real-time pause, so a timeScale of 0 does not stop the queue.
                yield return new WaitForSecondsRealtime(secondsBetweenQueuedRequests);
            }

            // Cleared only when the list is empty. The next EnqueueAdRequest then starts a new
            // coroutine.
            requestingAds = false;
        }

        protected int GetCounterValue(string name)
        {
            return configHandler.GetCounterValue(name);
        }

        /// <summary>
        /// Routes Unity's destroy callback to a virtual method, so subclasses can add cleanup.
        /// </summary>
        void OnDestroy()
        {
            OnDestroyInternal();
        }

        protected virtual void OnDestroyInternal()
        {
            // Static and never reset, so once any manager of this type is destroyed, Instance will
            // not create another.
            applicationIsQuitting = true;
        }

        /// <summary>
        /// Uses Array.IndexOf, which returns -1 when the element is absent.
        /// </summary>
        private bool ArrayContains<T1>(T1[] array, T1 element)
        {
            return Array.IndexOf(array, element) != -1;
        }
    }
}
