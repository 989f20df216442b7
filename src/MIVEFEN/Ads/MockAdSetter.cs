/*
 * Simulates an ad network behind the IAdSetter interface. MockAdLoader answers each request after
 * a fixed delay with a configurable result, and MockAdSetter records per-slot loaded flags and
 * forwards outcomes to the AdsListener on its parent. Showing spawns a MockAd, whose button press
 * comes back through AdClosed to clear flags and raise reward and dismiss events. SetParent must
 * run before any fetch, and the entry interstitial is the main one until
 * SwitchMainInterstitialToIngame is called.
 */
using MIVEFEN.Ads;
using MIVEFEN.Ads.Internal;
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;
using Logger = MIVEFEN.Ads.Internal.Logger;

namespace MIVEFEN.Ads {
    public class MockAdLoader : MonoBehaviour {
        List<string> requestedAds = new List<string>();
        public float mockAdLoadDelay = 3;
        public bool mockAdRequestResult = true;

        bool IsWaitingForAd(string id) {
            return requestedAds.Contains(id);
        }

        public void RequestAd(string id, Action<string, bool> callback) {
            StartCoroutine(FetchAd(id, callback));
        }

        IEnumerator FetchAd(string id, Action<string, bool> callback) {
            // A second request for an id that is still pending ends here without calling its
            // callback; the first request's callback still fires.
            if (IsWaitingForAd(id)) {
                Logger.LogWarning(GetTag(), "Already waiting for mock interstitial (" + id + "), ignoring request");
                yield break;
            }
            requestedAds.Add(id);

            // Counts down in unscaled time, so pausing with Time.timeScale = 0 does not stall the
            // load. With the default 3 seconds at 60 fps this is about 180 frames.
            float delay = mockAdLoadDelay;
            while (delay > 0) {
                delay -= Time.unscaledDeltaTime;
                yield return null;
            }

            requestedAds.Remove(id);

            if (mockAdRequestResult)
                callback(id, true);
            else
                callback(id, false);
        }

        string GetTag() {
            return "[" + typeof(MockAdLoader).Name + "]";
        }
    }

    public class MockAdSetter : IAdSetter{
        const string LogTag = "[MockAdSetter] ";
        MockAdLoader adLoader;
        AdsListener listener;

        string entryId;
        bool entryLoaded;

        string ingameId;
        bool ingameLoaded;

        string rewardedId;
        bool rewardedLoaded;

        bool isEntryMain = true;

        /// <summary>
        /// The parent must already carry an AdsListener. The loader lives on a new child object, so
        /// it and its coroutines are destroyed along with the parent.
        /// </summary>
        public void SetParent(GameObject go) {
            listener = go.GetComponent<AdsListener>();
            GameObject mockAdLoaderGo = new GameObject(typeof(MockAdLoader).Name);
            mockAdLoaderGo.transform.parent = go.transform;
            adLoader = mockAdLoaderGo.AddComponent<MockAdLoader>();
        }

        public void Init(string appId = null, string entryInterstitialAdUnitId = null, string ingameInterstitialAdUnitId = null, string rewardedVideoAdUnitId = null, string bannerAdUnitId = null) {
            entryId = entryInterstitialAdUnitId;
            ingameId = ingameInterstitialAdUnitId;
            rewardedId = rewardedVideoAdUnitId;
        }

        public void LoadBanner() {
            Logger.LogWarning(LogTag, "Mock banners arent supported");
        }

        public void HideBanner() {
            Logger.LogWarning(LogTag, "Mock banners arent supported");
        }

        public void DestroyBanner() {
            Logger.LogWarning(LogTag, "Mock banners arent supported");
        }
        
        bool IsEntryMain() {
            return isEntryMain;
        }

        public void FetchInterstitial() {
            var selectedId = IsEntryMain() ? entryId : ingameId;
            adLoader.RequestAd(selectedId, InterstitialFetchFinished);
        }

        /// <summary>
        /// The id picks which flag to update. If the entry and ingame ids are equal, only the entry
        /// flag changes; an unknown id updates neither flag but still raises an event.
        /// </summary>
        void InterstitialFetchFinished(string id, bool result) {
            if (id == entryId) {
                entryLoaded = result;
            }
            else if (id == ingameId) {
                ingameLoaded = result;
            }
            if (result) {
                listener.OnInterstitialReceived();
            }
            else {
                listener.OnInterstitialReceiveFailed();
            }
        }

        /// <summary>
        /// Does nothing and raises no event when the main slot is not loaded.
        /// </summary>
        public void ShowInterstitial() {
            if (IsEntryMain()) {
                if (entryLoaded) {
                    ShowAd(entryId, false);
                }
            }
            else {
                if (ingameLoaded) {
                    ShowAd(ingameId, false);
                }
            }
        }

        /// <summary>
        /// Reports the main slot only, so a loaded slot that is not main counts as not loaded.
        /// </summary>
        public bool IsInterstitialLoaded() {
            return IsEntryMain() ? entryLoaded : ingameLoaded;
        }

        /// <summary>
        /// One-way: nothing here sets the entry slot back as main.
        /// </summary>
        public void SwitchMainInterstitialToIngame() {
            isEntryMain = false;
        }

        public bool IsIngameInterstitialMain() {
            return isEntryMain == false;
        }

        public void FetchRewardedVideo() {
            adLoader.RequestAd(rewardedId, RewardedFetchFinished);
        }

        void RewardedFetchFinished(string id, bool result) {
            rewardedLoaded = result;
            
            if (result) {
                listener.OnRewardedVideoReceived();
            } else {
                listener.OnRewardedVideoReceiveFailed();
            }
        }

        public void ShowRewardedVideo() {
            if (rewardedLoaded) {
                ShowAd(rewardedId, true);
            }
        }

        public bool IsRewardedVideoLoaded() {
            return rewardedLoaded;
        }

        public string GetDebugString() {
            return "Cached:\n" + 
                " \\- " + (isEntryMain ? "[Main] " : string.Empty) + "Entry: " + entryLoaded + "\n" + 
                " \\- " + (!isEntryMain ? "[Main] " : string.Empty) + "Ingame: " + ingameLoaded + "\n" + 
                " \\- Rewarded: " + rewardedLoaded;
        }

        /// <summary>
        /// Any id other than rewardedId is treated as an interstitial and clears both interstitial
        /// flags. For a rewarded ad, the reward outcome is raised before the dismissal.
        /// </summary>
        public void AdClosed(string id, bool result) {
            if (id == rewardedId) {
                rewardedLoaded = false;
                if (result == true)
                    listener.OnRewardedVideoReceivedReward();
                else
                    listener.OnRewardedVideoFailedReceiveReward();
                listener.OnRewardedVideoDismissed();
            }
            else {
                entryLoaded = false;
                ingameLoaded = false;
                listener.OnInterstitialDismissed();
            }

        }

        void ShowAd(string id, bool isRewarded) {
            var go = new GameObject("MockAd");
            // Kept across scene loads; the MockAd destroys this object itself when a button is
            // pressed.
            GameObject.DontDestroyOnLoad(go);
            var mockAd = go.AddComponent<MockAd>();
            mockAd.adId = id;
            mockAd.isRewarded = isRewarded;
            mockAd.setter = this;
        }

    }
}
