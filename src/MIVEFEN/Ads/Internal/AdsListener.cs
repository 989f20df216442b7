/*
 * Turns callbacks from whichever mediation SDK AdHelper.MediationSrc selects into one set of
 * static events that game code subscribes to. Init wires each source callback to a matching
 * instance method here: Heyzap by event name through ModuleManager.HookUpDelegate, and AdMob by
 * direct += on AdMobBase<AdMobManager>. Each instance method then raises its static event through
 * TryLaunchAction, so subscribers stay the same whichever source is active. Init must run before
 * source callbacks can reach these events.
 */
using System;
using UnityEngine;
using MIVEFEN.Ads.Internal;

namespace MIVEFEN.Ads.Internal {

    public class AdsListener : MonoBehaviour
    {
        /// <summary>
        /// Static, so subscribers need no reference to the listener component, and they stay
        /// subscribed until they remove themselves with -=.
        /// </summary>
        public static event Action onInterstitialReceivedEvent;
        public static event Action onInterstitialReceiveFailedEvent;
        public static event Action onInterstitialDismissedEvent;
        public static event Action onInterstitialShownEvent;
        public static event Action onInterstitialShowFailedEvent;
        public static event Action onInterstitialClickedEvent;

        public static event Action onRewardedVideoReceivedEvent;
        public static event Action onRewardedVideoReceiveFailedEvent;
        public static event Action onRewardedVideoShownEvent;
        public static event Action onRewardedVideoShowFailedEvent;
        public static event Action onRewardedVideoReceivedRewardEvent;
        public static event Action onRewardedVideoFailedReceiveRewardEvent;
        public static event Action onRewardedVideoDismissedEvent;
        public static event Action onRewardedVideoLeavingApplicationEvent;
        public static event Action onRewardedVideoClickedEvent;

        public static event Action onBannerReceivedEvent;
        public static event Action onBannerHideEvent;
        public static event Action onBannerReceiveFailedEvent;
        public static event Action onBannerClickedEvent;

        private static string TAG = "[AdsListener] ";

        /// <summary>
        /// Chooses the wiring by AdHelper.MediationSrc; for any other source nothing is connected.
        /// Each call adds the handlers again, so calling Init twice would raise every event twice
        /// per callback.
        /// </summary>
        public void Init() {
            if (AdHelper.MediationSrc == AdHelper.MediationSource.heyzap) {
                // HookUpDelegate finds HeyzapAdsListener by name at run time, builds a delegate
                // over this object for the given method and adds it to the named static event. A
                // missing class or event name surfaces as an exception here.
                ModuleManager.HookUpDelegate("MIVEFEN.Ads.Internal.HeyzapAdsListener", "onInterstitialReceivedEvent", OnInterstitialReceived, this);
                ModuleManager.HookUpDelegate("MIVEFEN.Ads.Internal.HeyzapAdsListener", "onInterstitialReceiveFailedEvent", OnInterstitialReceiveFailed, this);
                ModuleManager.HookUpDelegate("MIVEFEN.Ads.Internal.HeyzapAdsListener", "onInterstitialDismissedEvent", OnInterstitialDismissed, this);
                ModuleManager.HookUpDelegate("MIVEFEN.Ads.Internal.HeyzapAdsListener", "onInterstitialShowFailedEvent", OnInterstitialShowFailed, this);

                ModuleManager.HookUpDelegate("MIVEFEN.Ads.Internal.HeyzapAdsListener", "onRewardedVideoReceivedEvent", OnRewardedVideoReceived, this);
                ModuleManager.HookUpDelegate("MIVEFEN.Ads.Internal.HeyzapAdsListener", "onRewardedVideoReceiveFailedEvent", OnRewardedVideoReceiveFailed, this);
                ModuleManager.HookUpDelegate("MIVEFEN.Ads.Internal.HeyzapAdsListener", "onRewardedVideoShowFailedEvent", OnRewardedVideoShowFailed, this);
                ModuleManager.HookUpDelegate("MIVEFEN.Ads.Internal.HeyzapAdsListener", "onRewardedVideoReceivedRewardEvent", OnRewardedVideoReceivedReward, this);
                ModuleManager.HookUpDelegate("MIVEFEN.Ads.Internal.HeyzapAdsListener", "onRewardedVideoFailedReceiveRewardEvent", OnRewardedVideoFailedReceiveReward, this);
                ModuleManager.HookUpDelegate("MIVEFEN.Ads.Internal.HeyzapAdsListener", "onRewardedVideoDismissedEvent", OnRewardedVideoDismissed, this);

				ModuleManager.HookUpDelegate("MIVEFEN.Ads.Internal.HeyzapAdsListener", "onBannerReceivedEvent", OnBannerReceived, this);
				ModuleManager.HookUpDelegate("MIVEFEN.Ads.Internal.HeyzapAdsListener", "onBannerReceiveFailedEvent", OnBannerReceiveFailed, this);
            }
            else if (AdHelper.MediationSrc == AdHelper.MediationSource.adMob) {
                // The AdMob base class is referenced directly, so these subscriptions are checked
                // at compile time, unlike the string names above.
                AdMobBase<AdMobManager>.onInterstitialReceivedEvent += OnInterstitialReceived;
                AdMobBase<AdMobManager>.onInterstitialReceiveFailedEvent += OnInterstitialReceiveFailed;
                AdMobBase<AdMobManager>.onInterstitialDismissedEvent += OnInterstitialDismissed;
                AdMobBase<AdMobManager>.onInterstitialShowFailedEvent += OnInterstitialShowFailed;

                AdMobBase<AdMobManager>.onRewardedVideoReceivedEvent += OnRewardedVideoReceived;
                AdMobBase<AdMobManager>.onRewardedVideoReceiveFailedEvent += OnRewardedVideoReceiveFailed;
                AdMobBase<AdMobManager>.onRewardedVideoShowFailedEvent += OnRewardedVideoShowFailed;
                AdMobBase<AdMobManager>.onRewardedVideoReceivedRewardEvent += OnRewardedVideoReceivedReward;
                AdMobBase<AdMobManager>.onRewardedVideoFailedReceiveRewardEvent += OnRewardedVideoFailedReceiveReward;
                AdMobBase<AdMobManager>.onRewardedVideoDismissedEvent += OnRewardedVideoDismissed;

                AdMobBase<AdMobManager>.onBannerReceivedEvent += OnBannerReceived;
                AdMobBase<AdMobManager>.onBannerReceiveFailedEvent += OnBannerReceiveFailed;
            }
        }

