/*
 * Lazily builds one AndroidJavaClassCustom for a locale plugin class on the first GetLocale call
 * and returns the string from its static getCurrentLocaleString, or null when the binding is
 * unavailable.
 */
using MIVEFEN.Ads.Internal;
using UnityEngine;

namespace MIVEFEN.Ads.Internal
{
    static class LocaleGetter
    {
        static AndroidJavaClassCustom javaClass;
        static bool initialized;

        static void Init()
        {
            javaClass = new AndroidJavaClassCustom("com.syrivex.localegetter.UnityPlugin");
            initialized = true;
        }

        public static string GetLocale()
        {
            if (!initialized)
            {
                Init();
            }
            return javaClass.CallStatic<string>("getCurrentLocaleString");
        }
    }
}
