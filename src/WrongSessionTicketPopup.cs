/*
 * Handles an invalid session ticket. Show blurs the screen and clears PlayfabManager's
 * CanShowSessionTicketPopup flag. Restart requests a new ticket: on success it sets the flag
 * again, re-enables pref sending and reloads GameScene behind a loader blend. On failure it shows
 * an error popup, and closing that popup calls Show again so the player can retry.
 */
using MIVEFEN.Localization;
using MIVEFEN.PlayFabPhotonPlugin;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WrongSessionTicketPopup : MonoBehaviour {

    public void Show() {
        GameController.Instance.addBlurOnWindow();
        gameObject.SetActive(true);
        PlayfabManager.Instance.CanShowSessionTicketPopup = false;
    }

    public void Restart() {
        PlayFabAuthentication.SetSessionTicket(SetSessionTicketSuccess, SetSessionTicketFail);
    }

    void SetSessionTicketFail(ErrorType errorType, string msg) {
        GameController.Instance.removeBlurOnWindow();
        GUIController.instance.failPopup.Show(LocalizationManager.GetText("login_toCloudScript_fail"), "OK", OnFailPopupClose);
        // The popup hides while the error is shown and comes back through OnFailPopupClose.
        gameObject.SetActive(false);
    }

    void OnFailPopupClose() {
        Show();
    }

    void SetSessionTicketSuccess() {
        PlayfabManager.Instance.CanShowSessionTicketPopup = true;
        PlayerPrefsManager.EnableSend();
        Instantiate(GUIController.instance.loaderBlendPrefab);
        SceneManager.LoadScene("GameScene");
    }

    public void Continue() {
        // Continue only hides the popup, and CanShowSessionTicketPopup stays false.
        gameObject.SetActive(false);
    }
}
