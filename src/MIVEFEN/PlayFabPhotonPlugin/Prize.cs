/*
 * A prize identified by its name, with a count.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public struct Prize
    {
        public string name;
        public int count;
    }
}
