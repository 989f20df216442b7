// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.AdRequest and its Builder: since no ad is ever
// served here, the test devices and extras the game adds are not kept.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
