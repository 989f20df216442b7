/*
 * Callback that delivers a single AccountType value.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void AccountTypeResult(AccountType accountType);
}
