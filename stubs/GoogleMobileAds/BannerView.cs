// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.BannerView: LoadAd always fails on a later frame
// (no ad is served), so OnAdLoaded and OnAdClosed never fire.
using System;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            AdLoading.FailLater(this, () => OnAdFailedToLoad);
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }
    }
}
