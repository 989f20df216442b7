/*
 * Keeps three cheat flags (speed hack, code injection and local clock) saved in player prefs. Init
 * reloads the flags and starts speed-hack and injection detection with the handlers here. Each
 * handler sets its flag, saves it and raises the matching event if that event has subscribers.
 * Within this class a flag is only ever set to true, so a flagged player stays flagged across
 * launches.
 */
using CodeStage.AntiCheat.Detectors;
using System;
using UnityEngine;
using UnityEngine.Events;

public class CheatsDetectorsManager : MonoBehaviour
{
    private static bool speedCheater;
    public static Action OnSpeedCheaterDetected = null;
    private static bool localDateTimeCheater;
    public static Action OnLocalDateTimeCheaterDetected;
    private static bool injectionCheater;
    public static Action OnInjectionCheaterDetected;

    private static UnityAction aok;
    private static UnityAction aol;

    public static bool SpeedCheater
    {
        get
        {
            return speedCheater;
        }
        private set
        {
            speedCheater = value;
        }
    }

    public static bool LocalDateTimeCheater
    {
        get
        {
            return localDateTimeCheater;
        }
        private set
        {
            localDateTimeCheater = value;
        }
    }

    public static bool InjectionCheater
    {
        get
        {
            return injectionCheater;
        }
        private set
        {
            injectionCheater = value;
        }
    }

    public static void Init()
    {
        // The flags are restored from earlier sessions before any detector can fire.
        SpeedCheater = PlayerPrefsController.GetBool("SpeedCheater", false);
        LocalDateTimeCheater = PlayerPrefsController.GetBool("LocalDateTimeCheater", false);
        InjectionCheater = PlayerPrefsController.GetBool("InjectionCheater", false);

        SpeedHackDetector.StartDetection(SpeedHackCheaterDetected);
        InjectionDetector.StartDetection(InjectionCheaterDetected);
    }

    public static void SpeedHackCheaterDetected()
    {
        SpeedCheater = true;
        PlayerPrefsController.SetBool("SpeedCheater", true);
        if (OnSpeedCheaterDetected != null)
        {
            OnSpeedCheaterDetected();
        }
           
    }

    public static void InjectionCheaterDetected()
    {
        InjectionCheater = true;
        PlayerPrefsController.SetBool("InjectionCheater", true);
        if (OnInjectionCheaterDetected != null)
        {
            OnInjectionCheaterDetected();
        }
    }

    /// <summary>
    /// Init starts no detector for this handler, so it runs only when called directly.
    /// </summary>
    public static void LocalDateTimeCheaterDetected()
    {
        LocalDateTimeCheater = true;
        PlayerPrefsController.SetBool("LocalDateTimeCheater", true);
        if (OnLocalDateTimeCheaterDetected != null)
        {
            OnLocalDateTimeCheaterDetected();
        }
    }

}
