/*
 * Draws a full-screen ad screen with immediate-mode GUI each frame. On a button press it reports
 * the result to its MockAdSetter and destroys its own GameObject. An interstitial is one
 * screen-sized button that reports true; a rewarded ad shows a box with Success and Failure
 * buttons across the top fifth of the screen.
 */
using UnityEngine;

namespace MIVEFEN.Ads {
    public class MockAd : MonoBehaviour {
        public string adId;
        public bool isRewarded;
        public MockAdSetter setter;

        void OnGUI() {
            GUIStyle style = new GUIStyle(GUI.skin.button);
            style.fontSize = 30;
            style.fontStyle = FontStyle.Bold;
            GUI.depth = -1;

            if (isRewarded == false) {
                if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "This is an interstitial\nAd unit: " + adId, style)) {
                    setter.AdClosed(adId, true);
                    Destroy(gameObject);
                }
            }
            else {
                GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "This is a rewarded vid\nAd unit: " + adId, style);
                float height = Screen.height / 5f;
                if (GUI.Button(new Rect(0, 0, Screen.width / 2f, height), "Success")) {
                    setter.AdClosed(adId, true);
                    Destroy(gameObject);
                }
                if (GUI.Button(new Rect(Screen.width / 2f, 0, Screen.width / 2f, height), "Failure")) {
                    setter.AdClosed(adId, false);
                    Destroy(gameObject);
                }
            }
        }
    }
}
