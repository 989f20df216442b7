/*
 * Three consent states; UNKNOWN comes first, so it is the enum's default value.
 */
namespace GoogleMobileAds.Api.Mediation.Vungle
{
    public enum VungleConsent
    {
        UNKNOWN,
        ACCEPTED,
        DENIED,
    }
}
