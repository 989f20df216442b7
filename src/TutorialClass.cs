/*
 * Serves as the base for the tutorial sections, holding the shared info popup, the finger pointer
 * and the blockTap gate. ShowInfoPopup pauses the game, then positions and fills the popup and
 * briefly blocks taps. CloseInfoPopup acts only when taps are not blocked: it hides the fades and
 * popup, restarts the game, then optionally advances the tutorial step and calls MakeAction, in
 * that order. Subclasses override DeactiveFades and MakeAction, and use the coroutine helpers to
 * show a popup after windows close or a menu unlocks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialClass : MonoBehaviour
{
    /// <summary>
    /// While true, CloseInfoPopup ignores taps. BlockTap and the subclasses raise and clear it.
    /// </summary>
    protected bool blockTap;
    protected bool makeStepOnClose;
    protected bool makeActionOnCLose;

    public FingerMover fingerMover;

    public GameObject infoPopup;
    public MIVEFEN.Localization.LocalizedLabel infoText;
    public TextManager textManager;

    /// <summary>
    /// Passing stop as false leaves the game running, but the time smoother is still force-stopped
    /// and the popup still shown.
    /// </summary>
    public void ShowInfoPopup(string textID, bool stop = true) {
        if (stop) {
            GameController.Instance.StopGame();
        }

        MIVEFEN.TimeSmoother.instance.ForceStop();
        StartCoroutine("BlockTap");
        switchPopupPosition();


        // Only the CollectInfo step fills this with a <sprite=1> rich-text tag. No branch clears
        // it, so later popups keep the parameters last set.
        if (TutorialController.GetStep() == TutorialStep.CollectInfo) {
            infoText.localizationParams = new string[] { string.Format("<sprite={0}>", 1) };
        }
        
        infoText.localizationId = textID;
        infoText.Refresh();
        textManager.SetText(infoText.text);
        infoPopup.SetActive(true);
    }

    public void CloseInfoPopup() {
        if (!blockTap) {
            fingerMover.clicked = true;
            GameController.Instance.globalButtonSource.Play();
            DeactiveFades();
            MIVEFEN.TimeSmoother.instance.ForceStart();
            infoPopup.SetActive(false);
            GameController.Instance.StartGame();
            // The step changes before MakeAction runs, so a subclass's MakeAction switches on
            // whatever step ChangeStep leaves, not on the one the popup was shown for.
            if (makeStepOnClose) {
                TutorialController.ChangeStep(TutorialController.currentTutorial);
            }

            if (makeActionOnCLose) {
                MakeAction();
            }
        }
    }

    public void ClosePopupWithoutActions() {
            DeactiveFades();
            MIVEFEN.TimeSmoother.instance.ForceStart();
            infoPopup.SetActive(false);
            // Unlike CloseInfoPopup, this skips the blockTap check, the step change and
            // MakeAction, and sets the time scale directly instead of calling StartGame.
            Time.timeScale = 1;
    }

    IEnumerator WatForAnim() {
        blockTap = true;
        yield return new WaitForSeconds(3f);
        blockTap = false;
    }

    /// <summary>
    /// Places the popup 300 above centre for most of the listed steps, and 320 below centre for
    /// UpgradeCard, CloseAlbum, Turn and AdsSwipe. Any other step gets it centred.
    /// </summary>
    void switchPopupPosition() {
        switch (TutorialController.GetStep()) {
            case TutorialStep.PlayerPerformance:
                infoPopup.transform.localPosition = new Vector3(0, 300, 0);
                break;
            case TutorialStep.BuyUpgrade:
                infoPopup.transform.localPosition = new Vector3(0, 300, 0);
                break;
            case TutorialStep.CloseParts:
                infoPopup.transform.localPosition = new Vector3(0, 300, 0);
                break;
            case TutorialStep.UnlockSkill:
                infoPopup.transform.localPosition = new Vector3(0, 300, 0);
                break;
            case TutorialStep.CloseSkill:
                infoPopup.transform.localPosition = new Vector3(0, 300, 0);
                break;
            case TutorialStep.BuyEngine:
                infoPopup.transform.localPosition = new Vector3(0, 300, 0);
                break;
            case TutorialStep.CloseCarParts:
                infoPopup.transform.localPosition = new Vector3(0, 300, 0);
                break;
            case TutorialStep.CardPacks:
                infoPopup.transform.localPosition = new Vector3(0, 300, 0);
                break;
            case TutorialStep.IronPack:
                infoPopup.transform.localPosition = new Vector3(0, 300, 0);
                break;
            case TutorialStep.OpenAlbum:
                infoPopup.transform.localPosition = new Vector3(0, 300, 0);
                break;
            case TutorialStep.UpgradeCard:
                infoPopup.transform.localPosition = new Vector3(0, -320, 0);
                break;
            case TutorialStep.CloseAlbum:
                infoPopup.transform.localPosition = new Vector3(0, -320, 0);
                break;
            case TutorialStep.AscendAction:
                infoPopup.transform.localPosition = new Vector3(0, 300, 0);
                break;
            case TutorialStep.AscendInfoPopup:
                infoPopup.transform.localPosition = new Vector3(0, 300, 0);
                break;
            case TutorialStep.AscendLeagueInfo:
                infoPopup.transform.localPosition = new Vector3(0, 300, 0);
                break;
            case TutorialStep.Turn:
                infoPopup.transform.localPosition = new Vector3(0, -320, 0);
                break;
            case TutorialStep.AdsSwipe:
                infoPopup.transform.localPosition = new Vector3(0, -320, 0);
                break;
            default:
                infoPopup.transform.localPosition = new Vector3(0, 0, 0);
                break;
        }
    }

    /// <summary>
    /// Runs on each ShowInfoPopup. If taps were free, it blocks them for 0.5 s of real time, or 1.5
    /// s on the two BeatFirstOpponent steps. If a caller had already set blockTap, it waits 1.5 s
    /// and then clears it. Real-time waits are unaffected by Time.timeScale.
    /// </summary>
    protected IEnumerator BlockTap() {
        if (!blockTap) {
            blockTap = true;
            if (TutorialController.GetStep() == TutorialStep.BeatFirstOpponentPopup || TutorialController.GetStep() == TutorialStep.BeatFirstOpponentEnd) {
                yield return new WaitForSecondsRealtime(1.5f);
            }
            else {
                yield return new WaitForSecondsRealtime(.5f);
            }
            
            blockTap = false;
        }
        else {
            yield return new WaitForSecondsRealtime(1.5f);
            blockTap = false;
        }
    }

    public virtual void DeactiveFades() {

    }
    public virtual void MakeAction() {

    }

    /// <summary>
    /// Closes windows, waits 0.5 s, unlocks menu locker lockerID, waits 1 s more, then shows the
    /// popup with the finger on it. Both waits use scaled time.
    /// </summary>
    protected IEnumerator UnlockMenuAndStartTut(int lockerID, string textID) {
        GUIController.instance.CloseAllWindows();
        yield return new WaitForSeconds(.5f);
        MenuPanel.instance.UnlockMenu(lockerID);
        yield return new WaitForSeconds(1f);
        ShowInfoPopup(textID);
        fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
    }

    protected IEnumerator CloseWindowsAndShowPopup(string textID) {
        GUIController.instance.CloseAllWindows();
        GUIController.instance.CloseAllWindows();
        yield return new WaitForSeconds(.5f);
        ShowInfoPopup(textID);
        fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
    }

    /// <summary>
    /// Returns the rect's width and height. If t has no RectTransform, reading rt.rect throws.
    /// </summary>
    protected Vector2 GetRectSize(Transform t) {
        RectTransform rt = t.GetComponent<RectTransform>();
        return new Vector2(rt.rect.width, rt.rect.height);
    }

    protected IEnumerator SwitchCamera() {
        yield return new WaitForSeconds(.25f);
        GameController.Instance.blend.ChangeCameraFrame("GamePlayCamera");
    }
}
