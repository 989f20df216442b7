using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Perk bonus row; the label key is the perk description plus "_name".
/// </summary>
public class StarterPackPerkBonusView : MonoBehaviour
{
    public Image icon;
    public Text bonusText;
    public LocalizedLabel labelText;

    public void Init(PerkType type, int count)
    {
        SetTexts(type, count);
        SetIcon(type);
    }

    private void SetTexts(PerkType type, int count)
    {
        PerkData data = PerkContainer.Instance.GetPerkData(type);
        bonusText.text = string.Format("+{0}", count);
        labelText.Refresh(data.description + "_name");
    }

    private void SetIcon(PerkType type)
    {
        switch (type)
        {
            case PerkType.Soft:
                icon.sprite = SpriteHolder.instance.perkCash;
                break;
            case PerkType.CriticalNitro:
                icon.sprite = SpriteHolder.instance.skillIcons[3];
                break;
            case PerkType.RandomBlueprint:
                icon.sprite = SpriteHolder.instance.blueprintSprite;
                break;
            // Perk types not listed keep whatever icon was already set.
            default:
                break;
        }
    }
}
