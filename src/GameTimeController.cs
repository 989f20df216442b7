/*
 * Measures time since the last run against PlayfabManager server time, using two saved tick
 * timestamps: one written from local time and one from the server. It flags clock tampering
 * through CheatsDetectorsManager in two cases: when the saved local stamp is later than server
 * time, and when an HTTP time service differs from server time by more than 25 hours. The Instance
 * getter creates a hosting GameObject on first use so coroutines have somewhere to run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MIVEFEN.LitJson;
using UnityEngine;

public class GameTimeController : MonoBehaviour
{
    private static GameTimeController instance;
    private const string SERVER_URI = "https://time.example/exec";


    public static GameTimeController Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("GameTimeController");
                instance = go.AddComponent<GameTimeController>();
            }

            return instance;
        }
        set
        {
            instance = value;
        }
    }

    #region LAST_DATETIME_FROM_LOCAL

    static DateTime GetLastRunDateTimeFromLocal()
    {
        // Defaults to the current server time, so a first run yields 0 elapsed seconds.
        long ticks = PlayerPrefsController.GetLong("LastRunDateTimeFromLocal", PlayfabManager.Instance.ServerTime.Ticks);

        // Detection fires, but the stamp is still returned, so the elapsed seconds computed from
        // it come out negative.
        if (ticks > PlayfabManager.Instance.ServerTime.Ticks)
        {
            CheatsDetectorsManager.LocalDateTimeCheaterDetected();
        }

        return new DateTime(ticks);
    }

    public static void SetLastRunDateTimeFromLocal(DateTime _dateTime)
    {
        PlayerPrefsController.SetLong("LastRunDateTimeFromLocal", _dateTime.Ticks);
    }

    #endregion

    #region LAST_DATETIME_FROM_REMOTE
    public static void SetLastRunDateTimeFromRemote(DateTime dateTimeFromServer)
    {
        PlayerPrefsController.SetLong("LastRunDateTimeFromRemote", dateTimeFromServer.Ticks);
    }

    DateTime LoadLastRunDateTimeFromRemote()
    {
        // A default of 0 means never saved, which makes GetTotalSecondsFromLastRunByRemoteTime
        // return 0.
        long ticks = PlayerPrefsController.GetLong("LastRunDateTimeFromRemote", 0);
        return new DateTime(ticks);
    }
    #endregion

    #region GET_TOTAL_SECUONDS
    public double GetTotalSecondsFromLastRunByLocalTime()
    {
        DateTime dt = GetLastRunDateTimeFromLocal();
        var t = PlayfabManager.Instance.ServerTime.Subtract(dt);

        return t.TotalSeconds;
    }

    public double GetTotalSecondsFromLastRunByRemoteTime()
    {
        DateTime dt = LoadLastRunDateTimeFromRemote();

        if (dt.Ticks == 0)
        {
            return 0;
        }

        var t = PlayfabManager.Instance.ServerTime.Subtract(dt);

        return t.TotalSeconds;
    }
    #endregion

    #region CHECK_TIME
    /// <summary>
    /// Asynchronous: TestCallBack runs only after the request completes with a non-empty body.
    /// </summary>
    public void ChceckTimeWithServer()
    {
        StartCoroutine(GetTime(TestCallBack));
    }

    public void TestCallBack(DateTime dateTime)
    {
        // The absolute difference is taken, so a clock off by 25 hours in either direction
        // triggers detection.
        double t = Math.Abs(dateTime.Subtract(PlayfabManager.Instance.ServerTime).TotalHours);

        if (TestGameTimeManager.instance != null && TestGameTimeManager.instance.ServerTime != null)
            TestGameTimeManager.instance.ServerTime.text = t.ToString();

        if (t > 25)
        {
            CheatsDetectorsManager.LocalDateTimeCheaterDetected();
        }
    }

    /// <summary>
    /// The response body is parsed as a DateTime. An empty body or a null callback does nothing,
    /// and an unparseable body throws inside the coroutine.
    /// </summary>
    static IEnumerator GetTime(Action<DateTime> callback)
    {
        using (WWW request = new WWW(SERVER_URI))
        {
            yield return request;

            if (!string.IsNullOrEmpty(request.text) && callback != null)
            {
                callback(DateTime.Parse(request.text));
            }
        }
    }
    #endregion
}
