/*
 * Confirmation popup. Show opens it with a blur and a back-queue entry. The yes button runs the
 * assigned action, then Close undoes the blur and queue entry and clears the action, so each Show
 * needs a fresh action.
 */
using System;
using UnityEngine;

public class YesNoPopup : MonoBehaviour, IClose {
    public Action yesButtonAction;

    public void Show() {
        gameObject.SetActive(true);
        GameController.Instance.addBlurOnWindow();
        GUIController.instance.AddToBackQueue(gameObject);
    }

    public void Close() {
        gameObject.SetActive(false);
        GameController.Instance.removeBlurOnWindow();
        GUIController.instance.RemoveFromBakcQueue();
        // Closing by any path also drops the action, so it cannot run on a later open.
        yesButtonAction = null;
    }

    public void YesButtonAction() {
        if (yesButtonAction != null) {
            yesButtonAction();
        }
        Close();
    }
}
