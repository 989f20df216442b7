/*
 * Splash object that survives scene loads and is reachable through a static instance until
 * DestroyLoader removes it.
 */
using UnityEngine;

public class MainLoaderSplash : MonoBehaviour {
    public static MainLoaderSplash instance;

    private void Awake() {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
    public void DestroyLoader() {
        Destroy(this.gameObject);
    }
}
