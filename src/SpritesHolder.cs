/*
 * Scene-wide sprite lookup, reached through the static instance, that maps enum values to entries
 * in inspector arrays. At startup it loads a language-specific LanguageSpriteHolder asset from
 * Resources.
 */
using System;
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

public class SpriteHolder : MonoBehaviour
{
    #region PUBLIC FIELDS

    public static SpriteHolder instance;

    public LanguageSpriteHolder languageSprites;
    public Sprite grayButtonSprite;
    public Sprite greenButtonSprite;
    public Sprite orangeButtonSprite;

    public Sprite blueBackground;
    public Sprite greenBackground;
    public Sprite checkWheel;
    public Sprite perkCash;
    public Sprite iconCash;
    public Sprite iconPremium;
    public Sprite iconAscend;
    public Sprite iconCollect;
    public Sprite blueprintSprite;
    public Sprite perkKey;

    public Sprite[] basicUpgradeIcons;
    public Sprite[] skillIcons;
    public Sprite[] milestoneIcons;
    public Sprite[] ascendIcons;
    public Sprite[] cardBackground;
    public Sprite[] cardProgressBar;
    public Sprite[] diamondPackIcons;
    public Sprite[] dailyIcons;
    public Sprite[] mapPreviewIcons;

    #endregion


    #region PUBLIC METHODS

    private void Awake()
    {
        // Only the first instance registers itself and loads language sprites; later ones leave
        // the static instance unchanged.
        if (instance == null)
        {
            instance = this;

            // Russian gets its own holder asset; any other language id uses the default one.
            if (LocalizationManager.CurrentLangId == "ru")
            {
                languageSprites = Resources.Load<LanguageSpriteHolder>("LanguageSpriteHolder_ru");
            }
            else
            {
                languageSprites = Resources.Load<LanguageSpriteHolder>("LanguageSpriteHolder");

            }
        }
    }

    public Sprite GetBasicUpgradeIcon(BasicUpgradeType type)
    {
        int id = (int)type;
        // Ids past the end clamp to the last icon: with 5 icons, id 7 returns index 4.
        if (id >= basicUpgradeIcons.Length)
            id = basicUpgradeIcons.Length - 1;
        return basicUpgradeIcons[id];
    }

    public Sprite GetSkillIcon(SkillID id)
    {
        return skillIcons[(int)id];
    }

    public Sprite GetMilestoneIcon(BasicUpgradeSkillBonusType type)
    {
        return milestoneIcons[(int)type];
    }

    public Sprite GetAscendIcon(AscendType type)
    {
        // The enum is offset by one, so value 1 maps to the first icon.
        return ascendIcons[(int)type - 1];
    }

    public Sprite GetCardBackground(CardType type)
    {
        return cardBackground[(int)type];
    }

    public Sprite GetCardProgressBar(CardType type)
    {
        return cardProgressBar[(int)type];
    }

    public Sprite GetLocalizedSprite(LanguageSpriteType type)
    {
        for (int i = 0; i < languageSprites.sprites.Length; i++)
        {
            // Returns the first matching entry's defaultSprite, never russianSprite; language is
            // handled by which holder Awake loaded. Returns null if no entry matches.
            if (languageSprites.sprites[i].type == type)
                return languageSprites.sprites[i].defaultSprite;
        }
        return null;
    }

    public Sprite GetMapPreviewIcon(string name)
    {
        Sprite sprite = Array.Find<Sprite>(mapPreviewIcons, m => m.name == name);

        // Unity's bool conversion also treats a destroyed sprite as missing. An unknown name falls
        // back to the first preview, or to null if the array is empty.
        if (!sprite)
        {
            if (mapPreviewIcons.Length > 0)
                sprite = mapPreviewIcons[0];
        }

        return sprite;
    }

    #endregion
}

/// <summary>
/// Pairs a sprite type with a default and a Russian sprite; GetSprite picks one by the current
/// language id.
/// </summary>
[System.Serializable]
public struct LanguageSprites
{
    public LanguageSpriteType type;
    public Sprite defaultSprite;
    public Sprite russianSprite;

    public Sprite GetSprite()
    {
        if (MIVEFEN.Localization.LocalizationManager.CurrentLangId == "ru")
        {
            return russianSprite;
        }
        else
        {
            return defaultSprite;
        }
    }
}
