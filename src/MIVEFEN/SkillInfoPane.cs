/*
 * Fills and shows the detail popup for one skill. Init takes a zero-based skill id and builds
 * one-based localization ids from it. It writes the current and next-level bonus, level, duration,
 * cooldown, icon and legendary card level. Show and Close add or remove the blur, the back-queue
 * entry and the lockers.
 */
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN.Localization;

namespace MIVEFEN
{
    public class SkillInfoPane : MonoBehaviour, IClose
    {
        public Text levelValue;
        public Text bonusName;
        public Text durationValue;
        public Text cooldownValue;

        public Text bonusNameNext;

        public LocalizedLabel skillName;
        public LocalizedLabel description;
        public LocalizedLabel bonusLabel;

        public Text cardLevel;
        public Image icon;

        const string skillNameLabel = "skills_skill_title_{0}";
        const string skillBonusLabel = "skills_skill_bonus_title_{0}";
        const string skillDescriptionLabel = "skills_skill_popup_description_{0}";
        const string skillBoostTitleLabel = "skills_skill_popup_boost_title_{0}";

        public void Show() {
            GameController.Instance.addBlurOnWindow();
            gameObject.SetActive(true);
            GUIController.instance.AddToBackQueue(gameObject);
            MenuPanel.instance.lockerController.HideLockers();
        }

        public void Close() {
            GameController.Instance.removeBlurOnWindow();
            gameObject.SetActive(false);
            GUIController.instance.RemoveFromBakcQueue();
            MenuPanel.instance.SetLockers();
        }	

        public void Init(int skillId)
        {
            // Localization ids are one-based: skill id 0 uses skills_skill_title_1.
            skillName.localizationId = string.Format(skillNameLabel, skillId + 1);
            skillName.Refresh();

            description.localizationId = string.Format(skillDescriptionLabel, skillId + 1);
            description.Refresh();

            bonusLabel.localizationId = string.Format(skillBoostTitleLabel, skillId + 1);
            bonusLabel.Refresh();

            SetBonus(bonusName, SkillsManager.GetSkillBonus(skillId), skillId);

            // Level 35 is treated as the cap; from there the next-level field shows MAX instead of
            // a bonus.
            if(SkillsManager.GetSkillLv(skillId) < 35)
            {
                SetBonus(bonusNameNext, SkillsManager.GetSkillBonusForNextLevel(skillId), skillId);
            }
            else
            {
                SetMaxBonus(bonusNameNext);
            }

            levelValue.text = SkillsManager.GetSkillLv(skillId).ToString();

            skillName.localizationId = string.Format(skillNameLabel, skillId + 1);
            skillName.Refresh();

            DurationDisplay(skillId);
            CooldownDisplay(skillId);

            icon.sprite = SpriteHolder.instance.skillIcons[skillId];

            // The card level comes from the legendary card with the same index as the skill.
            cardLevel.text = CardManager.Instance.GetLevel(CardType.Legendary, skillId).ToString();
        }

        private void DurationDisplay(int skillId) {
            // Ascend bonus ids interleave per skill, with cooldown at odd ids and duration at even
            // ids: skill 1 reads duration bonus 4 and cooldown bonus 3.
            int bonusId = 2 + 2 * skillId;
            float duration = AscendManager.GetAscendBonus(bonusId);
            // The ascend bonus is added before the car multiplier: base 10, bonus 2 and multiplier
            // 1.5 show "18s [+2]".
            float skillDuration = SkillsManager.GetSkillDuration(skillId) + duration;
            skillDuration *= CarManager.Instance.GetBonus(CarBonusType.LongerSkillDuration);
            durationValue.text = string.Format("{0}s [+{1}]", skillDuration, duration);
        }

        private void CooldownDisplay(int skillId) {
            int bonusId = 1 + 2 * skillId;
            float duration = AscendManager.GetAscendBonus(bonusId);
            float coolDown = SkillsManager.GetSkillCooldown(skillId) + AscendManager.GetAscendBonus(bonusId);
            // The cooldown adds the ascend bonus the same way but gets no car multiplier, and its
            // bracket shows the bonus without a plus sign.
            cooldownValue.text = string.Format("{0}s [{1}]", coolDown, duration);
        }

        private void SetBonus(Text item, float bonus, int skillId) {
            // The format depends on the skill. Ids 0 and 4 are scaled by 100, so 0.25 shows 25%.
            // Ids 2 and 3 get a plus sign, so 15 shows +15%. Other ids show the plain number.
            if (skillId == 0 || skillId == 4)
            {
                item.text = string.Format("{0}%", bonus * 100);
            }
            else if (skillId == 2 || skillId == 3)
            {
                item.text = string.Format("+{0}%", bonus);
            }
            else
            {
                item.text = bonus.ToString();
            }
        }

        private void SetMaxBonus(Text item) {
            item.text = "MAX";
        }
    }
}
