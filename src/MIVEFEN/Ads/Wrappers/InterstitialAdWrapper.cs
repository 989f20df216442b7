/*
 * Wraps one InterstitialAd in the same way as the banner wrapper: SDK callbacks queue public
 * events onto the shared queue. Loaded state here comes from the SDK's own IsLoaded rather than a
 * flag. Recreate destroys and rebuilds the SDK object with the same id and queue.
 */
using GoogleMobileAds.Api;
using System;
using MIVEFEN.Networking;

namespace MIVEFEN.Ads.Wrappers
{
	public class InterstitialAdWrapper
	{
		public event Action<string> AdLoadSuccessEvent;
		public event Action<string, string> AdLoadFailEvent;
		public event Action<string> AdWillPlayEvent;
		public event Action<string> AdClosedEvent;

		public InterstitialAd placement;
		public string id;

		bool initialized;
		bool isLoading;

		IBlockingQueue<Action> pendingActionQueue;

		/// <summary>
		/// Set by AdMobBase when this placement's close event is handled, and cleared by Recreate.
		/// </summary>
		public bool wasUsed;

		public bool IsInitialized()
		{
			return initialized;
		}

		public void Create(string id, IBlockingQueue<Action> pendingActionQueue)
		{
			if (!initialized)
			{
				this.id = id;
				placement = new InterstitialAd(id);
				placement.OnAdLoaded += OnAdLoaded;
				placement.OnAdFailedToLoad += OnAdFailedToLoad;
				placement.OnAdOpening += OnAdOpening;
				placement.OnAdClosed += OnAdClosed;
				this.pendingActionQueue = pendingActionQueue;

				initialized = true;
			}
			else
			{
			}
		}

		public bool IsLoading()
		{
			return initialized ? isLoading : false;
		}

		public bool IsLoaded()
		{
			return initialized ? placement.IsLoaded() : false;
		}

		/// <summary>
		/// Returns false without showing when nothing is loaded, so the caller can fetch first.
		/// </summary>
		public bool TryShow()
		{
			if (IsLoaded())
			{
				placement.Show();
				return true;
			}

			return false;
		}

		public void Load()
		{
			// Skips the request when the SDK already reports an ad loaded or a request is pending.
			// Whether IsLoaded turns false after a show is up to the SDK object.
			if (initialized && !IsLoaded() && !IsLoading())
			{
				isLoading = true;
				AdRequest.Builder request = new AdRequest.Builder();
				if (AdHelper.testModeEnabled)
				{
					foreach (string testDevice in AdHelper.testDevices)
					{
						request.AddTestDevice(testDevice);
					}
				}

				AdRequest adRequest;

				if (AdHelper.AdContentFilteringVal != AdHelper.AdContentFiltering.None)
				{
					string adContendFilteringVal = AdHelper.AdContentFilteringVal.ToString().ToUpper();
					adRequest = request.AddExtra("max_ad_content_rating", adContendFilteringVal).Build();
				}
				else
				{
					adRequest = request.Build();
				}

				placement.LoadAd(adRequest);
			}
		}

		void OnAdClosed(object sender, EventArgs e)
		{
			if (AdClosedEvent != null)
			{
				pendingActionQueue.Enqueue(
					delegate ()
					{
						AdClosedEvent(id);
					}
				);
			}
		}

		void OnAdOpening(object sender, EventArgs e)
		{
			if (AdWillPlayEvent != null)
			{
				pendingActionQueue.Enqueue(
					delegate ()
					{
						AdWillPlayEvent(id);
					}
				);
			}
		}

		void OnAdLoaded(object sender, EventArgs e)
		{
			// Only isLoading changes here, because loaded state is read from the SDK object.
			isLoading = false;

			if (AdLoadSuccessEvent != null)
			{
				pendingActionQueue.Enqueue(
					delegate ()
					{
						AdLoadSuccessEvent(id);
					}
				);
			}
		}

		void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
		{
			isLoading = false;

			if (AdLoadFailEvent != null)
			{
				// Copies the message now, so the queued delegate needs only the string and not the
				// event args.
				string msg = e != null ? e.Message : "nullmessage";

				pendingActionQueue.Enqueue(
					delegate ()
					{
						AdLoadFailEvent(id, msg);
					}
				);
			}
		}

		/// <summary>
		/// Does nothing if Create never ran. Subscribers to this wrapper's public events stay
		/// attached, because those events belong to the wrapper, not to the destroyed SDK object.
		/// </summary>
		public void Recreate()
		{
			if (initialized)
			{
				placement.OnAdLoaded -= OnAdLoaded;
				placement.OnAdFailedToLoad -= OnAdFailedToLoad;
				placement.OnAdClosed -= OnAdClosed;

				placement.Destroy();

				initialized = false;
				isLoading = false;
				wasUsed = false;

				// Create runs again only because initialized was just set to false.
				Create(id, pendingActionQueue);
			}
		}
	}
}
