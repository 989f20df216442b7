/*
 * Fills one card's display from its type and index: Init sets the icon, the new-card badge and
 * progress bar, the owned-count label, then the texts. Every part reads the same card's state from
 * CardManager.Instance, and icons come from SpriteHolder.instance, so both must exist before Init
 * runs. The four helpers touch separate fields, and each is called once per Init.
 */
using UnityEngine;
using MIVEFEN.Localization;

public class CardViewer : MonoBehaviour
{
    public GameObject newIcon;
    public GameObject cardTypeIcon;
    public SpriteRenderer icon;
    public SpriteRenderer shadow;
    public Transform progressBar;
    public TextMesh cardsCount;
    public GameObject counterCircle;
    public TextMesh quantityValue;
    
    public TMLocalizedLabel upgradeInfo;
    public TextMesh upgradeValue;
    public TextMesh nextLevelValue;
    public TextMesh cardLevelText;
    public TextMesh cardNameText;
    
    /// <summary>
    /// count is shown only as the separate "X" counter; the quantity and progress figures come from
    /// CardManager instead.
    /// </summary>
    public void Init(CardType type, int index, int count, bool newCard = false)
    {
        SetIcon(type, index);
        SetProgressBar(type, index, newCard);
        SetCount(count);
        setText(type,index);
    }

    private void setText(CardType type,int id)
    {
        int cardsOnLevel = CardManager.Instance.GetCardsOnLevel(type, id);
        int neededCards = CardManager.Instance.GetNeededCardsForNextLevel(type, id);

        quantityValue.text = string.Format("{0}/{1}", cardsOnLevel, neededCards);

        float bonusValue =  CardManager.Instance.GetBonus(type, id);
        float bonusNextValue =  CardManager.Instance.GetBonusOnNextLevel(type, id);

        // Each type formats its bonus differently. Normal scales by 100 with a plus sign, so 0.15
        // shows "+15%". Rare scales by -100 without a sign, so -0.1 shows "10%". Other types show
        // the raw value with a plus, so 2 shows "+2".
        if(type == CardType.Normal)
        {
            bonusValue *= 100;
            bonusNextValue *= 100;
            upgradeInfo.Refresh("cards_albummenu_performance_text");
            upgradeValue.text = string.Format("+{0}%", bonusValue.ToString());
            nextLevelValue.text =  string.Format("+{0}%", bonusNextValue.ToString());
        }
        else if(type == CardType.Rare)
        {
            bonusValue *= -100;
            bonusNextValue *= -100;
            upgradeInfo.Refresh("cards_albummenu_lesscost_text");
            upgradeValue.text = string.Format("{0}%", bonusValue.ToString());
            nextLevelValue.text =  string.Format("{0}%", bonusNextValue.ToString());
        }
        else
        {
             upgradeInfo.Refresh("cards_albummenu_bonuslevel_text");
            upgradeValue.text = string.Format("+{0}", bonusValue.ToString());
            nextLevelValue.text =  string.Format("+{0}", bonusNextValue.ToString());
        }

        cardLevelText.text = CardManager.Instance.GetLevel(type, id).ToString();
        // Normal, Rare and Legendary look up titles with id + 1, so id 0 reads title_1; Epic uses
        // id unchanged. A type outside these four leaves the previous name text.
        switch (type)
        {
            case CardType.Normal:
                cardNameText.text =LocalizationManager.GetText( string.Format("basicupgrades_upgrade_title_{0}",id + 1));
                break;
            case CardType.Rare:
                 cardNameText.text = LocalizationManager.GetText(string.Format("basicupgrades_upgrade_title_{0}",id + 1));
                break;
            case CardType.Epic:
                cardNameText.text = LocalizationManager.GetText(string.Format("ascend_upgrade_title_{0}",id));
                break;
            case CardType.Legendary:
                cardNameText.text = LocalizationManager.GetText(string.Format("skills_skill_title_{0}",id + 1));
                break;
        }
    }

    private void SetProgressBar(CardType type,int id, bool newCard)
    {
        int cardsOnLevel = CardManager.Instance.GetCardsOnLevel(type, id);
        // The badge shows when the card is new. A second check below can still force it on after
        // the else branch hid it.
        if(newCard)
        {
            newIcon.SetActive(true);
            cardTypeIcon.SetActive(false);
        }
        else
        {
            newIcon.SetActive(false);
        }
        
        // While the card tutorial is unfinished, every card shows the new badge, regardless of
        // newCard. cardTypeIcon is only ever hidden in this method, so otherwise it keeps whatever
        // state it already had.
        if (!TutorialController.GetCardTutorialFinish())
        {
            newIcon.SetActive(true);
            cardTypeIcon.SetActive(false);
        }

        int neededCards = CardManager.Instance.GetNeededCardsForNextLevel(type, id);
        Vector3 progress = progressBar.localScale;
        // Scale is the ratio times 100, so a full bar has x = 100. Example: 3 of 6 cards gives 50,
        // 9 of 6 gives 150 and is clamped to 100. Zero neededCards gives a float infinity or NaN, not
        // an exception.
        progress.x = (float)cardsOnLevel/neededCards * 100;
        if(progress.x > 100)
        {
            progress.x = 100;
        }

        progressBar.localScale = progress;
    }

    private void SetCount(int count)
    {
        // Zero or a negative count hides the label; for example, 3 shows "X3".
        if(count > 0)
        {
            cardsCount.gameObject.SetActive(true);
            cardsCount.text = string.Format("X{0}", count);
        }
        else
        {
            cardsCount.gameObject.SetActive(false);
        }
    }

    private void SetIcon(CardType type, int id)
    {
        // id is cast straight to the enum that matches the card type, so Normal and Rare share the
        // basic upgrade icons. The shadow gets the same sprite as the icon. A type outside the
        // four cases leaves both sprites unchanged.
        switch(type)
        {
            case CardType.Normal:
                icon.sprite = SpriteHolder.instance.GetBasicUpgradeIcon((BasicUpgradeType)id);
                shadow.sprite = SpriteHolder.instance.GetBasicUpgradeIcon((BasicUpgradeType)id);
                break;
            case CardType.Rare:
                icon.sprite = SpriteHolder.instance.GetBasicUpgradeIcon((BasicUpgradeType)id);
                shadow.sprite = SpriteHolder.instance.GetBasicUpgradeIcon((BasicUpgradeType)id);
                break;
            case CardType.Epic:
                icon.sprite = SpriteHolder.instance.GetAscendIcon((AscendType)id);
                shadow.sprite = SpriteHolder.instance.GetAscendIcon((AscendType)id);
                break;
            case CardType.Legendary:
                icon.sprite = SpriteHolder.instance.GetSkillIcon((SkillID)id);
                shadow.sprite = SpriteHolder.instance.GetSkillIcon((SkillID)id);
                break;
        }
    }
}
