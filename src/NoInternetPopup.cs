/*
 * Popup that adds a window blur and a back-queue entry on Show; Close removes all three.
 */
using UnityEngine;

public class NoInternetPopup : MonoBehaviour, IClose
{
    public void Show()
    {
        GameController.Instance.addBlurOnWindow();
        this.gameObject.SetActive(true);
        GUIController.instance.AddToBackQueue(this.gameObject);
    }
    public void Close()
    {
        gameObject.SetActive(false);
        GameController.Instance.removeBlurOnWindow();
        GUIController.instance.RemoveFromBakcQueue();
    }
}
