/*
 * Contract for a client that sets and reads the consent state, as one of UNKNOWN, ACCEPTED or
 * DENIED.
 */
using GoogleMobileAds.Api.Mediation.Vungle;

namespace GoogleMobileAds.Common.Mediation.Vungle
{
    public interface IVungleClient
    {
        void UpdateConsentStatus(VungleConsent consentStatus);
        VungleConsent GetCurrentConsentStatus();
    }
}
