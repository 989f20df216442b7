using System.Collections.Generic;
using MIVEFEN.Localization.Support;
using UnityEngine;

namespace MIVEFEN.Localization {
    /// <summary>
    /// Texts and fonts of the current language, loaded on first use from the LanguageResource at
    /// Resources/Localization/&lt;language id&gt;.
    /// </summary>
    public static class LocalizationManager {
        const string forceEnglishKey = "ForceEnglish";

        static Dictionary<string, LocalizedText> texts;
        static Font currentFont;
        static readonly Dictionary<string, CustomFontKeeper> fontKeepers = new Dictionary<string, CustomFontKeeper>() {
            { TMProFontKeeper.NameKey, new TMProFontKeeper() }
        };

        /// <summary>
        /// Saved on the device; the options pane toggles it and reloads the scene.
        /// </summary>
        public static bool ForceEnglish {
            get { return PlayerPrefs.GetInt(forceEnglishKey, 0) == 1; }
            set { PlayerPrefs.SetInt(forceEnglishKey, value ? 1 : 0); }
        }

        /// <summary>
        /// The device language is English and only English is shipped, so forced or not the id is
        /// "en".
        /// </summary>
        public static string CurrentLangId {
            get { return "en"; }
        }

        public static Font CurrentFont {
            get {
                Load();
                return currentFont;
            }
        }

        /// <summary>
        /// The entry with this id, or null when the language has none.
        /// </summary>
        public static LocalizedText Get(string id) {
            Load();
            LocalizedText text;
            return texts.TryGetValue(id, out text) ? text : null;
        }

        /// <summary>
        /// A missing id gives the id itself.
        /// </summary>
        public static string GetText(string id) {
            LocalizedText text = Get(id);
            return text != null ? text.text : id;
        }

        /// <summary>
        /// The text with {0}, {1}... replaced by args.
        /// </summary>
        public static string GetText(string id, params string[] args) {
            return string.Format(GetText(id), args);
        }

        public static T GetFontKeeper<T>(string name) where T : CustomFontKeeper {
            Load();
            CustomFontKeeper keeper;
            return fontKeepers.TryGetValue(name, out keeper) ? keeper as T : null;
        }

        static void Load() {
            if (texts != null) return;

            LanguageResource language = Resources.Load<LanguageResource>("Localization/" + CurrentLangId);
            texts = new Dictionary<string, LocalizedText>();
            foreach (LocalizedText text in language.localizedStrings) {
                texts[text.id] = text;
            }
            currentFont = Resources.Load<Font>(language.fontName);
            foreach (LanguageResource.CustomFontName custom in language.customFontNames) {
                fontKeepers[custom.keeperName].LoadFont(custom.fontName);
            }
        }
    }
}
