// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.MobileAds: initialising does nothing here (no ad
// network is reached; in the editor the game uses its own MockAdSetter).
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }
}
