/*
 * Fills an ascend-upgrade popup for the AscendBase that AscendManager returns for an ID. Init
 * writes the fixed and soft-bonus labels, card level, portrait, max level, wrapped description,
 * name and combined level. It then calls SetBonus and LabelBonus1Name for the type-specific lines.
 * The total level is upgradelv plus the Epic card level indexed by (int)ascendBase.type. SetBonus
 * also writes currentBonus and nextBonus back into that AscendBase object.
 */
using UnityEngine;

public class NewCrewMemberWindow : MonoBehaviour 
{
    public TextMesh level;
    public TextMesh bonusValue1;
    public TextMesh bonusNext1;
    public TextMesh bonusValue2;
    public TextMesh bonusNext2;
    public TextMesh cardLevel;
    public TextMesh nameLabel;
    public TextMesh description;
    public TextMesh bonusName1;
    public TextMesh bonusName2;
    public TextMesh maxLevel;
    public SpriteRenderer portait;

    AscendBase ascendBase;

    public void Init(int ID)
    {
        ascendBase = AscendManager.GetAscendBaseById(ID);

        bonusName2.text = MIVEFEN.Localization.LocalizationManager.GetText("ascend_upgrade_bonus2_title");
        // The soft bonus is a fraction shown as a rounded percent: 0.137 becomes 13.7, then 14,
        // then "+14%".
        bonusValue2.text = string.Format("+{0}%", Mathf.RoundToInt(AscendManager.GetAscendUpgradeBonusSoft(ascendBase.upgradeid) * 100));
        bonusNext2.text = string.Format("+{0}%", Mathf.RoundToInt(AscendManager.GetAscendUpgradeBonusSoftForNextLevel(ascendBase.upgradeid) * 100));
        cardLevel.text = CardManager.Instance.GetLevel(CardType.Epic, (int)ascendBase.type).ToString();
        portait.sprite = SpriteHolder.instance.GetAscendIcon(ascendBase.type);
        // The localized prefix and the max level are joined with a single space.
        maxLevel.text = MIVEFEN.Localization.LocalizationManager.GetText("ascend_popup_maxlvl") + " " + AscendManager.GetMaxLevel(ascendBase.upgradeid);
        SetDescription();
        nameLabel.text = MIVEFEN.Localization.LocalizationManager.GetText(string.Format("ascend_upgrade_title_{0}", (int)ascendBase.type));
        // Uses (int)ascendBase.type as the card index, as elsewhere for the card level.
        level.text = ascendBase.upgradelv + " (+" + CardManager.Instance.GetLevel(CardType.Epic, (int)ascendBase.type) + ")";
        SetBonus();
        LabelBonus1Name();
    }


    /// <summary>
    /// Adds a line break after the first space found at or past each multiple of 50 characters. For
    /// example, with spaces at 48 and 53, the first break goes after index 53. The next break then
    /// needs a space at index 100 or later, counted in the lengthened string. s.Length is read on
    /// every pass, so the loop also covers the text shifted by each inserted newline.
    /// </summary>
    void SetDescription()
    {
        string s = MIVEFEN.Localization.LocalizationManager.GetText(string.Format("ascend_popup_description_{0}", (int)ascendBase.type));
        int multiplier = 1;
        for (int i = 50; i < s.Length; i++)
        {
            if(i / 50 >= multiplier)
            {
                if (s[i].Equals(' '))
                {
                    s = s.Insert(i+1, System.Environment.NewLine);
                    multiplier++;
                }
            }
        }
        description.text = s;
    }

