/*
 * Same localized-text behaviour as TMLocalizedLabel, but for a TextMesh Pro component. Refresh
 * sets the keeper's font, then looks up the text by localizationId and formats it with
 * localizationParams. Text written by RefreshExplicit blocks these lookups until an ID overload or
 * Refresh(true) clears the flag. RefreshText skips font sizing when autoSizeTextContainer is on.
 * The size check and the recompute step aside when enableAutoSizing is on.
 */
using System;
using UnityEngine;

namespace MIVEFEN.Localization {
    public class TMProLocalizedLabel : TMProFontLabel, ILocalizedLabel {
        #region Fields
        public string localizationId;
        public string[] localizationParams;
        /// <summary>
        /// When true, RefreshText returns before any lookup, so explicit text survives later
        /// Refresh calls.
        /// </summary>
        private bool isExplicitlySet;
        public float currentSizeMod = 1f;
        [HideInInspector] public float referenceSize = 1f;
        #endregion


        #region Properties
        public string text {
            get { return display.text; }
        }
        #endregion


        #region API
        public override void Refresh() {
            base.Refresh();

            RefreshText();
        }
        public void Refresh(bool clearExplicit) {
            if (clearExplicit) {
                isExplicitlySet = false;
            }

            Refresh();
        }
        public void Refresh(string id) {
            isExplicitlySet = false;
            localizationId = id;
            Refresh();
        }
        /// <summary>
        /// A call like Refresh("id") with no extra arguments binds to the single-string overload,
        /// so only this overload replaces localizationParams.
        /// </summary>
        public void Refresh(string id, params string[] locParams) {
            isExplicitlySet = false;
            localizationId = id;
            localizationParams = locParams;
            Refresh();
        }
        public void RefreshExplicit(string text) {
            isExplicitlySet = true;
            SetLabelText(text);
        }
        void RefreshText() {
            if (isExplicitlySet) return;
            if (string.IsNullOrEmpty(localizationId)) return;

            var locData = LocalizationManager.Get(localizationId);
            if (locData != null) {
                // With autoSizeTextContainer on, neither currentSizeMod nor fontSize changes, so
                // currentSizeMod keeps its earlier value or its default of 1. Otherwise size is
                // floor(sizeMod × referenceSize), e.g. 0.9 × 25 = 22.5 gives 22.
                if (!display.autoSizeTextContainer) {
                    currentSizeMod = locData.sizeMod;
                    display.fontSize = Mathf.FloorToInt(currentSizeMod * referenceSize);
                }


                // localizationParams must be non-null. An empty array uses the text as is, with
                // braces left untouched.
                if (localizationParams.Length == 0) {
                    SetLabelText(locData.text);
                } else {
                    // A format mismatch throws, and the label shows #FOARGH instead of keeping its
                    // old text. An unknown ID shows #ARGH.
                    try {
                        SetLabelText(string.Format(locData.text, localizationParams));
                    }
                    catch (Exception) {
                        SetLabelText("#FOARGH");
                    }
                }
            } else {
                SetLabelText("#ARGH");
            }

            EditorRefresh();
        }
        /// <summary>
        /// Returns true is display.fontSize is equal to current sizeMod times referenceSize.
        /// </summary>
        public bool IsReferenceSizeMatched() {
            // With enableAutoSizing on, the label counts as matched whatever fontSize holds.
            if (display.enableAutoSizing) {
                return true;
            }

            // Both sides are integers, so this is exact equality: referenceSize 30 and sizeMod 1.2
            // expect 36.
            int expectedSize = Mathf.FloorToInt(referenceSize * currentSizeMod);
            return Mathf.Approximately(Mathf.Abs(display.fontSize - expectedSize), 0);
        }

        /// <summary>
        /// Sets the referenceSize to the display.fontSize divided by the currentSizeMod.
        /// </summary>
        public void MatchReferenceSizeToCurrent() {
            // Under enableAutoSizing, referenceSize keeps its value. Otherwise 36 / 1.2 gives
            // about 30, and a sizeMod of 0 gives infinity or NaN.
            if (display.enableAutoSizing) {
                return;
            }

            referenceSize = display.fontSize / currentSizeMod;
        }
        #endregion

        #region Internal
        void EditorRefresh() {
        }

        string GetTag() {
            return "[TMProLocalizedLabel] ";
        }
        #endregion
    }
}
