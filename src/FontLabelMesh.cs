/*
 * Keeps a TextMesh's font matched to the localization manager's current font. It falls back to
 * Unity's built-in Arial font when no current font is set.
 */
using UnityEngine;

public class FontLabelMesh : MonoBehaviour {
    [SerializeField]
    protected TextMesh display;

    public virtual void Refresh() {
        this.RefreshFont();
    }

    private void RefreshFont() {
        // The inequality check makes repeated Refresh calls do nothing once the fonts already
        // match.
        if (MIVEFEN.Localization.LocalizationManager.CurrentFont != display.font) {
            if (MIVEFEN.Localization.LocalizationManager.CurrentFont)
                display.font = MIVEFEN.Localization.LocalizationManager.CurrentFont;
            else
                display.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
        }
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, which fills display
    /// from the TextMesh on the same GameObject.
    /// </summary>
    void Reset() {
        display = GetComponent<TextMesh>();
    }
}
