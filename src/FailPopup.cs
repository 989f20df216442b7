/*
 * Single-button message popup with blur; it hides the tutorial nickname popup while open,
 * restoring it afterwards.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FailPopup : MonoBehaviour, IClose
{
    public Text popupText;
    public Text buttonText;
    /// <summary>
    /// Records whether the nickname popup was visible at Show, so Close reopens it only in that
    /// case.
    /// </summary>
    bool nickNameActive;

    private Action onWindowCLose;

    public void Show(string text, string buttonText, Action onCLose = null)
    {
        GameController.Instance.addBlurOnWindow();
        onWindowCLose = onCLose;
        popupText.text = text;
        this.buttonText.text = buttonText;
        gameObject.SetActive(true);
        GUIController.instance.AddToBackQueue(gameObject);

        if(GameController.Instance.tutorialGUI.nicknamePopup.activeSelf)
        {
            nickNameActive = true;
            GameController.Instance.tutorialGUI.nicknamePopup.SetActive(false);        
        }
        else
        {
            nickNameActive = false;
        }
    }

    public void Close()
    {
        GameController.Instance.removeBlurOnWindow();
        GUIController.instance.RemoveFromBakcQueue();
        gameObject.SetActive(false);

        if (nickNameActive)
        {
            GameController.Instance.tutorialGUI.nicknamePopup.SetActive(true);
        }

        // Cleared after running, so reusing the popup cannot fire an old callback.
        if (onWindowCLose != null)
        {
            onWindowCLose();
            onWindowCLose = null;
        }
    }
}
