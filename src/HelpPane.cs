/*
 * Help pane that, when closed, hides itself and pops the top entry of the GUI back queue.
 */
using UnityEngine;

public class HelpPane : MonoBehaviour, IClose
{
    public void Close()
    {
        this.gameObject.SetActive(false);
        GUIController.instance.RemoveFromBakcQueue();
    }
}
