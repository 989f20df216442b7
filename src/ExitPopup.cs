/*
 * Quit confirmation popup: Show (skipped while a card pack exists) blurs and pauses time; Close
 * reverses; QuitGame quits.
 */
using UnityEngine;
using MIVEFEN;

public class ExitPopup : MonoBehaviour, IClose
{
    /// <summary>
    /// True only when StopTime itself paused time, so StartTime resumes only what this popup
    /// stopped.
    /// </summary>
    private bool stopTime;

    public void Show()
    {
        if (CardBoxController.cardPackExist)
        {
            return;
        }       
             
        GUIController.instance.AddToBackQueue(gameObject); 
        GameController.Instance.addBlurOnWindow();
        this.gameObject.SetActive(true);
        StopTime();
    }

    public void Close()
    {
        this.gameObject.SetActive(false);        
        GameController.Instance.removeBlurOnWindow();
        GUIController.instance.RemoveFromBakcQueue();
        StartTime();
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    private void StartTime()
    {
        // Both time methods do nothing once GetSkillTutorialFinish returns true.
        if (TutorialController.GetSkillTutorialFinish()) return;

        if (stopTime)
        {
            TimeSmoother.instance.ForceStart();
            Time.timeScale = 1.0f;
            stopTime = false;
        }
    }

    private void StopTime()
    {
        if (TutorialController.GetSkillTutorialFinish()) return;

        // Already stopped time is left alone and stopTime stays false.
        if (!TimeSmoother.instance.Stop)
        {
            TimeSmoother.instance.ForceStop();
            Time.timeScale = 0.0f;
            stopTime = true;
        }
    }
}
