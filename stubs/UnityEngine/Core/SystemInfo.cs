// Stand-in for Unity's UnityEngine.SystemInfo: a fixed device (the id is EngineHost.DeviceId).
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return EngineHost.DeviceId; } }

        public static string deviceModel { get { return "Editor"; } }
    }
}
