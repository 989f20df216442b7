using UnityEngine;

namespace MIVEFEN.Localization {
    /// <summary>
    /// UI Text label that reads its text and size from LocalizationManager by localizationId.
    /// Once text is set directly, it stays until a Refresh with an id clears the explicit flag.
    /// </summary>
    public class LocalizedLabel : FontLabel, ILocalizedLabel {
        public string localizationId;
        /// <summary>
        /// Never null, as Unity serializes it.
        /// </summary>
        public string[] localizationParams = new string[0];
        private bool isExplicitlySet;
        public float currentSizeMod = 1f;
        [HideInInspector] public float referenceSize = 1f;

        public string text {
            get { return display.text; }
        }

        public override void Refresh() {
            base.Refresh();

            RefreshText();
        }

        public void Refresh(string id) {
            isExplicitlySet = false;
            localizationId = id;
            Refresh();
        }

        public void Refresh(string id, params string[] locParams) {
            isExplicitlySet = false;
            localizationId = id;
            localizationParams = locParams;
            Refresh();
        }

        public void RefreshExplicit(string text) {
            isExplicitlySet = true;
            display.text = text;
        }

        /// <summary>
        /// Same rules as TMLocalizedLabel: size is the entry's modifier times the reference size,
        /// a format mismatch shows "#FOARGH" and a missing entry "#ARGH".
        /// </summary>
        void RefreshText() {
            if (isExplicitlySet) return;
            if (string.IsNullOrEmpty(localizationId)) return;

            var locData = LocalizationManager.Get(localizationId);
            if (locData != null) {
                currentSizeMod = locData.sizeMod;
                display.fontSize = Mathf.FloorToInt(currentSizeMod * referenceSize);
                if (localizationParams.Length == 0) {
                    display.text = locData.text;
                } else {
                    try {
                        display.text = string.Format(locData.text, localizationParams);
                    }
                    catch (System.Exception) {
                        display.text = "#FOARGH";
                    }
                }
            } else {
                display.text = "#ARGH";
            }
        }

        public bool IsReferenceSizeMatched() {
            int expectedSize = Mathf.FloorToInt(referenceSize * currentSizeMod);
            return display.fontSize == expectedSize;
        }

        public void MatchReferenceSizeToCurrent() {
            referenceSize = display.fontSize / currentSizeMod;
        }
    }
}
