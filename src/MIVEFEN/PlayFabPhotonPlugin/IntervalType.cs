/*
 * Reset periods from an hour up to a month; Hour is the default value.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public enum IntervalType
    {
        Hour,
        Day,
        Week,
        Month
    }
}
