// Stand-in for Unity's UnityEngine.Hash128: a bundle version hash (only carried around by the code).
namespace UnityEngine
{
    public struct Hash128
    {
    }
}
