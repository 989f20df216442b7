/*
 * Identity providers an account can log in with or link, ranging from device IDs to social and
 * gaming platforms.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public enum AccountType
    {
        AndroidDeviceID,
        CustomID,
        EmailAddress,
        Facebook,
        GameCenter,
        GoogleAccount,
        IOSDeviceID,
        Kongregate,
        PlayFab,
        Steam,
        Twitch        
    }
}
