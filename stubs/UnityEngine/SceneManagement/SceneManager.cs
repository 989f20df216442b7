// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: loads a scene the host registered
// (EngineHost.RegisterScene) at the end of the current frame (LoadScene) or over the next frames (LoadSceneAsync):
// the old scene's objects are destroyed, except DontDestroyOnLoad ones, and the set-up runs with Awake deferred.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { EngineHost.RequestLoad(sceneName, false); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return EngineHost.RequestLoad(sceneName, true); }
    }
}
