// Stand-in for Unity's UnityEngine.WWW: there is no network here, so every request finishes on the next frame
// with an error (the host can't be reached) and the game's own error paths run.
namespace UnityEngine
{
    public class WWW : System.IDisposable
    {
        readonly int doneFrame = UnityEngine.Time.s_frameCount + 1;

        public WWW(string url) { }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public bool isDone { get { return UnityEngine.Time.s_frameCount >= doneFrame; } }

        public float progress { get { return isDone ? 1f : 0f; } }

        public string error { get { return isDone ? "Cannot resolve destination host" : null; } }

        public string text { get { return ""; } }

        public Texture2D texture { get { return null; } }

        public AssetBundle assetBundle { get { return null; } }

        public void Dispose() { }
    }
}
