// Stand-in for Unity's UnityEngine.Application: the host plays the editor's Play mode, online.
namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor { get { return true; } }

        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }

        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        // recorded in EngineHost.OpenedURLs; nothing is opened
        public static void OpenURL(string url) { EngineHost.OpenedURLs.Add(url); }

        public static void Quit() { EngineHost.Quit(); }
    }
}
