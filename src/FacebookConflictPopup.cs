/*
 * Resolves a conflict when a Facebook login meets existing progress. Show reads the saved progress
 * from user.data: the encrypted int map gives MaxRace and AscendsCount, which become a play count
 * and a league and tournament label. The player can load the old account, which requires a confirm
 * step first, override it, or cancel, which logs out of Facebook. onWindowCLose runs once, either
 * when this popup closes or, on failure, when the fail popup it is handed to closes.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using MIVEFEN.Localization;
using MIVEFEN.LitJson;
using MIVEFEN.PlayFabPhotonPlugin;
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN;

public class FacebookConflictPopup : MonoBehaviour
{
    public GameObject mainWindow;
    public GameObject confirmWindow;
    public LocalizedLabel mainDescriptionLabel;
    public LocalizedLabel mainLinkDescriptionLabel;
    public LocalizedLabel confirmDescriptionLabel;
    public LocalizedLabel[] progressDescriptionLabel;

    /// <summary>
    /// Cleared after use or handoff, so the callback runs at most once per Show.
    /// </summary>
    private Action onWindowCLose;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// Example: name X becomes "X's" including the double quotes.
    /// </summary>
    private string GetName(string name)
    {
        string str = "\"";
        str += name;
        str += "'s\"";
        return str;
    }

    public void Show(FacebookUserData user, Action onCLose = null)
    {
        GameController.Instance.addBlurOnWindow();
        onWindowCLose = onCLose;
        mainWindow.SetActive(true);
        confirmWindow.SetActive(false);

        mainDescriptionLabel.Refresh("popup_accountLink_top_title1", new string[] { GetName(SocialMedia.FacebookName), GetName(SocialMedia.FacebookName) });
        progressDescriptionLabel[0].Refresh("popup_accountLink_load_description", new string[] { GetName(SocialMedia.FacebookName) });
        
        int level = 0;
        int ascends = 0;
        // Without the key, level and ascends stay 0.
        if (user.data.ContainsKey(PlayerPrefsController.EncryptedIntKey))
        {
            string data = user.data[PlayerPrefsController.EncryptedIntKey];
            // The stored string is decrypted with IntKey through ObscuredPrefs and parsed as JSON
            // into a string-to-int map.
            Dictionary<string, int> intData = JsonMapper.ToObject<Dictionary<string, int>>(ObscuredPrefs.DecryptStringValue(PlayerPrefsController.IntKey, data));
            if (intData.ContainsKey("MaxRace"))
            {
                level = intData["MaxRace"];
            }
            if (intData.ContainsKey("AscendsCount"))
            {
                ascends = intData["AscendsCount"];
            }
        }

        string playTime = "<color=white>";
        // Pre-increment shows ascends + 1, so missing data shows 1.
        playTime += ++ascends;
        playTime += "</color>";
        progressDescriptionLabel[1].Refresh("popup_accountLink_playTime", new string[] { playTime });

        string score = "<color=white>";
        // Fifty levels per league, ten tournaments of five levels each. Example: level 123 gives
        // league 122/50+1 = 3 and tournament (24 % 10)+1 = 5. Level 0 gives -1/50 = 0 under
        // truncating division, so league 1, tournament 1.
        int league = (level - 1) / 50 + 1;
        score += LocalizationManager.GetText(string.Format("main_league{0}_title", league));
        score += ", ";
        int tournament = ((level - 1) / 5) % 10 + 1;
        score += "Tournament ";
        score += tournament;
        score += "</color>";

        progressDescriptionLabel[2].Refresh("popup_accountLink_Score", new string[] { score });
        confirmDescriptionLabel.Refresh("popup_accountLink_warning2_description", new string[] { GetName(SocialMedia.FacebookName) });
        mainLinkDescriptionLabel.Refresh("popup_accountLink_link_description", new string[] { GetName(SocialMedia.FacebookName) });

        gameObject.SetActive(true);
    }

    public void TryLoginToOldFacebook()
    {
        mainWindow.SetActive(false);
        confirmWindow.SetActive(true);
    }

    public void CancelLoginToOldFacebook()
    {
        mainWindow.SetActive(true);
        confirmWindow.SetActive(false);
    }

    public void LoginToOldFacebook()
    {
        // The splash covers the screen while the reload runs; both failure paths hide it.
        GameController.Instance.ascendSplash.gameObject.SetActive(true);
        PlayfabManager.Instance.ReloadToFacebookAccount(ReloadToFacebookAccountResult);        
    }

    private void ReloadToFacebookAccountResult(bool obj)
    {
        if (!obj)
        {
            ShowFailPopup(LocalizationManager.Get("popup_failed_progress_load").text, LocalizationManager.Get("popup_failed_progress_load_button").text);
            GameController.Instance.ascendSplash.gameObject.SetActive(false);

            // After a failed reload the player is logged in again if the session was lost.
            if (!PlayFabAuthentication.LoggedIn)
                PlayfabManager.Instance.LogIn();
        }
        else
        {
            // On success only the IAP prices are refreshed; this popup does not close itself here.
            PremiumShopItemController premiumController = MenuPanel.instance.premiumShop.GetComponent<PremiumShopItemController>();
            premiumController.RefreshIAPPrices();
        }
    }

    private void ShowFailPopup(string text, string buttonText)
    {
        GameController.Instance.ascendSplash.gameObject.SetActive(false);
        // The callback moves to the fail popup and is cleared before Cancel reaches Close, so it
        // runs when the fail popup closes rather than now.
        GUIController.instance.failPopup.Show(text, buttonText, onWindowCLose);
        onWindowCLose = null;
        Cancel();
    }

    public void OverrideFacebook()
    {
        PlayfabManager.Instance.OverrideFacebook(SocialMedia.FacebookToken, OverrideFacebookResult);
    }

    public void Cancel()
    {
        // Logs out of Facebook and clears CustomId before closing.
        SocialMedia.LogoutFacebook();
        PlayfabManager.Instance.CustomId = string.Empty;
        Close();
    }

    private void OverrideFacebookResult(bool obj)
    {
        // Success closes; failure goes through ShowFailPopup, which cancels and logs out.
        if (obj)
        {
            Close();
        }
        if (!obj)
        {
            ShowFailPopup(LocalizationManager.GetText("link_toFacebook_fail"), "OK");
        }
    }

    private void Close()
    {
        gameObject.SetActive(false);
        GameController.Instance.removeBlurOnWindow();
        if (onWindowCLose != null)
        {
            onWindowCLose();
            onWindowCLose = null;
        }
    }
}
