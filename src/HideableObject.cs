using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu object that also switches its CanvasGroup's interactivity and raycast blocking on Show and
/// off on Close. Its Reset fills the group, scroll rect and raycaster references from its own
/// GameObject.
/// </summary>
public class HideableObject : MenuObject
{
    public override void Show()
    {
        base.Show();

        groupObject.interactable = true;
        groupObject.blocksRaycasts = true;
    }

    public override void Close()
    {
        base.Close();

        groupObject.interactable = false;
        groupObject.blocksRaycasts = false;
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, so these references
    /// are filled in automatically.
    /// </summary>
    private void Reset()
    {
        groupObject = GetComponent<CanvasGroup>();
        scrollRect = GetComponent<ScrollRect>();
        raycaster = GetComponent<GraphicRaycaster>();

    }
}
