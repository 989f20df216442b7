/*
 * Keeps a UI Text's font matched to the localization manager's current font, falling back to the
 * built-in Arial when none is set. It refreshes once on Start and exposes its Text and Transform
 * through the IFontLabel members.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MIVEFEN.Localization {
    public class FontLabel : MonoBehaviour, IFontLabel {
        [SerializeField]
        protected Text display;

        public Text Display {
            get {
                return this.display;
            }
        }

        private void Start() {
            Refresh();
        }

        public virtual void Refresh() {
            this.RefreshFont();
        }

        private void RefreshFont() {
            // Assigning only when the fonts differ makes repeated Refresh calls do nothing once
            // they match.
            if (LocalizationManager.CurrentFont != display.font) {
                if (LocalizationManager.CurrentFont)
                    display.font = LocalizationManager.CurrentFont;
                else
                    display.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
            }
        }

        public Transform GetTransform() {
            return this.transform;
        }

        /// <summary>
        /// In the editor, Reset fills display from the Text on the same GameObject.
        /// </summary>
        void Reset() {
            display = GetComponent<Text>();
        }
    }
}
