// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.CustomNativeTemplateAd: named only as a property
// type in the vendored CustomNativeEventArgs; no member is used.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}
