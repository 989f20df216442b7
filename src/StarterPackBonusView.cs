/*
 * One reward row in a pack window: Init writes the amount as "+N" text and sets the icon and
 * description label from the unit type.
 */
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

public class StarterPackBonusView : MonoBehaviour
{
    public Image icon;
    public Text bonusText;
    public LocalizedLabel labelText;

    public void Init(UnitType type, float amount)
    {
        SetText(amount);
        SetIcon(type);
    }

    private void SetText(float amount)
    {
        // amount.ToString() keeps fractions, so 250 shows "+250" and 2.5 shows "+2.5".
        bonusText.text = string.Format("+{0}", amount.ToString());
    }

    private void SetIcon(UnitType type)
    {
        // Soft changes only the icon and keeps the previous label; the other listed types also
        // switch the label's localization id and refresh it. Types not listed leave the icon as it
        // was.
        switch (type)
        {
            case UnitType.Soft:
                icon.sprite = SpriteHolder.instance.iconCash;
                break;
            case UnitType.Ascend:
                icon.sprite = SpriteHolder.instance.iconAscend;
                labelText.localizationId = "pack_credits_desc";
                labelText.Refresh();
                break;
            case UnitType.Premium:
                icon.sprite = SpriteHolder.instance.diamondPackIcons[0];
                labelText.localizationId = "pack_diamond_desc";
                labelText.Refresh();
                break;
            case UnitType.Collect:
                icon.sprite = SpriteHolder.instance.iconCollect;
                labelText.localizationId = "pack_coins_desc";
                labelText.Refresh();
                break;
        }
    }
}
