/*
 * Options screen that slides in from above. Show enables input, loads the sliders from
 * AudioController, tweens to y 0, refreshes the button labels and hides the menu lockers after
 * 0.35 s. Close reverses this, tweens up by the canvas height, clears alpha after 0.5 s and
 * reapplies the MenuPanel lockers. Buttons toggle notifications, forced English (which reloads the
 * scene), and Google and Facebook login. The Facebook flow pauses time until a result path calls
 * OnFacebookClose.
 */
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN.Localization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using MIVEFEN.PlayFabPhotonPlugin;
using DG.Tweening;
using Facebook.Unity;
using MIVEFEN;

public class OptionsPane : MonoBehaviour, IClose, IGuiControl
{
    public GraphicRaycaster canvasParent;
    public CanvasGroup group;
    public StatisticsPane statisticsPane;
    public GameObject helpPane;
    public Slider music;
    public Slider sound;
    public LocalizedLabel notificationButtonText;
    public LocalizedLabel facebookButtonText;
    public LocalizedLabel googleButtonText;
    public LocalizedLabel languageButtonText;
    public Image facebookButton;
    private RectTransform rectTransform;
    
    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    void RefreshNotificationButton()
    {
        if(PlayerDataController.IsNotificationsOn())
        {
            notificationButtonText.Refresh("gameoptions_turnoff_text");
        }
        else
        {
            notificationButtonText.Refresh("gameoptions_turnon_text");
        }
    }

    /// <summary>
    /// RefreshFacebookButton and SetFacebookButton both write facebookButtonText; Show calls
    /// SetFacebookButton later, so its label is the one left showing.
    /// </summary>
    void RefreshFacebookButton()
    {
        if (!SocialMedia.Logged)
        {
            facebookButtonText.Refresh("gameoptions_login_text");
        }
        else
        {
            facebookButtonText.Refresh("gameoptions_google_logout");
        }
    }

    /// <summary>
    /// Reuses the notification toggle's keys: forced English on shows the turn-off text.
    /// </summary>
    void RefreshLanguageButton()
    {
            if (LocalizationManager.ForceEnglish)
            {
                languageButtonText.Refresh("gameoptions_turnoff_text");
            }
            else
            {
                languageButtonText.Refresh("gameoptions_turnon_text");
            }
    }

    public void ShowHelp()
    {
        helpPane.SetActive(true);
        GUIController.instance.AddToBackQueue(helpPane);
    }

    public void ShowStatistics()
    {
        statisticsPane.Show();
    }
    
