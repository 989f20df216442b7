/*
 * Displays one card cell of the album. SetId and SetType store the card, and the other Set methods
 * read type and id to choose the label key, text colour, icon and name. CardManager decides
 * whether the upgrade and exchange buttons are enabled. UpgradeCard and Exchange forward the
 * action to CardManager or to the ExchangeController given through AttachExchange, which must be
 * attached before Exchange is called.
 */
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN.Localization;



public class CardItem : MonoBehaviour {

    private ExchangeController exchangeController;

    public int id;
    public CardType type;
	public Image background;
    public Image barImage;
    public Image icon;
    public CanvasGroup group;
    public Text levelText;
    public Text quantityData;
    public Text performanceData;
    public Text nextLevelData;
    public Text nameText;
    public RectTransform progressBar;
    public Transform upgradeButton;
    public LocalizedLabel performanceText;
    public GameObject glowParticles;
    public Animation animations;
    public Color normalColor;
    public Color rareColor;
    public Color epicColor;
    public Color legendaryColor;
    public Image upgradeImage;
    public Image exchangeImage;
    public AudioSource upgradeSource;


    public void AttachExchange(ExchangeController controller)
    {
        exchangeController = controller;
    }

    public void SetButtons()
    {
        // When no upgrade is possible, the button turns grey and cannot be pressed. The Button is
        // searched on this object and then its parents.
        if (!CardManager.Instance.CanUpgradeCard(type, id))
        {
            upgradeImage.sprite = SpriteHolder.instance.grayButtonSprite;
            upgradeImage.GetComponentInParent<Button>().interactable = false;
        }
        else
        {
            upgradeImage.sprite = SpriteHolder.instance.greenButtonSprite;
            upgradeImage.GetComponentInParent<Button>().interactable = true;
        }

        int count = CardManager.Instance.GetCardsOnLevel(type, id);
        // Exchange is enabled only when GetCardsOnLevel returns a non-zero count.
        if (count == 0)
        {
            exchangeImage.sprite = SpriteHolder.instance.grayButtonSprite;
            exchangeImage.GetComponentInParent<Button>().interactable = false;
        }
        else
        {
            exchangeImage.sprite = SpriteHolder.instance.orangeButtonSprite;
            exchangeImage.GetComponentInParent<Button>().interactable = true;
        }
    }

    public void SetId(int id)
    {
        this.id = id;
    }

    public void SetType(CardType type)
    {
        this.type = type;
    }

    public void SetPerformanceText()
    {
        string str = "cards_albummenu_performance_text";
        // Normal and any unlisted type keep the default key. Epic and Legendary share the same
        // key.
        switch (type)
        {
            case CardType.Rare:
                str = "cards_albummenu_lesscost_text";
                break;
            case CardType.Epic:
                str = "cards_albummenu_bonuslevel_text";
                break;
            case CardType.Legendary:
                str = "cards_albummenu_bonuslevel_text";
                break;
            default:
                break;
        }
        performanceText.Refresh(str);
    }

    void SetTextColor(Color color)
    {
        quantityData.color = color;
        performanceData.color = color;
        nextLevelData.color = color;
    }

    public void SetTextColor()
    {
        // A type with no case here leaves the current colours unchanged.
        switch(type)
        {
            case CardType.Normal:
                SetTextColor(normalColor);
                break;
            case CardType.Rare:
                SetTextColor(rareColor);
                break;
            case CardType.Epic:
                SetTextColor(epicColor);
                break;
            case CardType.Legendary:
                SetTextColor(legendaryColor);
                break;
        }
    }

