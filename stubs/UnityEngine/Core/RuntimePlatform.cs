// Stand-in for Unity's UnityEngine.RuntimePlatform: the platforms the code asks about.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11,
        WindowsEditor = 7
    }
}
