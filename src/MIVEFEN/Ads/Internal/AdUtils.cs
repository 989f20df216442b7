/*
 * Static helpers that read the running platform and screen metrics and push ad settings from
 * AdParameters.current into AdHelper, or into a Heyzap class reached by reflection. IsTablet
 * combines the diagonal from GetScreenInchSize with the pixel-width test in CanFitTabletBanner,
 * and both of those log their values through Logger.
 */
using UnityEngine;
using MIVEFEN.Ads.Internal;

namespace MIVEFEN.Ads.Internal
{
	public class AdUtils : MonoBehaviour
	{
        private static string TAG = "[AdUtils] ";

		public static void CheckPlatform() {

			if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
                Logger.LogError(AdUtils.TAG, "Running platform: " + Application.platform + " is not supported in this version of AdsLib");
				return;
			}
		}

		public static void SetDebugAdsSettings() {

			if (Application.platform == RuntimePlatform.Android) {
				if (MIVEFEN.Ads.AdParameters.current.debugAdsEnabled == true) {
					AdHelper.testModeEnabled = true;
				}
				else {
					AdHelper.testModeEnabled = false;
				}
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			}
		}

		public static void SetLogSettings() {

			if (Application.platform == RuntimePlatform.Android) {
				// RunMethod calls nothing until ModuleManager.InitModule has created the module
				// instance.
				if (MIVEFEN.Ads.AdParameters.current.logsEnabled == true && AdHelper.MediationSrc == AdHelper.MediationSource.heyzap) {
					ModuleManager.RunMethod("Heyzap.HeyzapAds", "ShowDebugLogs", null);
					ModuleManager.RunMethod("Heyzap.HeyzapAds", "ShowThirdPartyDebugLogs", null);
				}
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			}
		}

		public static bool IsTablet() {
			// Both tests must pass. Example: 1536 x 2048 pixels at 264 dpi gives 5.82 by 7.76
			// inches, a diagonal of 9.7 > 6, and 1536 > 728, so the result is true. 1080 x 1920 at
			// 480 dpi gives about 4.6 inches, so the result is false.
			if (AdUtils.GetScreenInchSize() > 6 && CanFitTabletBanner()) {
				return true;
			}
			return false;
		}

        public static float GetScreenInchSize()
        {
            
            float dpi = Screen.dpi; //Device Current Density
            // Screen.dpi reports 0 when the density is unknown, so 170 is used instead to keep the
            // divisions below finite.
            if (Mathf.Approximately(dpi, 0))
            {
                dpi = 170;
            }
            
            float screenHeight = 0;
            screenHeight = Screen.height / dpi;
            float ScreenWidth = 0;
            ScreenWidth = Screen.width / dpi;
            
            float screenSize = Mathf.Sqrt(Mathf.Pow(screenHeight, 2) + Mathf.Pow(ScreenWidth, 2));

            Logger.Log(AdUtils.TAG, "Screen size is " + screenSize);
            return screenSize;
        }

        public static bool CanFitTabletBanner()
        {
            bool can = false;

            if (Screen.width > 728)
                can = true;

            Logger.Log(AdUtils.TAG, "Screen.width is " + Screen.width);

            return can;
        }
    }
}
