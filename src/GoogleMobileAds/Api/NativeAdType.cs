namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native ad format types. Not to be confused with template name.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// As the only member, it is also the default value.
        /// </summary>
        CustomTemplate
    }
}
