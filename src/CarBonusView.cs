/*
 * Shows a car's bonus type and its strength, with the base value scaled up by the garage level.
 * Init fills both labels; SetBonusActive hides the view for a car with no bonus.
 */
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

public class CarBonusView : MonoBehaviour
{
    public Text bonusValue;
    public Text bonusLabel;

    public void Init(BonusData data)
    {
        SetBonusLabel(data.type);
        SetBonusValue(data);
    }

    public void SetBonusActive(CarBonusType type)
    {
        if (type == CarBonusType.None)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    private void SetBonusLabel(CarBonusType type)
    {
        string text = string.Empty;
        switch (type)
        {
            // The None type still gets its own label key, paired with the not-available value text
            // set in SetBonusValue.
            case CarBonusType.None:
                text = "garage_bonus_NA_left";
                break;
            case CarBonusType.Performance:
                text = "garage_bonus_performance";
                break;
            case CarBonusType.IdleGold:
                text = "garage_bonus_offline_gold";
                break;
            case CarBonusType.LongerSkillDuration:
                text = "garage_bonus_skill_duration";
                break;
            case CarBonusType.BonusCollectCurrency:
                text = "garage_bonus_collect_current";
                break;
            case CarBonusType.GuildPoints:
                text = "garage_bonus_guild_points";
                break;
            case CarBonusType.TournamentPerformance:
                text = "garage_bonus_tournament_performance";
                break;
            default:
                break;
        }

        bonusLabel.text = LocalizationManager.GetText(text);
    }

    private void SetBonusValue(BonusData data)
    {
        // The first garage level adds nothing, and levels below one are clamped the same way.
        int level = GarageManager.Instance.GetLevel() -1;
        if (level < 0)
        {
            level = 0;
        }

        // Each level above the first adds a tenth of the base. For example, base 0.2 at garage
        // level 4 gives 0.1 * 3 * 0.2 = 0.06, shown as about 26% (+6%).
        float bonusPerLevel = 0.1f * level * data.value;

        if (data.type == CarBonusType.None)
        {
            bonusValue.text = LocalizationManager.GetText("garage_bonus_NA_right");
        }
        else
        {
            string bonusForLevel;
            // The #.# format prints nothing for zero, so the zero case is written out.
            if (bonusPerLevel == 0)
            {
                bonusForLevel = "0";
            }
            else
            {
                bonusForLevel = (bonusPerLevel*100).ToString("#.#");
            }
            
            bonusValue.text = string.Format("{0}% (+{1}%)", (data.value+bonusPerLevel)*100, bonusForLevel);
        }
    }
}
