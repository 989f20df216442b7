using System;
using System.Collections;
using MIVEFEN.AssetBundles;

/// <summary>
/// The game's clock. It stands in front of UnityEngine.Time for every file that imports UnityEngine
/// at file level, so it forwards the members those files read. Init starts a speed-hack check: over
/// each FrameInterval frames the summed frame times (game time) are compared with the real time
/// that passed, and a gap above DeltaTimeMaxDifference seconds raises OnSpeedHackEnabled(gap).
/// Both limits come from the title data; the values here are used until it arrives.
/// </summary>
public static class Time
{
    public static event Action<float> OnSpeedHackEnabled;

    public static float DeltaTimeMaxDifference = 1f;

    public static int FrameInterval = 300;

    static bool checkStarted;

    public static float deltaTime
    {
        get { return UnityEngine.Time.deltaTime; }
    }

    public static float unscaledDeltaTime
    {
        get { return UnityEngine.Time.unscaledDeltaTime; }
    }

    public static float fixedDeltaTime
    {
        get { return UnityEngine.Time.fixedDeltaTime; }
    }

    public static float time
    {
        get { return UnityEngine.Time.time; }
    }

    public static float realtimeSinceStartup
    {
        get { return UnityEngine.Time.realtimeSinceStartup; }
    }

    public static int renderedFrameCount
    {
        get { return UnityEngine.Time.renderedFrameCount; }
    }

    public static float timeScale
    {
        get { return UnityEngine.Time.timeScale; }
        set { UnityEngine.Time.timeScale = value; }
    }

    /// <summary>
    /// Called on every login; the check is started only once.
    /// </summary>
    public static void Init()
    {
        if (!checkStarted)
        {
            checkStarted = true;
            StaticCoroutineAnchor.StartCoro(CheckSpeedHack());
        }
    }

    static IEnumerator CheckSpeedHack()
    {
        while (true)
        {
            float gameTime = 0f;
            float realStart = UnityEngine.Time.realtimeSinceStartup;
            int frames = 0;
            // At least one frame, so an interval of 0 cannot spin without yielding.
            do
            {
                yield return null;
                gameTime += UnityEngine.Time.unscaledDeltaTime;
            }
            while (++frames < FrameInterval);
            float difference = gameTime - (UnityEngine.Time.realtimeSinceStartup - realStart);
            if (difference > DeltaTimeMaxDifference && OnSpeedHackEnabled != null)
            {
                OnSpeedHackEnabled(difference);
            }
        }
    }
}
