// Stand-in helper for the Google Mobile Ads stand-in (not an SDK type): no ad is ever served here, so
// every load fails on a later frame with AdFailedToLoadEventArgs.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    internal static class AdLoading
    {
        public static void FailLater(object sender, Func<EventHandler<AdFailedToLoadEventArgs>> handler)
        {
            EngineHost.Post(() => handler()?.Invoke(sender, new AdFailedToLoadEventArgs { Message = "No fill: the ad stand-in serves no ads" }));
        }
    }
}
