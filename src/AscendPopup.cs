/*
 * Confirmation popup for ascending, kept on the GUI back queue while it is open. AscendActions
 * closes this popup and its pane controller before calling AscendManager.ASCEND_RESET.
 */
using UnityEngine;
using MIVEFEN;

public class AscendPopup : MonoBehaviour, IClose
{
    public AscendPaneController controller;

    public SharePopup sharePopup;

    public void Show()
    {
        gameObject.SetActive(true);
        GUIController.instance.AddToBackQueue(gameObject);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        GUIController.instance.RemoveFromBakcQueue();
    }

    public void AscendActions()
    {
        Close();
        controller.Close();

        AscendManager.ASCEND_RESET();

    }

    public void ShowSharePopup()
	{
		sharePopup.Show();
	}
}
