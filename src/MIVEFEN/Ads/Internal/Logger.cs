/*
 * Each method returns immediately when AdParameters.current.logsEnabled is false, so that one flag
 * gates all logging routed through these three calls.
 */
using UnityEngine;

namespace MIVEFEN.Ads.Internal {
    static class Logger {
        public static void Log(string logTag, string message) {
            if (AdParameters.current.logsEnabled == false) {
                return;
            }
        }

        public static void LogWarning(string logTag, string message) {
            if (AdParameters.current.logsEnabled == false) {
                return;
            }
        }

        public static void LogError(string logTag, string message) {
            if (AdParameters.current.logsEnabled == false) {
                return;
            }
        }
    }
}
