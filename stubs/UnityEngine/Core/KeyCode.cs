// Stand-in for Unity's UnityEngine.KeyCode: the keys the code reads.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        C = 99,
        E = 101,
        G = 103,
        H = 104,
        J = 106,
        K = 107,
        Q = 113,
        S = 115,
        W = 119,
        LeftShift = 304
    }
}
