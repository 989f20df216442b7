/*
 * Asset holding a serialized array of per-language sprites for the localization code.
 */
using MIVEFEN.Localization;
using UnityEngine;

public class LanguageSpriteHolder : ScriptableObject {
    public LanguageSprite[] sprites;
}
