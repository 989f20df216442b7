// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.AdSize and AdPosition: a banner's size and its
// place on screen (the game casts its own BannerPosition into AdPosition; no member is named). Nothing
// is drawn here, so neither is read.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public AdSize(int width, int height)
        {
        }
    }

    public enum AdPosition
    {
    }
}
