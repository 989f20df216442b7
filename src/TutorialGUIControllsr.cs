/*
 * Runs the tutorial's GUI, passing TutorialController step events to the matching tutorial object.
 * It starts the ads tutorial and the nickname popup once their scheduled times pass, then walks
 * the player through choosing, confirming and saving a nickname, which can be filled from
 * Facebook. Game time is frozen while the nickname popups are open. After each popup change, the
 * blockTap flag and PrivacyBlock button stay locked for two real-time seconds, so taps in that
 * window are ignored.
 */
using MIVEFEN;
using MIVEFEN.PlayFabPhotonPlugin;
using System.Collections;
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialGUIControllsr : TutorialClass {
    public static TutorialGUIControllsr instance;
    public GameObject fullFade;
    public GameObject menuFade;

    // acceptPopup
    public GameObject acceptPopup;
    public LocalizedLabel acceptText;
    public GameObject acceptPopupButtons;

    //nicknamePopup
    public GameObject nicknamePopup;
    public LocalizedLabel nicknamePopupText;
    public OnScreenKeyboardField screenKeyboard;

    public Text nickname;

    public Button okButton;
    public Image okButtonImg;
    public Image changeButton;

    /// <summary>
    /// Cleared after the first launch, so Update starts the nickname coroutine only once per
    /// instance.
    /// </summary>
    bool canShowPopup = true;
    /// <summary>
    /// Only AcceptNickname sets this, and EndNicknameTutorial requires it.
    /// </summary>
    bool canEndNickname = false;

    /// <summary>
    /// Holds the chosen name from CloseNicknamePopup or AcceptNickname until EndNicknameTutorial
    /// saves it.
    /// </summary>
    string nicknameString = null;
    public Button PrivacyBlock;

    void Awake() {
        instance = this;
        // The subscription is removed again in OnDestroy, together with the keyboard callback.
        TutorialController.MakeStep += MakeStep;
        screenKeyboard.AddDoneCallback(OnKeyboardDone);
    }

    void OnDestroy() {
        screenKeyboard.RemoveDoneCallback(OnKeyboardDone);
        TutorialController.MakeStep -= MakeStep;
    }

    public BasicTutorial basic;
    public UpgradeTutorial upgrade;
    public SkillTutorial skill;
    public CardTutorial card;
    public AscendTutorial ascend;
    public CarsTutorial cars;
    public BossLoseTutorial boss;

    void Update() {
        // The ads tutorial starts only if it is unfinished, its start time is set and already
        // passed, and the main tutorial is at Finish.
        if (!PlayerPrefsController.GetBool("AdTutorialFinish") && TutorialController.adsStart > 0 && TutorialController.adsStart < Time.time && TutorialController.GetStep() == TutorialStep.Finish) {
            TutorialController.StartAdsTutorial();
        }

        // A nicknameStart of 0 or less means no popup is scheduled. Time.time is scaled time, so
        // it does not advance while timeScale is 0.
        if (!PlayerPrefsController.GetBool("NicknameFinish") && canShowPopup && TutorialController.nicknameStart > 0 && TutorialController.nicknameStart < Time.time) {
            StartCoroutine("NicknamePopupCoroutine");
            canShowPopup = false;
        }
    }

    /// <summary>
    /// Tutorial types with no case here are ignored.
    /// </summary>
    public void MakeStep(TutorialType type) {
        switch (type) {
            case TutorialType.Basic:
                basic.Steps();
                break;
            case TutorialType.Upgrade:
                upgrade.Steps();
                break;
            case TutorialType.Cars:
                cars.Steps();
                break;
            case TutorialType.Skills:
                skill.Steps();
                break;
            case TutorialType.BossLose:
                boss.Steps();
                break;
            case TutorialType.Ascending:
                ascend.Steps();
                break;
            case TutorialType.Cards:
                card.Steps();
                break;
        }
    }

    IEnumerator NicknamePopupCoroutine() {
        // Waits in one-second steps while the rater window is open, then closes all windows and
        // pauses half a second before showing the popup.
        while (GUIController.instance.rater.gameObject.activeSelf) {
            yield return new WaitForSeconds(1f);
        }

        GUIController.instance.CloseAllWindows();
        yield return new WaitForSeconds(0.5f);
        ShowNicknamePopup();
    }

    public void ShowNicknamePopup() {
        okButtonImg.sprite = SpriteHolder.instance.greenButtonSprite;
        changeButton.sprite = SpriteHolder.instance.orangeButtonSprite;
        // timeScale is set to 0 below, which is why BlockTapNickname waits in real time. A scaled
        // wait would never end while the popup is open.
        canEndNickname = false;
        blockTap = true;
        StartCoroutine("BlockTapNickname");
        nicknamePopup.SetActive(true);
        // The field starts out holding the nickname currently displayed in the game.
        screenKeyboard.text = GameController.Instance.nicknameText.text;
        nickname.text = screenKeyboard.text;
        Time.timeScale = 0;
        TimeSmoother.instance.ForceStop();
    }

    void OnKeyboardDone() {
        // An empty entry leaves the popup unchanged. Otherwise the prompt text switches and the OK
        // button becomes clickable.
        if (!string.IsNullOrEmpty(screenKeyboard.text)) {
            nicknamePopupText.localizationId = "tutorial_part1_2";
            nicknamePopupText.Refresh();
            okButtonImg.sprite = SpriteHolder.instance.greenButtonSprite;
            okButton.interactable = true;
            changeButton.sprite = SpriteHolder.instance.orangeButtonSprite;
        }
    }

    public void CloseNicknamePopup() {
        if (!blockTap) {
            // Names must be 3 to 25 characters long. A 2-character or 30-character entry resets
            // the field to the current nickname, shows the fail popup and reopens the nickname
            // popup.
            if (!string.IsNullOrEmpty(screenKeyboard.text) && screenKeyboard.text.Length >= 3 && screenKeyboard.text.Length <= 25) {
                nicknameString = screenKeyboard.text;
            } else {
                screenKeyboard.text = GameController.Instance.nicknameText.text;
                GUIController.instance.failPopup.Show(LocalizationManager.Get("nickname_to_long_popup").text, "Ok");
                nicknamePopup.SetActive(false);
                ShowNicknamePopup();
                return;
            }
            nicknamePopup.SetActive(false);
            // The accept popup opens with taps blocked for two seconds.
            StartCoroutine("BlockTapNickname");
            acceptPopup.SetActive(true);
            acceptText.Refresh();
        }
    }

    public void AcceptNickname() {
        if (!blockTap) {
            acceptPopupButtons.SetActive(false);
            canEndNickname = true;
            StartCoroutine("BlockTapNickname");
            string[] sender = new string[1];
            acceptText.localizationId = "tutorial_part1_3";
            // With no name chosen, the saved PlayerNickname (or its default) is used and stored in
            // nicknameString so EndNicknameTutorial saves it.
            if (!string.IsNullOrEmpty(nicknameString)) {
                sender[0] = nicknameString;
            } else {
                sender[0] = nicknameString = PlayerPrefsController.GetString("PlayerNickname", "Karakan");
            }
            // The name fills the single parameter of the tutorial_part1_3 text.
            acceptText.localizationParams = sender;
            acceptText.Refresh();
        }
    }

    public void ChooseAgainNickname() {
        if (!blockTap) {
            acceptPopup.SetActive(false);
            nicknamePopup.SetActive(true);
            StartCoroutine("BlockTapNickname");
        }
    }

    public void EndNicknameTutorial() {
        // Runs only after AcceptNickname and outside the tap block. It restores normal time, saves
        // the name and sets NicknameFinish, which keeps Update from scheduling the popup again.
        if (canEndNickname && !blockTap) {
            acceptPopup.SetActive(false);

            Time.timeScale = 1f;
            TimeSmoother.instance.ForceStart();

            PlayerPrefsController.SetString("PlayerNickname", nicknameString);
            PlayerPrefsController.SetBool("NicknameFinish", true);
            // The label reads back the value just saved rather than nicknameString.
            GameController.Instance.nicknameText.text = PlayerPrefsController.GetString("PlayerNickname");
            PlayfabManager.Instance.SetDisplayName();
        }
    }

    IEnumerator BlockTapNickname() {
        blockTap = true;
        PrivacyBlock.interactable = false;
        yield return new WaitForSecondsRealtime(2f);
        PrivacyBlock.interactable = true;
        blockTap = false;
    }

    #region FACEBOOK

    public void LoginFacebook() {
        if (!blockTap) {
            // When already logged in, the Facebook name goes straight into the field. Otherwise
            // PlayFab's CustomId is set from authentication before logging in, and a successful
            // login then links the account.
            if (SocialMedia.Logged) {
                screenKeyboard.SetText(SocialMedia.FacebookName);
            } else {
                PlayfabManager.Instance.CustomId = PlayFabAuthentication.CustomId;
                SocialMedia.LoginFacebook(LoginFacebookResult);
            }
        }
    }

    void LoginFacebookResult(bool obj) {
        if (obj) {
            PlayfabManager.Instance.LinkFacebook(LinkFacebookResult);
        } else {
            GUIController.instance.failPopup.Show(LocalizationManager.GetText("login_toFacebook_fail"), "OK");
        }
    }

    void LinkFacebookResult(bool success, FacebookUserData? user) {
        // A failed link that returns user data opens the conflict popup with it. A failure without
        // data logs out of Facebook and shows the fail popup.
        if (!success) {
            if (user != null) {
                GUIController.instance.facebookConflictPopup.Show(user.Value, OnFacebookConflictPopupClose);
            } else {
                SocialMedia.LogoutFacebook();
                GUIController.instance.failPopup.Show(LocalizationManager.GetText("link_toFacebook_fail"), "OK");
            }
        } else {
            screenKeyboard.SetText(SocialMedia.FacebookName);
        }
    }

    void OnFacebookConflictPopupClose() {
        // After the conflict popup closes, the Facebook name is filled in only if the session is
        // still logged in.
        if (SocialMedia.Logged) {
            screenKeyboard.SetText(SocialMedia.FacebookName);
        }
    }

    #endregion

    public BlockRaycaster raycastBlocker;

    public void BeatOpponentPopup() {
        StartCoroutine("Beat1stOpponentCoro");
    }

    IEnumerator Beat1stOpponentCoro() {
        // Waits one frame before advancing the tutorial and showing the info popup over the full
        // fade.
        yield return null;
        TutorialController.Beat1stOpponent();
        basic.ShowInfoPopup("tutorial_part1_14", true);
        fullFade.SetActive(true);
    }
}
