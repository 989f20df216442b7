/*
 * Runs the on-screen offer button. Init makes it visible, applies localized artwork and hooks mask
 * toggling to the menu panel's show and close events. If the last offered pack resolves, it then
 * counts down to that offer's end once per second. The countdown stops and the button hides when
 * time runs out or the offered car is already unlocked. Pressing the button opens the offer window
 * unless the tutorial is waiting for a turn.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StarterpackButton : MonoBehaviour
{
    private StarterPackData currentStarterPack;
    /// <summary>
    /// This is the offer start time from StarterPackManager plus the pack's activeTime seconds.
    /// </summary>
    private DateTime starterpackEndTime;

    public Text timeText;
    public Animator animationController;
    public Image[] maskImages;
    public Image[] localizationSprites;
    public Image[] localizationMaskSprites;
    /// <summary>
    /// Kept so a new countdown stops the running one before starting.
    /// </summary>
    private Coroutine timeCoroutine;

    public void Init()
    {
        SetGraphic();
        // Masks are hidden while the menu panel is shown and restored when it closes.
        MenuPanel.instance.ShowAction += DisableMask;
        MenuPanel.instance.CloseAction += EnableMask;
        gameObject.SetActive(true);
        // The stored index is -1 when nothing has been offered; the countdown starts only when the
        // lookup returns a pack.
        int starterPackIndex = GameController.Instance.starterPackManager.LoadLastStarterPackIndex();
        if (StarterPackContainer.Instance.GetStarterPack(starterPackIndex) != null)
        {
            currentStarterPack = StarterPackContainer.Instance.GetStarterPack(starterPackIndex);
            int time = currentStarterPack.activeTime;
            starterpackEndTime = GameController.Instance.starterPackManager.starterPackStartTime.AddSeconds(time);
            StartTime();
        }
    }

    public void ActiveParticles(bool value)
    {
    }

    private void DisableMask()
    {
        for (int i = 0; i < maskImages.Length; i++)
        {
            maskImages[i].enabled = false;
        }
    }

    private void EnableMask()
    {
        for (int i = 0; i < maskImages.Length; i++)
        {
            maskImages[i].enabled = true;
        }
    }

    public void Show()
    {
        // While the tutorial waits for a turn, presses are ignored.
        if (TutorialController.GetStep() == TutorialStep.WaitForTurn)
        {
            return;
        }
        GUIController.instance.ShowStarterPackButtonFunction();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void StartTime()
    {
        if (timeCoroutine != null)
        {
            StopCoroutine(timeCoroutine);
        }
        timeCoroutine = StartCoroutine("TimeCoroutine");
    }

    /// <summary>
    /// starter_car_1 counts as bought once car 3 is unlocked, and starter_car_2 once car 6 is, in
    /// line with the unlock checks StarterPackManager applies before offering them.
    /// </summary>
    private bool CarBuyed()
    {
        bool byond10Car = ("starter_car_1" == currentStarterPack.iapID) && CarManager.Instance.IsCarUnlock(3);
        bool byond20Car = ("starter_car_2" == currentStarterPack.iapID) && CarManager.Instance.IsCarUnlock(6);
        if (byond10Car || byond20Car)
        {
            return true;
        }
        return false;
    }

    private IEnumerator TimeCoroutine()
    {
        // If the end time has already passed, the loop is skipped and the button hides at once.
        TimeSpan t = starterpackEndTime - PlayfabManager.Instance.ServerTime;
        while (t > TimeSpan.Zero)
        {
            if (CarBuyed())
            {
                break;
            }
            t = starterpackEndTime - PlayfabManager.Instance.ServerTime;
            // Shows hours, minutes and seconds as two digits each, so 1 h 5 min 9 s reads
            // "01:05:09". Hours is only the hours component, so a remaining time of a day or more
            // drops the days.
            timeText.text = string.Format("{0}:{1}:{2}", t.Hours.ToString("D2"), t.Minutes.ToString("D2"), t.Seconds.ToString("D2"));
            yield return new WaitForSeconds(1.0f);
        }
        Hide();
    }

    private void SetGraphic()
    {
        for (int i = 0; i < localizationSprites.Length; i++)
        {
            localizationSprites[i].sprite = SpriteHolder.instance.GetLocalizedSprite(LanguageSpriteType.SpecialOffer);
        }

        for (int i = 0; i < localizationMaskSprites.Length; i++)
        {
            localizationMaskSprites[i].sprite = SpriteHolder.instance.GetLocalizedSprite(LanguageSpriteType.SpecialOfferMask);
        }
    }
}
