/*
 * One card in the ascend upgrade list, bound to an AscendBase. Init sets the localized name,
 * portrait, bonus label and current values. UpdateAscendValues recomputes the level, bonus texts
 * and cost button from AscendManager, CardManager and the player's ascend amount. Buying plays an
 * animation and applies the upgrade after a short delay. The list controller sets waitingForTap on
 * a newly hired member; the next tap only clears it, and buying is blocked until then.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AscendTeamMemberItem : MonoBehaviour
{
    private InfoPopupController infoPopup;

    public InfoPopupController InfoPopup
    {
        set => infoPopup = value;
    }

    public Button buyButton;
    public Image teamMemberPortrait;
    public Text lv;

    public Text bonusName3;
    public MIVEFEN.Localization.LocalizedLabel nameDisplay;
    public TextManager ascendCost;

    public Text cardLevel;

    public MIVEFEN.Localization.LocalizedLabel bonus1Lable;
    public MIVEFEN.Localization.LocalizedLabel bonus2Label;


    public MIVEFEN.Localization.LocalizedLabel bonusName2;

    public Animation animations;

    /// <summary>
    /// While true, BuyUpgradeAscend does nothing, and the next ShowPopup call clears the flag
    /// instead of opening the info popup.
    /// </summary>
    public bool waitingForTap;

    public GameObject newMemberParticle;
    public GameObject upgradeParticle;
    public GameObject upgradeGlows;

    public GameObject textToUnlock;
    public GameObject lvLabel;

    public AscendBase ascendBase;

    public AudioSource audioSource;

    public AudioClip upugradeSound;
    public AudioClip waitSound;
    public AudioClip newMember;
    public AudioClip sellMember;

    /// <summary>
    /// Stores the base first because every later step reads ascendBase. The localization keys and
    /// the portrait are chosen by the integer value of its type.
    /// </summary>
    public void Init(AscendBase _ascendBase)
    {
        ascendBase = _ascendBase;

        nameDisplay.localizationId = string.Format("ascend_upgrade_title_{0}", (int)ascendBase.type);
        nameDisplay.Refresh();


        teamMemberPortrait.sprite = SpriteHolder.instance.GetAscendIcon(ascendBase.type);

        UpdateAscendValues();

        RefreshBonusLabel(_ascendBase);
    }

    /// <summary>
    /// Used while a new member waits for its reveal tap. ShowTexts turns the same labels back on
    /// and switches the button to the green sprite.
    /// </summary>
    public void HideTexts()
    {
        lvLabel.SetActive(false);
        lv.gameObject.SetActive(false);
        bonusName3.gameObject.SetActive(false);
        nameDisplay.gameObject.SetActive(false);
        ascendCost.gameObject.SetActive(false);
        cardLevel.gameObject.SetActive(false);
        bonus1Lable.gameObject.SetActive(false);
        bonus2Label.gameObject.SetActive(false);
        bonusName2.gameObject.SetActive(false);
        buyButton.image.sprite = SpriteHolder.instance.grayButtonSprite;

    }
    public void ShowTexts()
    {
        lvLabel.SetActive(true);
        lv.gameObject.SetActive(true);
        bonusName3.gameObject.SetActive(true);
        nameDisplay.gameObject.SetActive(true);
        ascendCost.gameObject.SetActive(true);
        cardLevel.gameObject.SetActive(true);
        bonus1Lable.gameObject.SetActive(true);
        bonus2Label.gameObject.SetActive(true);
        bonusName2.gameObject.SetActive(true);
        buyButton.image.sprite = SpriteHolder.instance.greenButtonSprite;
    }

    /// <summary>
    /// Fills the single parameter with the matching skill title for the five skill cooldown and
    /// duration pairs. For any other type the parameter stays null, since a new string array starts
    /// with null elements.
    /// </summary>
    private void RefreshBonusLabel(AscendBase _ascendBase)
    {
        bonus1Lable.localizationId = string.Format("ascend_upgrade_bonus1_title_{0}", (int)ascendBase.type);

        bonus1Lable.localizationParams = new string[1];
        switch (_ascendBase.type)
        {
            case AscendType.Skill1Cooldown:
            case AscendType.Skill1Duration:
                bonus1Lable.localizationParams[0] = MIVEFEN.Localization.LocalizationManager.GetText("skills_skill_title_1");
                break;
            case AscendType.Skill2Cooldown:
            case AscendType.Skill2Duration:
                bonus1Lable.localizationParams[0] = MIVEFEN.Localization.LocalizationManager.GetText("skills_skill_title_2");
                break;
            case AscendType.Skill3Cooldown:
            case AscendType.Skill3Duration:
                bonus1Lable.localizationParams[0] = MIVEFEN.Localization.LocalizationManager.GetText("skills_skill_title_3");
                break;
            case AscendType.Skill4Cooldown:
            case AscendType.Skill4Duration:
                bonus1Lable.localizationParams[0] = MIVEFEN.Localization.LocalizationManager.GetText("skills_skill_title_4");
                break;
            case AscendType.Skill5Cooldown:
            case AscendType.Skill5Duration:
                bonus1Lable.localizationParams[0] = MIVEFEN.Localization.LocalizationManager.GetText("skills_skill_title_5");
                break;
        }

        bonus1Lable.Refresh();
    }

    /// <summary>
    /// Needs enough ascend currency for the upgrade cost and no pending reveal tap. The coroutine
    /// is started by its name.
    /// </summary>
    public void BuyUpgradeAscend()
    {
        if (PlayerAmountController.Instance.AscendAmount >= ascendBase.ascendUpgradeCost && !waitingForTap)
        {
            StartCoroutine("PlayUpgradeAnim");
        }
    }

	/// <summary>
	/// Restarts the level-up animation from its first frame if one is already playing. The upgrade
	/// is applied 0.3 seconds after the animation and sound start, and the base returned by
	/// AscendManager replaces the stored one before the values are redrawn.
	/// </summary>
	IEnumerator PlayUpgradeAnim()
    {
        if (animations.isPlaying)
        {
            animations.Stop();
            animations.Rewind();
        }
        animations.Play("level_up_anim_2");

        audioSource.clip = upugradeSound;
        audioSource.Play();

        yield return new WaitForSeconds(0.3f);
        ascendBase = AscendManager.UpgradeAscend(ascendBase.upgradeid);

        UpdateAscendValues();
    }

    /// <summary>
    /// Formats the bonus parameter by type. Crit chance shows the fraction times 100, unrounded,
    /// with a plus and percent sign; the soft and idle types show it rounded; durations and boss
    /// time show the raw value with a plus; upgrade cost shows a minus percent; the opponent
    /// multiplier shows a percent with no sign; any other type shows the raw value. For example, a
    /// bonus of 0.25 on SoftForBoss gives "+25%".
    /// </summary>
    private void SetBonus()
    {
				

        if (ascendBase.type == AscendType.CritChance)
        {
            bonusName2.localizationId = string.Format("ascend_upgrade_bonus1_number_{0}", (int)ascendBase.type);
            bonusName2.localizationParams[0] = string.Format("+{0}%", AscendManager.GetAscendBonus(ascendBase.type) * 100);
            bonusName2.Refresh();
        }
        else if (ascendBase.type == AscendType.SoftForOpponent || ascendBase.type == AscendType.SoftForBoss || ascendBase.type == AscendType.MoreAscendResource || ascendBase.type == AscendType.BonusWhenIdle)
        {
            bonusName2.localizationId = string.Format("ascend_upgrade_bonus1_number_{0}", (int)ascendBase.type);
            bonusName2.localizationParams[0] = string.Format("+{0}%", Mathf.RoundToInt(AscendManager.GetAscendBonus(ascendBase.type) * 100));
            bonusName2.Refresh();
        }
        else if (ascendBase.type == AscendType.Skill1Duration || ascendBase.type == AscendType.Skill2Duration || ascendBase.type == AscendType.Skill3Duration || ascendBase.type == AscendType.Skill4Duration || ascendBase.type == AscendType.Skill5Duration || ascendBase.type == AscendType.BossTime)
        {
            bonusName2.localizationId = string.Format("ascend_upgrade_bonus1_number_{0}", (int)ascendBase.type);
            bonusName2.localizationParams[0] = string.Format("+{0}", AscendManager.GetAscendBonus(ascendBase.type));
            bonusName2.Refresh();
        }
        else if (ascendBase.type == AscendType.LessUpgradeCost)
        {
            bonusName2.localizationId = string.Format("ascend_upgrade_bonus1_number_{0}", (int)ascendBase.type);
            bonusName2.localizationParams[0] = string.Format("-{0}%", AscendManager.GetAscendBonus(ascendBase.type) * 100);
            bonusName2.Refresh();
        }
        else if (ascendBase.type == AscendType.SoftForOpponentMultiplier)
        {
            bonusName2.localizationId = string.Format("ascend_upgrade_bonus1_number_{0}", (int)ascendBase.type);
            bonusName2.localizationParams[0] = string.Format("{0}%", AscendManager.GetAscendBonus(ascendBase.type) * 100);
            bonusName2.Refresh();
        }
        else
        {
            bonusName2.localizationId = string.Format("ascend_upgrade_bonus1_number_{0}", (int)ascendBase.type);
            bonusName2.localizationParams[0] = AscendManager.GetAscendBonus(ascendBase.type).ToString();
            bonusName2.Refresh();
        }
    }

    public void UpdateAscendValues()
    {
        // cardLevel shows only the epic card level, while lv adds the ascend upgrade level to it,
        // e.g. upgrade level 3 and card level 2 give 5.
        cardLevel.text = CardManager.Instance.GetLevel(CardType.Epic, (int)ascendBase.type).ToString();

        lv.text = (AscendManager.GetAscendUpgradeLv((int)ascendBase.type) + CardManager.Instance.GetLevel(CardType.Epic, (int)ascendBase.type)).ToString();

        SetBonus();

        bonusName3.text = string.Format("+{0}%", Mathf.RoundToInt(AscendManager.GetAscendUpgradeBonusSoft(ascendBase.upgradeid) * 100));

        string costValue = ascendBase.ascendUpgradeCost.GetAmount();

        // An affordable cost gets the normal icon and a green, clickable button; otherwise the
        // card gets the gray icon and a disabled button.
        if (PlayerAmountController.Instance.AscendAmount >= ascendBase.ascendUpgradeCost)
        {
            ascendCost.SetText(string.Format("{0}{1}", "{0}", costValue), IconIndex.Ascend, -2);
            buyButton.image.sprite = SpriteHolder.instance.greenButtonSprite;
            buyButton.interactable = true;
        }
        else
        {
            ascendCost.SetText(string.Format("{0}{1}", "{0}", costValue), IconIndex.GrayAscend, -2);
            buyButton.image.sprite = SpriteHolder.instance.grayButtonSprite;
            buyButton.interactable = false;
        }

        // Runs after the affordability branch, so a zero cost always ends as a disabled gray
        // button labelled MAX, overriding that branch.
        if (ascendBase.ascendUpgradeCost.GetAmountFloat() == 0)
        {
            buyButton.image.sprite = SpriteHolder.instance.grayButtonSprite;
            ascendCost.SetText("MAX");
            buyButton.interactable = false;
        }
    }

    public void Remove()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// The first tap on a member waiting for its reveal only clears waitingForTap, which lets the
    /// controller's reveal coroutine continue. Later taps open the shared info popup for this card.
    /// </summary>
    public void ShowPopup()
    {
        if (waitingForTap)
        {
            waitingForTap = false;
            return;
        }

        infoPopup.Init(this);
        infoPopup.Show();
    }

}
