/*
 * Plain range structs: a from-to pair, a value range that lists rewards, and a place range that
 * lists prizes, nesting Range to Reward to Prize.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public struct RandomRange
    {
        public int from;
        public int to;
    }

    public struct Range
    {
        public int valueFrom;
        public int valueTo;
        public System.Collections.Generic.List<Reward> rewards;
    }

    public struct Reward
    {
        public int placeFrom;
        public int placeTo;
        public System.Collections.Generic.List<Prize> prizes;
    }
}
