/*
 * Static helpers and settings shared by the ad code: a screen-size check for tablet layout,
 * preferences persisted in PlayerPrefs (mediation source, maximum content rating and an integer
 * list under "appVersionNoAds"), and a test-mode switch with a device list. The wrappers read
 * testModeEnabled, testDevices and AdContentFilteringVal each time they build a request, so a
 * change affects the next Load call, not a request already sent.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

namespace MIVEFEN.Ads
{
    public class AdHelper
    {
        /// <summary>
        /// AdMobManager.LoadBanner creates the banner only while both bannerInitialized and
        /// bannerIsLoading are false.
        /// </summary>
        public static bool bannerIsLoading = false;
        public static bool bannerInitialized = false;
        public static bool bannerLoaded = false;

        /// <summary>
        /// Read by each wrapper's Load and toggled through AdMobBase.SetTestMode.
        /// </summary>
        public static bool testModeEnabled = false;

        /// <summary>
        /// Each ID here is passed to AdRequest.Builder.AddTestDevice on every ad request, but only
        /// while testModeEnabled is true.
        /// </summary>
        public static string[] testDevices =
        {
            "FF8A757DD9A0B4F3BF1D7FC416101C14",
            "8E165D5C7465C7378C8A93D89DB90186",
            "3598EF54873C6109CCD715B590C4D41A",
            "38FDCDC91C57D201C229F9402D94DFB1",
            "2B6CBA5BCD9CDE4A3227DFA14FB2C601",
            "074CBFF598E9A796FC424378E372E98E",
            "A71F554923FE1E49EAE9FDFB379EC4C9",
            "AF60376BE7321B46EC1E5E734050EADF",
            "43CD6016E53F7A1D3974AF70BA75ED7C",
            "0A0A3BBDC932DA029E8C0517EEC51C42",
            "9742BAA024E02E79A90BC7AAB867EBDC",
            "4DB2E9D1A20F555C40880C975BCF129E",
            "F373617E8EC917A58FBB8249919AEE00",
            "A86BB3A6F6BC6A25841109AD4050F3A3",
            "1B868E1EBB8198E2B02ECE84A0F1BB8D",
            "38C1978E3A1F84A2A71585594E0ED1B2",
            "FD2F03D7EE876A8A466885ABA6B69748",
            "63B72AD81061A4D68FEA772883AF036E",
            "A3E59A8E72F2111C68CF5EF71F4BEC32",
            "B971DF5628506F2979FBB8F3F5E444FC",
            "D6084A4F557FB23EB353323095E63792",
            "43123AD9A414E080F86DDEEFCC6D0854",
            "8460EADB3F111D56D1C84BB166C16AFA",
            "049f288684a28f453de9c0c93f86b768",
            "B7FF32BA748AED3D2D846ACD57C7534B",
            "4087B31B68A5E851733697859052651B",
            "336DBA60227C497862F3D32888B864A8",
            "f8c289f57e681313e0cf97d2713fb87c"
        };

        public static bool IsConnected()
        {
            return AdParameters.current.isConnected();
        }

        /// <summary>
        /// A tablet needs both a diagonal above 6 inches and a pixel width above 728. For example,
        /// 1200x1920 at 320 dpi gives sqrt(6² + 3.75²) ≈ 7.07 inches, and 1200 &gt; 728, so the
        /// result is true.
        /// </summary>
        public static bool IsTablet()
        {
            float diagonal = GetScreenInchSize();

            if (diagonal > 6)
            {
                return CanFitTabletBanner();
            }

            return false;
        }

        /// <summary>
        /// Returns the diagonal in inches. Screen.dpi is 0 when the platform cannot report it, so
        /// 170 is used instead. Screen.height is an int but dpi is a float, so the division is
        /// floating-point.
        /// </summary>
        public static float GetScreenInchSize()
        {
            float dpi = Screen.dpi;

            if (Mathf.Approximately(dpi, 0f))
            {
                dpi = 170f;
            }

            return Mathf.Sqrt(Mathf.Pow(Screen.height / dpi, 2f) + Mathf.Pow(Screen.width / dpi, 2f));
        }

        private static bool CanFitTabletBanner()
        {
            bool canFit = false;

            // Compares raw pixel width, not density-independent units.
            if (Screen.width > 728)
            {
                canFit = true;
            }

            return canFit;
        }

        /// <summary>
        /// Cache for MediationSrc. The getter overwrites it from PlayerPrefs on every read.
        /// </summary>
        private static MediationSource mediationSource = MediationSource.adMob;

        public static MediationSource MediationSrc
        {
            get
            {
                // A missing key yields an empty string, and any value other than the exact,
                // case-sensitive "heyzap" falls back to adMob.
                string filteringSource = PlayerPrefs.GetString("mediationSource");

                if (filteringSource == MediationSource.heyzap.ToString())
                {
                    mediationSource = MediationSource.heyzap;
                }
                else
                {
                    mediationSource = MediationSource.adMob;
                }

                return mediationSource;
            }
            set
            {
                mediationSource = value;

                // Enum ToString stores the member name, such as "heyzap", which is what the getter
                // compares against.
                PlayerPrefs.SetString("mediationSource", mediationSource.ToString());
                PlayerPrefs.Save();
            }
        }

        public enum MediationSource { heyzap, adMob };

        private static AdContentFiltering adContentFiltering = AdContentFiltering.None;

        /// <summary>
        /// The wrappers send a non-None value as the "max_ad_content_rating" request extra. None
        /// sends no extra.
        /// </summary>
        public enum AdContentFiltering { None, G, PG, T, MA }

        public static AdContentFiltering AdContentFilteringVal
        {
            get
            {
                // Matching is case-insensitive, so a stored "pg" maps to PG. An unknown or missing
                // value leaves the cached field as it was: None at start, or else the last value
                // read or set in this session.
                string filteringVal = PlayerPrefs.GetString("adContentFiltering");

                if (filteringVal.Equals(AdContentFiltering.None.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    adContentFiltering = AdContentFiltering.None;
                }
                else if (filteringVal.Equals(AdContentFiltering.G.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    adContentFiltering = AdContentFiltering.G;
                }
                else if (filteringVal.Equals(AdContentFiltering.PG.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    adContentFiltering = AdContentFiltering.PG;
                }
                else if (filteringVal.Equals(AdContentFiltering.T.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    adContentFiltering = AdContentFiltering.T;
                }
                else if (filteringVal.Equals(AdContentFiltering.MA.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    adContentFiltering = AdContentFiltering.MA;
                }

                return adContentFiltering;
            }
            set
            {
                adContentFiltering = value;

                // Stores the member name, for example "MA", which the getter parses back.
                PlayerPrefs.SetString("adContentFiltering", adContentFiltering.ToString());
                PlayerPrefs.Save();
            }
        }

        private static int[] appVersionNoAds;

        /// <summary>
        /// Round-trips through one comma-separated PlayerPrefs string. Each read parses a new array
        /// and replaces the cached field.
        /// </summary>
        public static int[] AppVersionNoAds
        {
            get
            {
                // Stored as "a,b,c," with a trailing comma; empty entries are dropped, so "3,5,"
                // gives [3,5]. A non-numeric entry makes Int32.Parse throw.
                string[] arrVersion = PlayerPrefs.GetString("appVersionNoAds").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                appVersionNoAds = new int[arrVersion.Length];

                for (var k = 0; k < arrVersion.Length; k++)
                {
                    if (!String.IsNullOrEmpty(arrVersion[k]))
                    {
                        appVersionNoAds[k] = Int32.Parse(arrVersion[k]);
                    }
                }

                return appVersionNoAds;
            }
            set
            {
                appVersionNoAds = value;

                string appVersionNoAdsStr = string.Empty;

                // Each value is followed by a comma, so [3,5] becomes "3,5," and an empty array
                // becomes "", which reads back as an empty array.
                foreach (int appVersion in appVersionNoAds)
                {
                    appVersionNoAdsStr += appVersion + ",";
                }

                PlayerPrefs.SetString("appVersionNoAds", appVersionNoAdsStr);
                PlayerPrefs.Save();
            }
        }

        public static bool currentAppVersionNoAds;
    }

}
