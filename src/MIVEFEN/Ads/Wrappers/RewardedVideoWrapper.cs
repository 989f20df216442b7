/*
 * Wraps the Google Mobile Ads rewarded video singleton for one ad unit id and turns its callbacks
 * into queued calls of this class's events. The SDK callbacks only set fields or enqueue closures
 * on the queue given to Create, which its owner drains. Update, called every frame by the owner,
 * pairs the reward and close callbacks and enqueues one AdClosedEvent saying whether a reward
 * came.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using MIVEFEN.Networking;

namespace MIVEFEN.Ads.Wrappers {
    public class RewardedVideoWrapper {
        public RewardBasedVideoAd placement;

        public event Action<string> AdLoadSuccessEvent;
        public event Action<string, string> AdLoadFailEvent;
        public event Action<string> AdWillPlayEvent;
        public event Action<string, bool> AdClosedEvent;

    
        public string id;
        bool initialized;
        bool hasRewarded;

        public bool IsInitialized() {
            return initialized;
        }

        bool waitingForEvents;
        int waitedFrames;
        bool receivedRewardEvent;
        bool receivedClosedEvent;
        const int FramesToWaitForEvents = 6;

        public void Create(string id, IBlockingQueue<Action> pendingActionQueue) {
            // Repeat calls are ignored, so handlers are attached to the singleton only once per
            // wrapper, and the first id and queue stay in place.
            if (initialized == false) {

                this.id = id;

                placement = RewardBasedVideoAd.Instance;
                placement.OnAdLoaded += this.OnAdLoaded;
                placement.OnAdFailedToLoad += this.OnAdFailedToLoad;
                placement.OnAdOpening += this.OnAdOpening;
                placement.OnAdClosed += this.OnAdClosed;
                placement.OnAdRewarded += this.OnAdRewarded;

                this.pendingActionQueue = pendingActionQueue;
                initialized = true;
            }
        }

        bool isLoading;

        public bool IsLoading() {
            if (initialized == false)
                return false;
            return isLoading;
        }

        public bool IsLoaded() {
            if (initialized == false)
                return false;
            return placement.IsLoaded();
        }

        public void Load() {
            if (initialized) {
                // isLoading is cleared only by the loaded or failed callbacks, so a second Load
                // while a request is in flight does nothing.
                if (IsLoaded() == false && IsLoading() == false) {
                    isLoading = true;
                    AdRequest.Builder adBuilder = new AdRequest.Builder();
                    if (AdHelper.testModeEnabled == true) {
                        foreach (String testDevice in AdHelper.testDevices) {
                            adBuilder.AddTestDevice(testDevice);
                        }
                    }
                    AdRequest request = adBuilder.Build();
                    placement.LoadAd(request, id);
                }
            }
        }

        public bool TryShow() {
            if (IsLoaded()) {
                // Reset before Show so flags left from the previous showing cannot end the wait
                // early.
                hasRewarded = false;
                receivedRewardEvent = false;
                receivedClosedEvent = false;
                waitingForEvents = true;
                waitedFrames = 0;
                placement.Show();
                return true;
            }

            return false;
        }

        private void OnAdRewarded(object sender, Reward e) {
            hasRewarded = true;
            receivedRewardEvent = true;
        }

        private void OnAdClosed(object sender, EventArgs e) {
            receivedClosedEvent = true;
        }

        public void Update() {
            if (waitingForEvents == false) {
                return;
            }
            if (receivedClosedEvent || receivedRewardEvent) {
                waitedFrames++;
                // Waits for both callbacks, or for more than six Update calls after the first one.
                // Example: the close arrives with no reward, and the seventh Update then reports
                // false; if the reward follows two frames later instead, the next Update reports
                // true at once.
                if (waitedFrames > FramesToWaitForEvents || (receivedClosedEvent && receivedRewardEvent)) {
                    waitingForEvents = false;

                    if (AdClosedEvent != null)
                    {
                        // Copied so the queued closure carries this showing's result even if
                        // TryShow resets the field before the queue is drained.
                        bool hasRewardedTmp = hasRewarded;
                        pendingActionQueue.Enqueue(() => AdClosedEvent.Invoke(id, hasRewardedTmp));
                    } 
                }
            }
        }

        private void OnAdOpening(object sender, EventArgs e) {
            if (AdWillPlayEvent != null)
            {
                pendingActionQueue.Enqueue(() => AdWillPlayEvent.Invoke(id));
            }
        }

        private void OnAdLoaded(object sender, EventArgs e) {
            isLoading = false;
            if (AdLoadSuccessEvent != null)
            {
                pendingActionQueue.Enqueue(() => AdLoadSuccessEvent.Invoke(id));
            }
        }

        private void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e) {
            isLoading = false;
            if (AdLoadFailEvent != null)
            {
                // Read now so the closure holds only the string; "nullmessage" is used when the
                // arguments are null.
                string msg = e != null ? e.Message : "nullmessage";
                pendingActionQueue.Enqueue(() => AdLoadFailEvent.Invoke(id, msg));
            }
        }
        IBlockingQueue<Action> pendingActionQueue;

        public string GetDebugInfo() {
            return "Waited: " + waitedFrames + "/" + FramesToWaitForEvents;
        }
    }
}
