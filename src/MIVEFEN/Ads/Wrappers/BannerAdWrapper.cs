/*
 * Wraps one BannerView. Create builds it once, and Load sends a request carrying the test devices
 * and content rating. SDK callbacks update the loading and loaded flags immediately, then queue
 * the public events onto the shared queue so subscribers run when the owner drains it. Before
 * Create, each method returns false or does nothing.
 */
using GoogleMobileAds.Api;
using System;
using MIVEFEN.Networking;
using UnityEngine;

namespace MIVEFEN.Ads.Wrappers
{
	public class BannerAdWrapper
	{
		public event Action<string> LoadSuccessEvent;
		public event Action<string, string> LoadFailEvent;
		public event Action<string> ClosedEvent;

		public BannerView placement;
		public string id;

		private bool initialized;
		private bool isLoading;
		private bool isLoaded;

		IBlockingQueue<Action> pendingActionQueue;

		/// <summary>
		/// Starts true, so IsVisible reports true right after Create even before SetVisibility is
		/// called.
		/// </summary>
		private bool visible = true;

		public bool IsInitialized()
		{
			return initialized;
		}

		public void Create(string id, Vector2 size, BannerPosition pos, IBlockingQueue<Action> pendingActionQueue)
		{
			if (!initialized)
			{
				this.id = id;
				// BannerPosition is cast by underlying value, so its members must line up with
				// AdPosition. Size components are truncated to int, so 320.9 becomes 320.
				this.placement = new BannerView(id, new AdSize((int)size.x, (int)size.y), (AdPosition)pos);
				placement.OnAdLoaded += OnAdLoaded;
				placement.OnAdFailedToLoad += OnAdFailedToLoad;
				placement.OnAdClosed += OnAdClosed;
				this.pendingActionQueue = pendingActionQueue;
				this.initialized = true;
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
			return initialized ? isLoaded : false;
		}

		public bool IsVisible()
		{
			return initialized && visible;
		}

		public void SetVisibility(bool visible)
		{
			if (!initialized)
				return;

			if (visible)
				placement.Show();
			else
				placement.Hide();

			this.visible = visible;
		}

		public void Load()
		{
			// isLoaded is never cleared in this class, so after one successful load every later
			// Load does nothing.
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
					// Member names are already upper-case, so MA is sent as "MA".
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
			if (ClosedEvent != null)
			{
				pendingActionQueue.Enqueue(
					delegate ()
					{
						ClosedEvent(id);
					}
				);
			}
		}

		void OnAdLoaded(object sender, EventArgs e)
		{
			// The flags change inside the callback, so IsLoaded is already true before queued
			// LoadSuccessEvent subscribers run.
			isLoading = false;
			isLoaded = true;

			if (LoadSuccessEvent != null)
			{
				pendingActionQueue.Enqueue(
					delegate ()
					{
						LoadSuccessEvent(id);
					}
				);
			}
		}

		void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
		{
			// Clearing isLoading allows the next Load to retry; isLoaded stays false.
			isLoading = false;

			if (LoadFailEvent != null)
			{
				// Copies the message now, so the queued delegate needs only the string and not the
				// event args.
				string msg = e != null ? e.Message : "nullmessage";

				pendingActionQueue.Enqueue(
					delegate ()
					{
						LoadFailEvent(id, msg);
					}
				);
			}
		}
	}
}
