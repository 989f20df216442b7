/*
 * Contract for login request data that exposes only its AccountType.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public interface LoginData
    {
        AccountType Type { get; }
    }
}
