/*
 * Asset describing one language: its font name, optional font overrides keyed by keeperName, and
 * the list of localized strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MIVEFEN.Localization {
    public class LanguageResource : ScriptableObject {

        [Serializable]
        public class CustomFontName {
            public string keeperName;
            public string fontName;
        }

        public string fontName;

        public CustomFontName[] customFontNames;

        public List<LocalizedText> localizedStrings = new List<LocalizedText>();
    }
}
