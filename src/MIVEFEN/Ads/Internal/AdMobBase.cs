/*
 * Generic singleton MonoBehaviour that owns two interstitial wrappers (entry and in-game), a
 * rewarded-video wrapper and a banner wrapper, and turns their callbacks into static events. SDK
 * callbacks may arrive off Unity's main thread. The wrappers therefore push delegates onto the
 * shared pendingActionQueue, and Update drains that queue each frame, so subscribers run on the
 * main thread. The expected order is InitInternal to create placements, then the Request/Load
 * calls, then the TryShow calls. The static events and instance are separate for each closed type
 * T.
 */
using GoogleMobileAds.Api;
using System;
using MIVEFEN.Ads.Wrappers;
using MIVEFEN.Networking;
using UnityEngine;

namespace MIVEFEN.Ads.Internal
{
	/// <summary>
	/// The self-referencing constraint lets Instance return the derived type directly.
	/// </summary>
	public abstract class AdMobBase<T> : MonoBehaviour where T : AdMobBase<T>
	{
		#region Events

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

		#endregion

		#region Singletone

		private static T instance;
		static bool applicationIsQuiting;

		/// <summary>
		/// Creates the singleton lazily. After OnDestroy sets applicationIsQuiting, it stops
		/// creating one and returns whatever instance holds.
		/// </summary>
		public static T Instance
		{
			get
			{
				if (!instance && !applicationIsQuiting)
				{
					AdMobBase<T>.Create();
				}

				return instance;
			}
		}

		#endregion

		/// <summary>
		/// Does not check for an existing instance, so a second call makes another GameObject and
		/// replaces instance. DontDestroyOnLoad keeps the object across scene loads.
		/// </summary>
		public static void Create()
		{
			GameObject go = new GameObject(typeof(T).Name);
			DontDestroyOnLoad(go);
			instance = go.AddComponent<T>();
		}

		protected void InitInternal(string appId, string entryId, string ingameId, string rewardedId, string bannerId)
		{
			MobileAds.Initialize(appId);

			// Detaches this object's handlers from the previous wrappers before replacing them. On
			// first use these are the field-initialized, uncreated wrappers, so nothing is null.
			ClearInterstitial(entryInterstitial);
			ClearInterstitial(ingameInterstitial);
			ClearRewardedVideo(rewardedVideo);

			entryInterstitial = new InterstitialAdWrapper();
			ingameInterstitial = new InterstitialAdWrapper();
			rewardedVideo = new RewardedVideoWrapper();

			// An empty id leaves that wrapper uncreated, so its Load does nothing and its IsLoaded
			// and TryShow return false.
			CreateInterstitialPlacement(entryInterstitial, entryId);
			CreateInterstitialPlacement(ingameInterstitial, ingameId);
			CreateRewardedPlacement(rewardedVideo, rewardedId);
		}

		private void TryLaunchAction(Action action)
		{
			if (action != null)
				action();
		}

		/// <summary>
		/// With an empty bannerId the wrapper stays uncreated, and the handlers and RequestBanner
		/// have no effect.
		/// </summary>
		protected void InitBanner(string bannerId, Vector2 size, BannerPosition pos)
		{
			CreateBannerPlacement(banner, bannerId, size, pos);
			banner.LoadSuccessEvent += BannerLoaded;
			banner.ClosedEvent += BannerHide;
			banner.LoadFailEvent += BannerLoadFailed;
			RequestBanner();
		}

		void CreateInterstitialPlacement(InterstitialAdWrapper placement, string id)
		{
			if (!string.IsNullOrEmpty(id))
			{
				placement.Create(id, pendingActionQueue);
				placement.AdLoadSuccessEvent += InterstitialLoaded;
				placement.AdLoadFailEvent += InterstitialLoadFail;
				placement.AdClosedEvent += InterstitialClosed;
			}
			else
			{
			}
		}

		void CreateRewardedPlacement(RewardedVideoWrapper placement, string id)
		{
			if (!string.IsNullOrEmpty(id))
			{
				placement.Create(id, pendingActionQueue);
				placement.AdLoadSuccessEvent += RewardedVideoLoaded;
				placement.AdLoadFailEvent += RewardedVideoLoadFail;
				placement.AdClosedEvent += RewardedVideoClosed;
			}
			else
			{
			}
		}

		void CreateBannerPlacement(BannerAdWrapper placement, string id, Vector2 size, BannerPosition pos)
		{
			if (!string.IsNullOrEmpty(id))
			{
				placement.Create(id, size, pos, pendingActionQueue);
			}
			else
			{
			}
		}

		/// <summary>
		/// Touches only the in-game placement and skips the request when it is already loaded or a
		/// load is in flight.
		/// </summary>
		public void ForceCacheInterstitial()
        {
			if (!ingameInterstitial.IsLoaded() && !ingameInterstitial.IsLoading())
			{
				RequestIngameInterstitial();
			}
		}

		protected void RequestEntryInterstitial()
		{
			entryInterstitial.Load();
		}

		protected void RequestIngameInterstitial()
		{
			ingameInterstitial.Load();
		}

		void BannerClicked(string id)
		{
			TryLaunchAction(onBannerClickedEvent);
		}

		void BannerLoaded(string id)
		{
			TryLaunchAction(onBannerReceivedEvent);
		}

		void BannerHide(string id)
		{
			TryLaunchAction(onBannerHideEvent);
		}

		void BannerLoadFailed(string id, string msg)
		{
			TryLaunchAction(onBannerReceiveFailedEvent);
		}

