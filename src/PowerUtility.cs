/*
 * Bridges to an Android Java plugin class through AndroidJavaClass static calls that set, reset
 * and read screen brightness and read battery level and power-save mode. Every public static
 * method initialises the class handle on first use, so they work before any instance has started;
 * Start also keeps the hosting GameObject across scene loads. Brightness is restored to default
 * whenever the app regains focus or resumes, and OnGUI draws a row of test buttons plus a
 * power-save indicator.
 */
using UnityEngine;

public class PowerUtility : MonoBehaviour {
    static AndroidJavaClass javaClass;
    static bool initialized;
    private static string TAG = "[PowerUtility] ";
    public float idleTimeReference;
    private string powerSaveStatus;
    /// <summary>
    /// Tracks only which call came last: any SetBrightness, even at 50, sets it true, and
    /// ResetBrightness clears it.
    /// </summary>
    private static bool dimActive = false;
    /// <summary>
    /// Gets a value indicating whether this <see cref="PowerUtility"/> dim active.
    /// </summary>
    /// <value><c>true</c> if dim active; otherwise, <c>false</c>.</value>
    public static bool DimActive
    {
        get
        {
            return dimActive;
        }
        set
        {
            dimActive = value;
        }
    }

    static void Init () {
        javaClass = new AndroidJavaClass ("com.syrivex.powerutility.UnityPlugin");
        initialized = true;
    }

    void Start () {
        DontDestroyOnLoad (gameObject);
        Init ();
    }

    /// <summary>
    /// The value goes straight to the Java setBrightness method; the dim button uses the default 0.
    /// </summary>
    public static void SetBrightness (int screenBrightness = 0) {
        if (!initialized) {
            Init ();
        }

        javaClass.CallStatic ("setBrightness", screenBrightness);
        DimActive = true;
    }

    public static void ResetBrightness () {
        if (!initialized) {
            Init ();
        }

        javaClass.CallStatic ("resetBrightness");
        DimActive = false;
    }

    public static int GetBrightness () {
        if (!initialized) {
            Init ();
        }

        return javaClass.CallStatic<int> ("getBrightness");
    }

    public static int GetSystemBrightness () {
        if (!initialized) {
            Init ();
        }

        return javaClass.CallStatic<int> ("getSystemBrightness");
    }

    public static int GetBatteryPercentage () {
        if (!initialized) {
            Init ();
        }

        return javaClass.CallStatic<int> ("getBatteryPercentage");
    }
    private void OnGUI () {
        if (GUI.Button (new Rect (0, 0, 100, 100), "Set dim\nbrightness")) {
            SetBrightness (0);
        }
        if (GUI.Button (new Rect (100, 0, 100, 100), "Set 50%\nbrightness")) {
            SetBrightness (50);
        }
        if (GUI.Button (new Rect (200, 0, 100, 100), "Set default\nbrightness")) {
            ResetBrightness ();
        }
        if (GUI.Button (new Rect (300, 0, 100, 100), "Get current\nbrightness")) {
        }
        if (GUI.Button (new Rect (400, 0, 100, 100), "Get system\nbrightness")) {
        }
        if (GUI.Button (new Rect (500, 0, 100, 100), "Get battery\npercentage")) {
        }

        powerSaveStatus = "Power save\nmode is OFF";
        GUI.backgroundColor = Color.green;
        // Queries the Java side on every OnGUI call; a true result turns the status button red
        // with the ON text, otherwise it stays green with OFF.
        if (IsPowerSaveMode () == true) {
            powerSaveStatus = "Power save\nmodeis ON";
            GUI.backgroundColor = Color.red;
        }

        if (GUI.Button (new Rect (600, 0, 100, 100), powerSaveStatus)) {
        }
    }

    void OnApplicationFocus(bool hasFocus) {
        if (hasFocus) {
            PowerUtility.ResetBrightness();
        }
    }

    /// <summary>
    /// pauseStatus false means the app is resuming, so brightness is reset just as on regaining
    /// focus.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        if (!pauseStatus) {
            PowerUtility.ResetBrightness();
        }
    }

    public static bool IsPowerSaveMode () {
        if (!initialized) {
            Init ();
        }

        return javaClass.CallStatic<bool> ("isPowerSaveMode");
    }
}
