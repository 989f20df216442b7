/*
 * Contract for an account entry that exposes only the AccountType it belongs to.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public interface AccountInfo
    {
        AccountType Type { get; }
    }
}