        /// <summary>
        /// An event with no subscribers holds null, so this check stops callbacks that arrive
        /// before anyone subscribes from throwing. Passing the event in takes its current delegate
        /// list, so handlers added during the call first run on the next raise.
        /// </summary>
        void TryLaunchAction(Action action) {
			if (action != null) {
				action.Invoke();
			}
        }

        /// method to be called on interstital ad recieved
        public void OnInterstitialReceived()  {
			// Called directly by MockAdSetter as well as through the subscriptions Init makes.
			TryLaunchAction(onInterstitialReceivedEvent);
        }
        /// method to be called on interstital ad receive failed
        public void OnInterstitialReceiveFailed()  {
			TryLaunchAction(onInterstitialReceiveFailedEvent);
		}
        /// method to be called on interstital ad dismissed
        public void OnInterstitialDismissed()  {
			TryLaunchAction(onInterstitialDismissedEvent);
        }
        /// method to be called on interstital ad show failed
        public void OnInterstitialShowFailed()  {
			TryLaunchAction(onInterstitialShowFailedEvent);
        }

        /// method to be called on rewarded video ad recieved
        public void OnRewardedVideoReceived()  {
			// With MockAdSetter this follows a successful mock load, after the loader's
			// mockAdLoadDelay seconds.
			TryLaunchAction(onRewardedVideoReceivedEvent);
        }
        /// method to be called on rewarded video  ad receive failed
        public void OnRewardedVideoReceiveFailed()  {
			TryLaunchAction(onRewardedVideoReceiveFailedEvent);
        }
        /// method to be called on rewarded video ad show failed
        public void OnRewardedVideoShowFailed()  {
			TryLaunchAction(onRewardedVideoShowFailedEvent);
        }
        /// method to be called on rewarded video ad received a reward
        public void OnRewardedVideoReceivedReward()  {
			// MockAdSetter.AdClosed raises the reward outcome first and the dismissal second, so
			// subscribers see this before OnRewardedVideoDismissed.
			TryLaunchAction(onRewardedVideoReceivedRewardEvent);
        }
        /// method to be called on rewarded video ad failed to receive a reward
        public void OnRewardedVideoFailedReceiveReward()  {
			TryLaunchAction(onRewardedVideoFailedReceiveRewardEvent);
        }
        /// method to be called on rewarded video ad dismissed
        public void OnRewardedVideoDismissed()  {
			TryLaunchAction(onRewardedVideoDismissedEvent);
        }

        /// method to be called on banner ad recieved
        public void OnBannerReceived()  {
			TryLaunchAction(onBannerReceivedEvent);
        }
        /// method to be called on banner ad receive failed
        public void OnBannerReceiveFailed()  {
			TryLaunchAction(onBannerReceiveFailedEvent);
		}
    }
}
