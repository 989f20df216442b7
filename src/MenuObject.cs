using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every menu tab: Show makes the tab's group visible and lets its raycaster and scroll
/// take input, Close hides it and turns both off. The scroll and raycaster are optional.
/// </summary>
public class MenuObject : MonoBehaviour
{
    public CanvasGroup groupObject;
    public ScrollRect scrollRect;
    public GraphicRaycaster raycaster;

    public virtual void Show()
    {
        SetVisible(true);
    }

    public virtual void Close()
    {
        SetVisible(false);
    }

    private void SetVisible(bool visible)
    {
        groupObject.alpha = visible ? 1 : 0;
        if (scrollRect != null)
        {
            scrollRect.enabled = visible;
        }
        if (raycaster != null)
        {
            raycaster.enabled = visible;
        }
    }
}
