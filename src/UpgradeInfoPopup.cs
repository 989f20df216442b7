/*
 * Popup describing one basic upgrade. Show blurs the background and fills the header with the
 * name, level, boosted performance and card levels. It then fills every milestone row, adds itself
 * to the back queue and hides the menu lockers. Close removes the blur and queue entry and sets
 * the lockers again. Each row shows its required level, icon, name and bonus percent, dimmed until
 * unlocked.
 */
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeInfoPopup : MonoBehaviour, IClose {
    public LocalizedLabel nameText;
    public Text levelText;
    public Text progressText;
    public Text commonText;
    public Text rareText;

    /// <summary>
    /// One row per milestone. Show refreshes every index from 0 to list.Length - 1.
    /// </summary>
    public UpgradeInfo[] list;

    public Image icon;

    public void Close() {
        gameObject.SetActive(false);
        GUIController.instance.RemoveFromBakcQueue();
        GameController.Instance.removeBlurOnWindow();
		MenuPanel.instance.SetLockers();
    }

    public void Show(BasicUpgradeType type) {
        GameController.Instance.addBlurOnWindow();
        gameObject.SetActive(true);

        RefreshUpBar(type);

        for (int i = 0; i < list.Length; i++) {
            Refresh(type, i);
        }

        GUIController.instance.AddToBackQueue(gameObject);
        icon.sprite = SpriteHolder.instance.GetBasicUpgradeIcon(type);
        MenuPanel.instance.lockerController.HideLockers();
    }

    public void RefreshUpBar(BasicUpgradeType type) {
        // Title ids start at 1, so the upgrade type with value 0 uses
        // basicupgrades_upgrade_title_1.
        nameText.localizationId = string.Format("basicupgrades_upgrade_title_{0}", (int)type + 1);
        nameText.Refresh();
        levelText.text = BasicUpgradeParametersManager.GetUpgradeLv(type).ToString();
        BasicUpgradeParameter upgradeParamter = BasicUpgradeParametersManager.GetBasicUpgradeParameterByLv(type, BasicUpgradeParametersManager.GetUpgradeLv(type));
        // Both bonuses are fractions added to 1. A gear score of 100 with a 0.2 skill bonus and a
        // 0.5 card bonus shows 100 × 1.2 × 1.5 = 180.
        float bonus = 1 + BasicUpgradeSkillsManager.GetAllBonus(BasicUpgradeSkillBonusType.Performance, type);
        float cardBonus = 1 + CardManager.Instance.GetBonus(CardType.Normal, (int)type);
        BigNumber progress = upgradeParamter.gearScore * bonus * cardBonus;
        progressText.text = progress.GetAmount();
        commonText.text = CardManager.Instance.GetLevel(CardType.Normal, (int)type).ToString();
        rareText.text = CardManager.Instance.GetLevel(CardType.Rare, (int)type).ToString();
    }

    string GetUpgradeNameId(BasicUpgradeType type, int number) {
        string text = string.Empty;

        // Milestone numbers given to the manager start at 1, so row 0 asks about milestone 1.
        // Bonus types not listed give an empty id.
        switch (BasicUpgradeSkillsManager.GetBonusType(type, number + 1)) {
            case BasicUpgradeSkillBonusType.Performance:
                text = "basicupgrades_milestones_name_popup_1";
                break;
            case BasicUpgradeSkillBonusType.AllPerformance:
                text = "basicupgrades_milestones_name_popup_2";
                break;
            case BasicUpgradeSkillBonusType.CriticalNitroChance:
                text = "basicupgrades_milestones_name_popup_4";
                break;
            case BasicUpgradeSkillBonusType.CriticalNitroBonus:
                text = "basicupgrades_milestones_name_popup_5";
                break;
            case BasicUpgradeSkillBonusType.GoldDropped:
                text = "basicupgrades_milestones_name_popup_3";
                break;
        }

        return text;
    }

    public void Refresh(BasicUpgradeType type, int number) {

        list[number].level.gameObject.SetActive(true);
        list[number].buyIcon.sprite = SpriteHolder.instance.GetMilestoneIcon(BasicUpgradeSkillsContainer.Instance.GetBonusType(type, number + 1));
        CanvasGroup cGroup = list[number].buyIcon.GetComponent<CanvasGroup>();
        // Rows start at half alpha with their unlock level shown. Unlocked rows hide the level and
        // become fully opaque.
        cGroup.alpha = 0.5f;

        list[number].level.text = BasicUpgradeSkillsManager.GetReqLevelForLevel(type, number + 2).ToString();
        // A row counts as unlocked when its index is below the upgrade's skill level, so level 2
        // unlocks rows 0 and 1.
        if (number < BasicUpgradeSkillsManager.GetLevel(type)) {
            list[number].level.gameObject.SetActive(false);
            cGroup.alpha = 1f;
        }

        list[number].nameText.localizationId = GetUpgradeNameId(type, number);

        list[number].nameText.Refresh();

        float bonusValue = BasicUpgradeSkillsManager.GetBonus(type, number + 1);
        // Critical nitro values are shown as stored. Other bonuses are fractions scaled by 100, so
        // 0.25 reads "+25%".
        if (BasicUpgradeSkillsManager.GetBonusType(type, number + 1) != BasicUpgradeSkillBonusType.CriticalNitroChance && BasicUpgradeSkillsManager.GetBonusType(type, number + 1) != BasicUpgradeSkillBonusType.CriticalNitroBonus)
            bonusValue *= 100;

        list[number].description.text = string.Format("+{0}%", bonusValue.ToString());
    }
}
