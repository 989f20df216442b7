using System;

namespace MIVEFEN.Localization {
    /// <summary>
    /// One entry of a language: its id, the text and the font size modifier (1 keeps the
    /// reference size).
    /// </summary>
    [Serializable]
    public class LocalizedText {
        public string id;
        public string text;
        public float sizeMod = 1f;
    }
}
