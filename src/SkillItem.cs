/*
 * Shows one row of the skill list (icon, level, bonus, next-upgrade increment and cost) and buys
 * upgrades for it. Init stores the skill index and loads the icon, then UpdateValues redraws the
 * labels from SkillsManager, while Refresh handles only the buy button and its cost text. BuySkill
 * upgrades through SkillsManager and starts an animation coroutine that calls UpdateValues after a
 * delay, so the new values appear part way through the animation. The animBlock flag stops further
 * purchases while the longer unlock animation runs.
 */
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN;

public class SkillItem : MonoBehaviour {
	/// <summary>
	/// Set while the unlock animation plays; while it is true, BuySkill refuses purchases and
	/// UpgradeAnim skips its stop-and-rewind.
	/// </summary>
	private bool animBlock = false;

	public Image skillImage;
	public Text skillLv;
	public Text bonusValue;
	public Text buyAdd;
	public LocalizedLabel skillName;
	public LocalizedLabel bonusName;
	public TextManager buyCost;

	public int skillId;
	public Button buyButton;
	public SkillInfoPane skillInfo;
	public Text cardLevelText;
	public CanvasGroup fadeGroup;

	public Animation skillAnim;
	public AudioSource unlockAnimationSound;
	public AudioClip upgradeClip;
	public AudioClip unlockClip;

	public GameObject particle;

	/// <summary>
	/// Both ids are filled with the skill index plus one, so skill 0 reads the ids ending in 1.
	/// </summary>
	private const string skillNameLabel = "skills_skill_title_{0}";
	private const string skillBonusLabel = "skills_skill_bonus_title_{0}";

	public void BuySkill() {
		// A purchase needs enough soft currency, a level that still allows upgrading, and no
		// unlock animation in progress.
		if (SkillsManager.CanUpgradeSkillBySoft(skillId) && SkillsManager.CanUpgradeSkillBecauseOfSkillLv(skillId) && !animBlock)
		{
			SkillsManager.UpgradeSkill(skillId);
			// Level 1 right after upgrading means the skill was just unlocked from level 0, so the
			// unlock animation runs instead of the upgrade one.
			if (SkillsManager.GetSkillLv(skillId) == 1)
			{
				animBlock = true;
				StartCoroutine("UnlockAnim");
			}
			else
			{
				StartCoroutine("UpgradeAnim");
			}
		}
	}

	System.Collections.IEnumerator UpgradeAnim()
	{
		// Stopping and rewinding lets quick repeated purchases replay the upgrade animation from
		// its first frame.
		if (skillAnim.isPlaying && !animBlock)
		{
			skillAnim.Stop("Skill_upgrade");
			skillAnim.Rewind("Skill_upgrade");
		}
		skillAnim.Play("Skill_upgrade");
		unlockAnimationSound.clip = upgradeClip;
		unlockAnimationSound.Play();
		// The labels change 0.25 seconds into the animation rather than on the click.
		yield return new WaitForSeconds(0.25f);
		UpdateValues();
		yield break;
	}

	System.Collections.IEnumerator UnlockAnim()
	{
		unlockAnimationSound.clip = unlockClip;
		unlockAnimationSound.Play();
		skillAnim.Play("Skill_unlock");
		yield return new WaitForSeconds(1.30f);
		UpdateValues();
		// The flag is cleared only after the 1.3 second wait, so BuySkill stays locked for the
		// whole unlock animation.
		animBlock = false;
		yield break;
	}

	public void Init(int _skillId) {
		skillId = _skillId;

		skillImage.sprite = SpriteHolder.instance.GetSkillIcon((SkillID)(skillId));

		UpdateValues();
	}

	public void Refresh() {
		if (SkillsManager.CanUpgradeSkillBecauseOfSkillLv(skillId)) {
			if (buyButton != null) {
				buyButton.gameObject.SetActive(true);
			}
			if (SkillsManager.CanUpgradeSkillBySoft(skillId)) {
				if (buyButton.image != null) {
					buyButton.image.sprite = SpriteHolder.instance.greenButtonSprite;
				}
				// The first argument stays a literal {0}, which TextManager.SetText replaces with
				// the cash sprite tag, so the result is "{0}" followed by the cost amount.
				buyCost.SetText(string.Format("{0}{1}", "{0}", SkillsManager.GetSkillUpgradeCost(skillId).GetAmount()), IconIndex.Cash, -5);
			} else {
				if (buyButton.image != null) {
					buyButton.image.sprite = SpriteHolder.instance.grayButtonSprite;
				}
				buyCost.SetText(string.Format("{0}{1}", "{0}", SkillsManager.GetSkillUpgradeCost(skillId).GetAmount()), IconIndex.GrayCash, -5);

			}

		} else {
			buyButton.gameObject.SetActive(false);
		}
	}

	void SetBonus(Text item, float bonus) {
		// Skills 0 and 4 hold fractions shown as percent (0.25 shows 25%); skills 2 and 3 hold
		// percent values and get a plus sign; the rest show the raw number.
		if (skillId == 0 || skillId == 4) {
			item.text = string.Format("{0}%", (bonus * 100.0f));
		} else if (skillId == 2 || skillId == 3) {
			item.text = string.Format("+{0}%", bonus);
		} else {
			item.text = bonus.ToString();
		}
	}

	void SetBuyAdd(float value) {
		// At level 35 or above the increment label is left unchanged.
		if (SkillsManager.GetSkillLv(skillId) < 35) {
			if (SkillsManager.GetSkillLv(skillId) > 0) {
				if (skillId == 0 || skillId == 4) {
					buyAdd.text = string.Format("+{0}%", Mathf.RoundToInt(value * 100f));

				} else if (skillId == 1) {
					buyAdd.text = string.Format("+{0} Tap/s", value);
				} else if (skillId == 2 || skillId == 3) {
					buyAdd.text = string.Format("+{0}%", value);
				} else {
					buyAdd.text = string.Format("+{0}", value);
				}
			} else {
				buyAdd.text = LocalizationManager.GetText("skills_button_unlock");
			}
		}
	}

	void SetLevel() {
		if (SkillsManager.GetSkillLv(skillId) > 0) {
			skillLv.text = SkillsManager.GetSkillLv(skillId).ToString();
		} else {
			// A locked skill at level 0 displays level 1.
			int lv = 1;
			skillLv.text = lv.ToString();
		}
	}


	public void UpdateValues() {
		SetLevel();
		skillName.localizationId = string.Format(skillNameLabel, skillId + 1);
		skillName.Refresh();

		bonusName.localizationId = string.Format(skillBonusLabel, skillId + 1);
		bonusName.Refresh();

		// When the current bonus is not positive, the overload called with 1 supplies the shown
		// value instead.
		if (SkillsManager.GetSkillBonus(skillId) > 0.0f)
			SetBonus(bonusValue, SkillsManager.GetSkillBonus(skillId));
		else
			SetBonus(bonusValue, SkillsManager.GetSkillBonus(skillId, 1));

		SetBuyAdd(SkillsManager.Skill_BoostValueUpgradeIncrease(skillId));

		cardLevelText.text = CardManager.Instance.GetLevel(CardType.Legendary, skillId).ToString();

		// Locked skills are drawn at 40 percent opacity.
		if (SkillsManager.GetSkillLv(skillId) == 0) {
			fadeGroup.alpha = 0.40f;
		} else {
			fadeGroup.alpha = 1.0f;
		}
	}

	public void ShowInfo() {
		// The info pane opens only for unlocked skills.
		if (SkillsManager.GetSkillLv(skillId) > 0) {
			skillInfo.Init(skillId);
			skillInfo.Show();
		}

	}


}
