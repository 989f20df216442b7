/*
 * Runs the startup loader, starting crash reporting, ads and social sign-in with single-frame
 * yields between them. When the social SDK reports back, it initializes player prefs, logs into
 * PlayFab and loads GameScene asynchronously while the loading bar's width follows the progress.
 * Rotating tip texts change every three seconds in parallel.
 */
using System.Collections;
using System.Diagnostics;
using MIVEFEN.Ads;
using MIVEFEN.FirebasePlugin;
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoaderManager : MonoBehaviour {

    public LocalizedLabel infoText;

    public RectTransform loadingBar;

    /// <summary>
    /// The Conditional attribute removes calls to Log unless the DEBUG_LOGS symbol is defined.
    /// </summary>
    [Conditional("DEBUG_LOGS")]
    void Log(string text) {

    }
    IEnumerator Start() {
        yield return new WaitForSecondsRealtime(0.2f);
        FirebaseCrashReporting.Init();
        yield return null;
        AdManagerBase<AdManager>.Instance.Init();
        yield return null;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Scene loading starts only from FacebookInitResult, so nothing loads until this init
        // callback fires.
        SocialMedia.Init(FacebookInitResult);
        StartCoroutine("InfoTextCoroutine");
        yield return null;
        // Google auto-login is on by default when CanAutoLogGPS has never been saved.
        if (PlayerPrefsController.GetInt("CanAutoLogGPS", 1) == 1) {
            SocialMedia.LoginToGoogle();
        }
    }

    void FacebookInitResult(bool logged) {
        // The logged flag is ignored, and prefs are initialized before the PlayFab login and scene
        // load that follow.
        PlayerPrefsController.Init();
        PlayfabManager.Instance.LogIn();
        StartCoroutine("LoadingCoroutine");
    }

    IEnumerator LoadingCoroutine() {
        yield return null;

        // Kept through the scene change so the loop below sees the load finish.
        DontDestroyOnLoad(gameObject);
        AsyncOperation loading = SceneManager.LoadSceneAsync("GameScene");
        while (!loading.isDone) {
            Vector3 scale = loadingBar.localScale;
            // AsyncOperation.progress runs from 0 to 1, so the bar's x scale goes from empty to
            // full as the scene loads.
            scale.x = loading.progress;
            loadingBar.localScale = scale;
            yield return null;
        }
        AdManagerBase<AdManager>.Instance.MarkLoaderFinished();
        Destroy(gameObject);
    }

    IEnumerator InfoTextCoroutine() {
        // Each key stays on screen for three real-time seconds, and after the last one the text
        // stays as it is.
        string[] infoTexts = new string[] { "loader_var1_1", "loader_var1_2", "loader_var1_3", "loader_var2_1", "loader_var2_2" };

        for (int i = 0; i < infoTexts.Length; i++) {
            infoText.Refresh(infoTexts[i]);
            yield return new WaitForSecondsRealtime(3f);
        }
    }

}
