namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumeration to specify user gender for an ad request.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so an unset gender reads as Unknown.
        /// </summary>
        Unknown,
        Male,
        Female
    };
}
