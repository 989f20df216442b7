/*
 * Outcomes of a PHP call; Success is zero, so it is the default value.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    internal enum PhpResultType
    {
        Success,
        SecretKeyNotFound,
        GetContentFail,
        InternalError,
        Playfab,
        ConnectionFailed
    }
}
