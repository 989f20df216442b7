/*
 * Contract for link request data that exposes only its AccountType.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public interface LinkData
    {
        AccountType Type { get; }
    }
}