    /// <summary>
    /// With no network reachability only the popup shows. Otherwise login is toggled and the label
    /// is refreshed at once, and after a logout it is re-read once more 5 s later.
    /// </summary>
    public void LoginToGoogle()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GUIController.instance.noInternetPopup.Show();
        }
        else
        {
            if (SocialMedia.IsLoggedToGoogle())
            {
                SocialMedia.LogoutFromGoogle();
                GoogleLogOutCheck();
            }
            else
            {
                SocialMedia.LoginToGoogle();
            }
            SetGoogleButton();
        }
    }

    /// <summary>
    /// Time.timeScale 0 pauses play during login and is only restored in OnFacebookClose. CustomId
    /// is set here for the link step and cleared if login fails.
    /// </summary>
    public void LoginToFacebook()
    {
        if (!SocialMedia.Logged)
        {
            Time.timeScale = 0;
            PlayfabManager.Instance.CustomId = PlayFabAuthentication.CustomId;
            SocialMedia.LoginFacebook(LoginFacebookResult);
        }
    }

    private void LoginFacebookResult(bool obj)
    {
        if (obj)
        {
            PlayfabManager.Instance.LinkFacebook(LinkFacebookResult);
        }
        else
        {
            PlayfabManager.Instance.CustomId = string.Empty;
            GUIController.instance.failPopup.Show(LocalizationManager.GetText("login_toFacebook_fail"), "OK", OnFacebookClose);
        }
        SetFacebookButton();
    }

    /// <summary>
    /// A failure with user data opens the conflict popup; a failure without it logs out of Facebook
    /// and shows the fail popup. All paths reach OnFacebookClose.
    /// </summary>
    private void LinkFacebookResult(bool success, FacebookUserData? user)
    {
        if (!success)
        {
            if (user != null)
            {
                GUIController.instance.facebookConflictPopup.Show(user.Value, OnFacebookClose);
            }
            else
            {
                SocialMedia.LogoutFacebook();
                GUIController.instance.failPopup.Show(LocalizationManager.GetText("link_toFacebook_fail"), "OK", OnFacebookClose);
            }
        }
        else
        {
            OnFacebookClose();
        }
    }

    private void OnFacebookClose()
    {
        SetFacebookButton();
        Time.timeScale = 1;
    }

    /// <summary>
    /// Re-enables the main camera and cancels a pending HideCam, so a quick close doesn't leave the
    /// camera off.
    /// </summary>
    public void OnHide()
    {
        MainCam.instance.EnableCamera();
        CancelInvoke("HideCam");
    }

    private void HideCam()
    {
        MainCam.instance.DisableCamera();
    }

    public void OnShow()
    {
        Invoke("HideCam", 0.6f);
    }

    public void Show()
    {
        GUIController.instance.WillShowFullScreenWindow();

        OnShow();

        canvasParent.enabled = true;
        group.alpha = 1;

        group.interactable = true;
        group.blocksRaycasts = true;

        music.value = AudioController.Instance.MusicVolume;
        sound.value = AudioController.Instance.SoundVolume;
        GameController.Instance.AddFullScreenWindow();


        rectTransform.DOKill();
        rectTransform.DOLocalMoveY(0, 0.5f);
        RefreshFacebookButton();
        RefreshNotificationButton();
        RefreshLanguageButton();        
        ProgressBarController.instance.BlockAnimation = true;
        // Stops a pending alphaTo0 from an earlier Close, which would otherwise zero the alpha
        // after reopening; it also stops pending language and Google checks.
        StopAllCoroutines();
        StartCoroutine("HideLockers");

        SetFacebookButton();
        SetGoogleButton();
    }

    private IEnumerator HideLockers()
    {
        yield return new WaitForSeconds(0.35f);
        MenuPanel.instance.lockerController.HideLockers();
    }
    
    /// <summary>
    /// Flips forced English, then the coroutine waits 1 s, spawns the loader, sets ascendFlag and
    /// reloads GameScene so the new language applies.
    /// </summary>
    public void SwitchLanguage()
    {
        if(!LocalizationManager.ForceEnglish)
            LocalizationManager.ForceEnglish = true;
        else
            LocalizationManager.ForceEnglish = false;
        
        StartCoroutine("SwitchLanguageCoroutine");
    }
    IEnumerator SwitchLanguageCoroutine()
    {
        yield return new WaitForSeconds(1);
        Instantiate(GUIController.instance.loaderBlendPrefab);
        AscendManager.ascendFlag = true;
        AdRewardController.Instance.BackFromPause();
        SceneManager.LoadScene("GameScene");
    }

    public void Close()
    {
        GUIController.instance.WillHideFullScreenWindow();
        OnHide();
        canvasParent.enabled = false;

        group.interactable = false;
        group.blocksRaycasts = false;
        GUIController.instance.RemoveFromBakcQueue();
        ProgressBarController.instance.BlockAnimation = false;

        rectTransform.DOKill();
        // Slides up by the canvas height; alphaTo0 clears alpha once the 0.5 s tween has run.
        rectTransform.DOLocalMoveY(GUIController.instance.mainCanvas.rect.height, 0.5f);
        StartCoroutine("alphaTo0");
        // Restores the tab lockers that Show hid.
        MenuPanel.instance.SetLockers();
        GameController.Instance.RemoveFullScreenWindow();
    }

    IEnumerator alphaTo0()
    {
        yield return new WaitForSeconds(0.5f);
        group.alpha = 0;
    }

    public void SetSoundVolume()
    {
        AudioController.Instance.SoundVolume = sound.value;
    }

    public void SetMusicVolume()
    {
        AudioController.Instance.MusicVolume = music.value;
    }

    /// <summary>
    /// Turning notifications off deletes the scheduled ones before saving the new status.
    /// </summary>
    public void ChangeNotificationStatus()
    {
        if(PlayerDataController.IsNotificationsOn())
        {
            NotificationManager.Instance.DeleteAllNotifications();
            PlayerDataController.SetNotificationsStatus(false);
        }
        else
        {
            PlayerDataController.SetNotificationsStatus(true);
        }
        RefreshNotificationButton();
    }

    public void SetFacebookButton()
    {
        if (SocialMedia.Logged)
        {
            facebookButton.sprite = SpriteHolder.instance.grayButtonSprite;
            facebookButtonText.Refresh("gameoptions_buttons_loggedin");
        }
        else
        {
            facebookButton.sprite = SpriteHolder.instance.greenButtonSprite;
            facebookButtonText.Refresh("gameoptions_login_text");
        }
    }

    public void SetGoogleButton()
    {
        if (SocialMedia.IsLoggedToGoogle())
        {
            googleButtonText.Refresh("gameoptions_google_logout");
        }
        else
        {
            googleButtonText.Refresh("gameoptions_login_text");
        }
    }

    public void GoogleLogOutCheck()
    {
        StartCoroutine("GoogleLogOutCheckCoroutine");
    }

    IEnumerator GoogleLogOutCheckCoroutine()
    {
        yield return new WaitForSeconds(5f);
        SetGoogleButton();
    }
}