    void SetBonus()
    {
        string currentBonus = string.Empty;
        string nextBonus = string.Empty;
        // The next bonus is taken at one level above the current total; with upgradelv 4 and card
        // level 2 this compares level 6 with level 7.
        ascendBase.nextBonus = AscendManager.GetAscendBonus((int)ascendBase.type, ascendBase.upgradelv + CardManager.Instance.GetLevel(CardType.Epic, (int)ascendBase.type) + 1);
        ascendBase.currentBonus = AscendManager.GetAscendBonus((int)ascendBase.type, ascendBase.upgradelv + CardManager.Instance.GetLevel(CardType.Epic, (int)ascendBase.type));
        
        if(ascendBase.type == AscendType.CritChance || ascendBase.type == AscendType.BonusWhenIdle)
        {
            // These two types are shown as percentages with the scaled value left unrounded.
            currentBonus = string.Format("+{0}%", ascendBase.currentBonus * 100);
            nextBonus = string.Format("+{0}%", ascendBase.nextBonus * 100);
        }
        else if(ascendBase.type == AscendType.SoftForOpponent || ascendBase.type == AscendType.SoftForBoss || ascendBase.type == AscendType.MoreAscendResource)
        {
            // These types are rounded to a whole percent before formatting.
            currentBonus = string.Format("+{0}%", Mathf.RoundToInt(ascendBase.currentBonus * 100));
            nextBonus = string.Format("+{0}%", Mathf.RoundToInt(ascendBase.nextBonus * 100));
        }
        else if (ascendBase.type == AscendType.Skill1Duration ||
            ascendBase.type == AscendType.Skill2Duration ||
            ascendBase.type == AscendType.Skill3Duration ||
            ascendBase.type == AscendType.Skill4Duration ||
            ascendBase.type == AscendType.Skill5Duration ||
            ascendBase.type == AscendType.BossTime)
        {
            // Duration types show the raw value with a plus sign and no percent.
            currentBonus = string.Format("+{0}", ascendBase.currentBonus);
            nextBonus = string.Format("+{0}", ascendBase.nextBonus);
        }
        else if (ascendBase.type == AscendType.LessUpgradeCost)
        {
            // The cost reduction is shown as a negative percent.
            currentBonus = string.Format("-{0}%", ascendBase.currentBonus * 100);
            nextBonus = string.Format("-{0}%", ascendBase.nextBonus * 100);
        }
        else if (ascendBase.type == AscendType.SoftForOpponentMultiplier)
        {
            // The multiplier is shown as a percent with no sign.
            currentBonus = string.Format("{0}%", ascendBase.currentBonus * 100);
            nextBonus = string.Format("{0}%", ascendBase.nextBonus * 100);
        }
        else
        {
            // Every other type shows its raw value with no sign or unit.
            currentBonus = string.Format("{0}", ascendBase.currentBonus);
            nextBonus = string.Format("{0}", ascendBase.nextBonus);
        }

        // The localized label is used as a format pattern, with the formatted bonus taking the
        // place of {0}.
        string label = MIVEFEN.Localization.LocalizationManager.GetText(string.Format("ascend_upgrade_bonus1_number_{0}", (int)ascendBase.type));
        bonusValue1.text = string.Format(label, currentBonus);
        bonusNext1.text = string.Format(label, nextBonus);
    }
    
    void LabelBonus1Name()
    {
        string name = MIVEFEN.Localization.LocalizationManager.GetText(string.Format("ascend_upgrade_bonus1_title_{0}", (int)ascendBase.type));

		// Turns "{0} cooldown" into "{0}\ncooldown", so the skill name inserted below ends the
		// first line.
		name = name.Replace("{0} ", "{0}\n");

        // Only the skill cooldown and duration types fill {0}, with the title of skill 1–5. Other
        // types keep the text after the replacement, including any literal {0}.
        switch (ascendBase.type)
        {
            case AscendType.Skill1Cooldown:
            case AscendType.Skill1Duration:
                name = string.Format(name, MIVEFEN.Localization.LocalizationManager.GetText("skills_skill_title_1"));
                break;
            case AscendType.Skill2Cooldown:
            case AscendType.Skill2Duration:
                name = string.Format(name, MIVEFEN.Localization.LocalizationManager.GetText("skills_skill_title_2"));
                break;
            case AscendType.Skill3Cooldown:
            case AscendType.Skill3Duration:
                name = string.Format(name, MIVEFEN.Localization.LocalizationManager.GetText("skills_skill_title_3"));
                break;
            case AscendType.Skill4Cooldown:
            case AscendType.Skill4Duration:
                name = string.Format(name, MIVEFEN.Localization.LocalizationManager.GetText("skills_skill_title_4"));
                break;
            case AscendType.Skill5Cooldown:
            case AscendType.Skill5Duration:
                name = string.Format(name, MIVEFEN.Localization.LocalizationManager.GetText("skills_skill_title_5"));
                break;
            default:
                break;
        }
        bonusName1.text = name;
    }
}
