namespace MIVEFEN.FirebasePlugin
{
    /// <summary>
    /// Wrapper for the crash reporting service. The service is outside this build, so Init only
    /// marks the wrapper as started.
    /// </summary>
    public static class FirebaseCrashReporting
    {
        private static bool initialized;

        public static void Init()
        {
            initialized = true;
        }
    }
}
