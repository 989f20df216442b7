/*
 * Serializable pairing of a sprite slot type with its default Sprite.
 */
using UnityEngine;
using System;

[Serializable]
public struct LanguageSprite
{
    public LanguageSpriteType type;

    public Sprite defaultSprite;
}