		void InterstitialLoaded(string id)
		{
			TryLaunchAction(onInterstitialReceivedEvent);
		}

		void InterstitialLoadFail(string id, string message)
		{
			TryLaunchAction(onInterstitialReceiveFailedEvent);
		}

		/// <summary>
		/// Marks whichever placement's id matches. If both ids are equal, only the in-game one is
		/// marked.
		/// </summary>
		void InterstitialClosed(string id)
		{
			if (id == ingameInterstitial.id)
				ingameInterstitial.wasUsed = true;
			else if (id == entryInterstitial.id)
				entryInterstitial.wasUsed = true;

			TryLaunchAction(onInterstitialDismissedEvent);
		}

		void InterstitialClicked(string id)
		{
			TryLaunchAction(onInterstitialClickedEvent);
		}

		#region Rewarded

		internal void RequestRewardedVideo()
		{
			rewardedVideo.Load();
		}

		void RewardedVideoLoaded(string id)
		{
			TryLaunchAction(onRewardedVideoReceivedEvent);
		}

		void RewardedVideoLoadFail(string id, string message)
		{
			TryLaunchAction(onRewardedVideoReceiveFailedEvent);
		}

		/// <summary>
		/// The dismissed event always follows exactly one of the reward-received or reward-failed
		/// events.
		/// </summary>
		void RewardedVideoClosed(string id, bool rewardEarned)
		{
			if (rewardEarned)
			{
				TryLaunchAction(onRewardedVideoReceivedRewardEvent);
			}
			else
			{
				TryLaunchAction(onRewardedVideoFailedReceiveRewardEvent);
			}

			TryLaunchAction(onRewardedVideoDismissedEvent);
		}

		void RewardedVideoClicked(string id)
		{
			TryLaunchAction(onRewardedVideoClickedEvent);
		}

		#endregion

		#region Banner

		public bool IsBannerLoaded()
		{
			return banner.IsLoaded();
		}

		public bool IsBannerVisible()
		{
			return banner.IsVisible();
		}

		public void SetBannerVisibility(bool visible)
		{
			banner.SetVisibility(visible);
		}

		void RequestBanner()
		{
			banner.Load();
		}

		public void DestroyBanner()
		{
			banner.SetVisibility(false);
			banner.LoadSuccessEvent -= BannerLoaded;
			banner.LoadFailEvent -= BannerLoadFail;
			banner.ClosedEvent -= BannerHide;
		}

		#endregion

		#region Cleans

		void ClearInterstitial(InterstitialAdWrapper placement)
		{
			placement.AdLoadSuccessEvent -= InterstitialLoaded;
			placement.AdLoadFailEvent -= InterstitialLoadFail;
			placement.AdClosedEvent -= InterstitialClosed;

			placement = null;
		}

		void ClearRewardedVideo(RewardedVideoWrapper placement)
		{
			placement.AdLoadSuccessEvent -= RewardedVideoLoaded;
			placement.AdLoadFailEvent -= RewardedVideoLoadFail;
			placement.AdClosedEvent -= RewardedVideoClosed;

			placement = null;
		}

		#endregion

		void BannerLoadFail(string id, string message)
		{
		}

		/// <summary>
		/// Keeps dequeuing until the queue reports empty, so an action enqueued while draining also
		/// runs in the same frame. The rewarded wrapper is then ticked once per frame.
		/// </summary>
		private void Update()
		{
			Action action;

			while ((action = pendingActionQueue.DequeueNonBlocking()) != null)
			{
				action();
			}

			if (rewardedVideo != null)
				rewardedVideo.Update();
		}

		public bool IsEntryInterstitialCached()
		{
			return entryInterstitial.IsLoaded();
		}

		public bool IsGameInterstitialCached()
		{
			return ingameInterstitial.IsLoaded();
		}

		protected bool TryShowEntryInterstitial()
		{
			return entryInterstitial.TryShow();
		}

		protected bool TryShowGameInterstitial()
		{
			return ingameInterstitial.TryShow();
		}

		protected bool IsRewardedVideoCached()
		{
			return rewardedVideo.IsLoaded();
		}

		public bool TryShowRewardedVideo()
		{
			return rewardedVideo.TryShow();
		}

		protected bool IsTablet()
		{
			return AdHelper.IsTablet();
		}

		public bool IsTestMode()
		{
			return AdHelper.testModeEnabled;
		}

		public void SetTestMode(bool val)
		{
			AdHelper.testModeEnabled = val;
		}

		protected string GetTag()
		{
			return "[AdMobBase] ";
		}

		void OnDestroy()
		{
			OnDestroyInternal();
		}

		/// <summary>
		/// Subclasses can override this to add teardown; the base version sets the flag that stops
		/// Instance from recreating the object during shutdown.
		/// </summary>
		protected virtual void OnDestroyInternal()
		{
			AdMobBase<T>.applicationIsQuiting = true;
		}

		/// <summary>
		/// Initializers give non-null, uncreated wrappers before InitInternal, so the query methods
		/// return false instead of throwing.
		/// </summary>
		InterstitialAdWrapper entryInterstitial = new InterstitialAdWrapper();
		InterstitialAdWrapper ingameInterstitial = new InterstitialAdWrapper();
		RewardedVideoWrapper rewardedVideo = new RewardedVideoWrapper();
		BannerAdWrapper banner = new BannerAdWrapper();

		/// <summary>
		/// Written from SDK callbacks by every wrapper and drained only in Update.
		/// </summary>
		IBlockingQueue<Action> pendingActionQueue = new BlockingQueue<Action>();
	}
}
