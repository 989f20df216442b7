/*
 * Pairs a day-of-week number with a time of day stored as text.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public struct Date
    {
        public int dayOfWeek;
        public string time;
    }
}