    public void SetIcon()
    {
        // id is cast to a different enum for each type. Normal and Rare both use basic upgrade
        // icons.
        switch(type)
        {
            case CardType.Normal:
                icon.sprite = SpriteHolder.instance.GetBasicUpgradeIcon((BasicUpgradeType)id);
                break;
            case CardType.Rare:
                icon.sprite = SpriteHolder.instance.GetBasicUpgradeIcon((BasicUpgradeType)id);
                break;
            case CardType.Epic:
                icon.sprite = SpriteHolder.instance.GetAscendIcon((AscendType)id);
                break;
            case CardType.Legendary:
                icon.sprite = SpriteHolder.instance.GetSkillIcon((SkillID)id);
                break;
            default:
                break;
        }
        // The icon is resized to the sprite's own size, then scaled down. For example, a 200 px
        // sprite is shown at 130 px.
        icon.SetNativeSize();
        icon.transform.localScale = Vector3.one * 0.65f;
    }

    public void SetName()
    {
        switch (type)
        {
            case CardType.Normal:
                nameText.text = GetUpgradeCardName();
                break;
            case CardType.Rare:
                nameText.text = GetUpgradeCardName();
                break;
            case CardType.Epic:
                // Epic keys use id as it is, while Legendary keys add 1. For example, Legendary id
                // 0 reads skills_skill_title_1.
                nameText.text = LocalizationManager.GetText(string.Format("ascend_upgrade_title_{0}", id));
                break;
            case CardType.Legendary:
                nameText.text = LocalizationManager.GetText(string.Format("skills_skill_title_{0}", id + 1));
                break;
            default:
                break;
        }
    }

    string GetUpgradeCardName()
    {
        // id 25 has its own title key. Other ids map to a 1-based key, so id 3 reads
        // basicupgrades_upgrade_title_4.
        if (id == 25)
        {
            return LocalizationManager.GetText("basic_tapp_upgrade_title");
        }
        else
        {
            return LocalizationManager.GetText(string.Format("basicupgrades_upgrade_title_{0}", id + 1));
        }
    }

    public void SetLevel(int t)
    {
        levelText.text = t.ToString();

        // Level 0 dims the card to 35% alpha and blocks interaction. Any other level restores it.
        if (t == 0)
        {
            DeactiveCard();
        }
        else
        {
            ActiveCard();
        }
    }

    public void SetQuantity(int current, int max)
    {
        quantityData.text = string.Format("{0}/{1}", current, max);
        Vector3 scale = progressBar.localScale;
        // When max is 0, only the current count is shown and the bar is full.
        if (max == 0)
        {
            quantityData.text = current.ToString();
            scale.x = 1.0f;
            progressBar.localScale = scale;
        }
        else
        {
            // The fill is the ratio of current to max, capped at full. For example, 3/10 gives 0.3
            // and 12/10 gives 1.
            scale.x = (float)current / max;
            if (scale.x > 1.0f)
            {
                scale.x = 1.0f;
            }
            progressBar.localScale = scale;
        }
    }

    public void SetPerformance(string t)
    {
        performanceData.text = t;
    }

    public void SetNextLevel(string t )
    {
        nextLevelData.text = t;
    }

    void ActiveCard()
    {
        group.alpha = 1.0f;
        group.interactable = true;
    }

    void DeactiveCard()
    {
        group.alpha = 0.35f;
        group.interactable = false;
    }

    public void UpgradeCard()
    {
        CardManager.Instance.UpgradeCard(type, id);
        if (animations.isPlaying)
        {
            // Rewinding and stopping first makes a quick repeat upgrade restart the animation from
            // the beginning.
            animations.Rewind();
            animations.Stop();
        }
        animations.Play("Card_upgrade");
        // Checked again after the upgrade, because CanUpgradeCard may now return a different
        // result.
        SetPrticlesGlowActive(true);
        upgradeSource.Play();
    }

    public void Exchange()
    {
        exchangeController.Show(type, id);
    }


    public void SetPrticlesGlowActive(bool value)
    {
        // The glow is on only when it is requested and an upgrade is possible. Checking the
        // current state first avoids calling SetActive with the state it already has.
        if (CardManager.Instance.CanUpgradeCard(type, id) && value == true)
        {
            if (glowParticles.activeInHierarchy == false)
            {
                glowParticles.SetActive(true);
            }
        }
        else
        {
            if (glowParticles.activeInHierarchy == true)
            {
                glowParticles.SetActive(false);
            }
        }
    }

    
}
