/*
 * Full-screen album of the player's cards in four tabs: common, rare, epic and legendary. Init
 * creates one card view per card from the prefab under each tab's container and hands each list to
 * a CardsAlbumHideable group that shows or hides that tab. Init must run before Show or
 * RefreshCards, which use those lists. Show switches to the common tab, refreshes every card and
 * registers the full-screen window, and Close reverses it. CardManager's refresh event re-runs the
 * card refresh until the object is destroyed.
 */
using System.Collections.Generic;
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN;

public class CardAlbumController : MonoBehaviour, IClose
{
    private const float offset = 4000;

    private List<CardItem> normalCards;
    private List<CardItem> rareCards;
    private List<CardItem> epicCards;
    private List<CardItem> legendaryCards;

    public GraphicRaycaster canvasParent;
    public CanvasGroup canvas;
    public RectTransform commonAlbum;
    public RectTransform rareAlbum;
    public RectTransform epicAlbum;
    public RectTransform legendaryAlbum;
    public GameObject cardPrefab;
    public ExchangeController exchangeController;

    public GameObject[] backgrounds;
    public Text[] buttonTexts;
    public GameObject commonNotification;
    public GameObject rareNotification;
    public GameObject epicNotification;
    public GameObject legendaryNotification;
    public Text cardsCount;

    //---Albums cards management---//
    public CardsAlbumHideable commonAlbumGroup;
    public CardsAlbumHideable rareAlbumGroup;
    public CardsAlbumHideable epicAlbumGroup;
    public CardsAlbumHideable legendaryAlbumGroup;
    /// <summary>
    /// The tab currently shown. It is null until Show runs, and the tab-switching methods expect it
    /// to be set.
    /// </summary>
    private CardsAlbumHideable current;

    public void Init()
    {
        InitCards(ref normalCards, CardType.Normal, CardManager.Instance.GetNormalCardsCount(), commonAlbum);
        InitCards(ref rareCards, CardType.Rare, CardManager.Instance.GetRareCardsCount(), rareAlbum);
        // Epic cards are built separately because their ids start at 1, not 0.
        InitEpicCards();
        InitCards(ref legendaryCards, CardType.Legendary, CardManager.Instance.GetLegendaryCardsCount(), legendaryAlbum);

        commonAlbumGroup.Init(this, commonAlbum, ref normalCards);
        rareAlbumGroup.Init(this, rareAlbum, ref rareCards);
        epicAlbumGroup.Init(this, epicAlbum, ref epicCards);
        legendaryAlbumGroup.Init(this, legendaryAlbum, ref legendaryCards);
        // All four groups start closed; Show opens one.
        commonAlbumGroup.Close();
        rareAlbumGroup.Close();
        epicAlbumGroup.Close();
        legendaryAlbumGroup.Close();

        CardManager.Instance.RefreshAction += RefreshCards;
    }

    private void SetElemet(RectTransform tr, bool state)
    {
        // Show turns these layout components off and Close turns them back on, so the grids are
        // not laid out again while the album is open.
        tr.GetComponent<ContentSizeFitter>().enabled = state;
        tr.GetComponent<GridLayoutGroup>().enabled = state;
    }

    private void OnDestroy()
    {
        CardManager.Instance.RefreshAction -= RefreshCards;
    }

    //---Efects of glowing management---//
    public void HidingParticles()
    {
        if (current != null)
        {
            current.HideGlowBars();
        }
    }

    //---Once hides all particles glow in list---//
    public void SetAllParticlesGlow(List<CardItem> list, bool state)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetPrticlesGlowActive(state);
        }

    }

    //---Hides particles on the same level---//
    public void HideGlowsBars(List<CardItem> list, RectTransform rect)
    {
        // Rows are 450 units high with three cards each, and the content's y offset is how far it
        // has scrolled. For example, y 1000 gives row 2 with 100 units scrolled past. That is not
        // over 195, so cards 6 to 8 keep their glow; past 195 units, the row's glows are hidden.
        float anchorPosition = rect.anchoredPosition.y;

        // The cast to int comes before the division, so this is integer division.
        int barNumber = (int)anchorPosition / 450;

        bool isFull = (anchorPosition % 450) > 195;
        
        if (isFull)
        {
            list[barNumber * 3].SetPrticlesGlowActive(false);
            list[barNumber * 3 + 1].SetPrticlesGlowActive(false);
            list[barNumber * 3 + 2].SetPrticlesGlowActive(false);
        }
        else
        {
            list[barNumber * 3].SetPrticlesGlowActive(true);
            list[barNumber * 3 + 1].SetPrticlesGlowActive(true);
            list[barNumber * 3 + 2].SetPrticlesGlowActive(true);
        }

        // The bottom edge lies the canvas height less 200 below the top. A 1920-high canvas gives
        // 1720, so y 1000 reaches 2720, which is row 6 with 20 units showing. With under 195 units
        // visible, that row's glows are hidden.
        float screenHeight = GUIController.instance.mainCanvas.rect.height - 200;
        barNumber = (int)(anchorPosition + screenHeight) / 450;

        isFull = ((anchorPosition + screenHeight) % 450) < 195;

        if (isFull)
        {
            // The bottom row may lie past the last card, so each index is checked against the list
            // length.
            if (barNumber * 3 < list.Count)
                list[barNumber * 3].SetPrticlesGlowActive(false);
            if (barNumber * 3 + 1 < list.Count)
                list[barNumber * 3+1].SetPrticlesGlowActive(false);
            if (barNumber * 3 + 2 < list.Count)
                list[barNumber * 3+2].SetPrticlesGlowActive(false);
        }
        else
        {
            if (barNumber * 3 < list.Count)
                list[barNumber * 3].SetPrticlesGlowActive(true);
            if (barNumber * 3 + 1 < list.Count)
                list[barNumber * 3 + 1].SetPrticlesGlowActive(true);
            if (barNumber * 3 + 2 < list.Count)
                list[barNumber * 3 + 2].SetPrticlesGlowActive(true);
        }

    }

    public void DisableCommonNotification()
    {
        if (commonNotification.activeInHierarchy)
        {
            commonNotification.SetActive(false);
        }
    }

    public CardItem GetNormalCardViewer(int index)
    {
        // The index is the common card id, since common ids start at 0.
        return normalCards[index];
    }

    //---Card refresh---//
    public void RefreshCards(bool refreshNotifications)
    {
        RefreshCardList(normalCards, CardType.Normal, refreshNotifications, commonNotification);
        RefreshCardList(rareCards, CardType.Rare, refreshNotifications, rareNotification);
        RefreshEpicCards(refreshNotifications);
        RefreshCardList(legendaryCards, CardType.Legendary, refreshNotifications, legendaryNotification);
    }

    private void RefreshCardList(List<CardItem> cardList, CardType type, bool refreshNotifications, GameObject notificationObject)
    {
        bool isUpgradable = false;
        for (int i = 0; i < cardList.Count; i++)
        {
            RefreshSingleCard(cardList[i], type);

            // Index i equals the card id here, since common, rare and legendary ids start at 0.
            if (CardManager.Instance.CanUpgradeCard(type, i))
            {
                isUpgradable = true;
            }
        }

        // Notifications are only switched on here; opening a tab, or DisableCommonNotification for
        // the common tab, switches them off.
        if (isUpgradable && refreshNotifications)
        {
            notificationObject.SetActive(true);
        }
    }

    private void RefreshEpicCards(bool refreshNotifications)
    {
        bool isEpicUpgradable = false;
        for (int i = 0; i < epicCards.Count; i++)
        {
            int index = i;

            RefreshSingleCard(epicCards[i], CardType.Epic);

            // Epic card ids are one more than the list index, matching InitEpicCards.
            if (CardManager.Instance.CanUpgradeCard(CardType.Epic, (index + 1)))
            {
                isEpicUpgradable = true;
            }

        }

        if (isEpicUpgradable && refreshNotifications)
        {
            epicNotification.SetActive(true);
        }
    }

    private string GetPerformanceValue(CardType type, float bonus)
    {
        string performance;

        // Common bonuses show as a positive percentage, so 0.15 becomes +15%. Rare bonuses are
        // negated, so -0.05 shows as 5%. Epic and legendary bonuses show as a plain +value.
        if (type == CardType.Normal)
        {
            bonus *= 100;
            performance = string.Format("+{0}%", bonus.ToString());
        }
        else if (type == CardType.Rare)
        {
            bonus *= -100;
            performance = string.Format("{0}%", bonus.ToString());
        }
        else
        {
            performance = string.Format("+{0}", bonus.ToString());
        }

        return performance;
    }

    private string SetPerformance(CardType type, int id)
    {
        float bonus = CardManager.Instance.GetBonus(type, id);

        return GetPerformanceValue(type, bonus);
    }

    private string SetNextLevel(CardType type, int id)
    {
        float bonus = CardManager.Instance.GetBonusOnNextLevel(type, id);

        return GetPerformanceValue(type, bonus);
    }

    /// <summary>
    /// Updates only the values that change with progress; id, type, icon, name and colors stay as
    /// InitialCard set them.
    /// </summary>
    private void RefreshSingleCard(CardItem card, CardType type)
    {
        int id = card.id;

        card.SetLevel(CardManager.Instance.GetLevel(type, id));
        int currentCards = CardManager.Instance.GetCardsOnLevel(type, id);
        int maxCards = CardManager.Instance.GetNeededCardsForNextLevel(type, id);

        card.SetQuantity(currentCards, maxCards);

        card.SetPerformance(SetPerformance(type, id));
        card.SetNextLevel(SetNextLevel(type, id));

        card.SetButtons();
    }

    private CardItem InitialCard(GameObject card, CardType type, int id)
    {
        CardItem cardItem = card.GetComponent<CardItem>();

        // Epic and legendary level text is set to white.
        if (type == CardType.Epic || type == CardType.Legendary)
        {
            cardItem.levelText.color = Color.white;
        }

        cardItem.SetLevel(CardManager.Instance.GetLevel(type, id));
        int currentCards = CardManager.Instance.GetCardsOnLevel(type, id);
        int maxCards = CardManager.Instance.GetNeededCardsForNextLevel(type, id);
        cardItem.SetQuantity(currentCards, maxCards);

        cardItem.SetId(id);
        cardItem.SetType(type);
        cardItem.SetPerformanceText();
        cardItem.SetIcon();
        cardItem.SetName();
        cardItem.SetPerformance(SetPerformance(type, id));
        cardItem.SetNextLevel(SetNextLevel(type, id));

        cardItem.background.sprite = SpriteHolder.instance.GetCardBackground(type);
        cardItem.barImage.sprite = SpriteHolder.instance.GetCardProgressBar(type);

        cardItem.SetTextColor();

        cardItem.SetButtons();
        cardItem.AttachExchange(exchangeController);
        return cardItem;
    }

    private void InitCards(ref List<CardItem> cardList, CardType type, int count, Transform parent)
    {
        cardList = new List<CardItem>();
        for (int i = 0; i < count; i++)
        {
            GameObject card = Instantiate(cardPrefab, parent);
            card.SetActive(true);
            cardList.Add(InitialCard(card, type, i));
        }
    }

    private void InitEpicCards()
    {
        epicCards = new List<CardItem>();
        int epicCount = CardManager.Instance.GetEpicCardsCount();

        for (int i = 0; i < epicCount; i++)
        {
            GameObject card = Instantiate(cardPrefab, epicAlbum.transform);
            card.SetActive(true);
            epicCards.Add(InitialCard(card, CardType.Epic, i + 1));
        }
    }

    //---Show---//
    private void SetButtons(int num)
    {
        // buttonTexts is indexed alongside backgrounds, so it needs at least as many entries. A
        // num of 0 to 3 selects that tab, and any other value deselects them all.
        for (int i = 0; i < backgrounds.Length; i++)
        {
            if (num == i)
            {
                backgrounds[i].SetActive(true);
                buttonTexts[i].color = Color.white;
            }
            else
            {
                backgrounds[i].SetActive(false);
                buttonTexts[i].color = Color.black;
            }
        }
    }

    public void OnShow()
    {
        // The scene camera is turned off 0.6 seconds after opening. Close cancels this pending
        // call so that a quick close does not turn the camera off again after re-enabling it.
        Invoke("HideCam", 0.6f);
    }
    private void HideCam()
    {
        MainCam.instance.DisableCamera();
    }

    public void Show()
    {
        GUIController.instance.WillShowFullScreenWindow();
        OnShow();

        canvasParent.enabled = true;
        ProgressBarController.instance.BlockAnimation = true;
        canvas.alpha = 1;
        canvas.interactable = true;
        canvas.blocksRaycasts = true;

        SetButtons(0);

        current = commonAlbumGroup;
        rareAlbumGroup.Close();
        epicAlbumGroup.Close();
        legendaryAlbumGroup.Close();

        commonAlbumGroup.Show();

        GUIController.instance.AddToBackQueue(gameObject);

        // Passing true lets upgradable cards switch on their tabs' notification badges.
        RefreshCards(true);

        // The total of distinct cards is derived from enum sizes. With, for example, 5 basic
        // upgrade types, 4 ascend types and 6 skills, it is 5 * 2 + 4 - 1 + 6 = 19.
        int allCount = System.Enum.GetValues(typeof(BasicUpgradeType)).Length * 2 +
                       System.Enum.GetValues(typeof(AscendType)).Length - 1 +
                       System.Enum.GetValues(typeof(SkillID)).Length;

        cardsCount.text = string.Format("{0}/{1}", CardManager.Instance.GetUniqueCardsCount(), allCount);

        MenuPanel.instance.lockerController.HideLockers();

        GameController.Instance.AddFullScreenWindow();
        SetElemet(commonAlbum, false);
        SetElemet(rareAlbum, false);
        SetElemet(epicAlbum, false);
        SetElemet(legendaryAlbum, false);
        // The cards menu stays closed while the album is open, and Close shows it again.
        CardsMenuController.instance.Close();
    }

    public void Close()
    {
        GUIController.instance.WillHideFullScreenWindow();
        CardsMenuController.instance.Show();
        MainCam.instance.EnableCamera();
        CancelInvoke("HideCam");

        SetElemet(commonAlbum, true);
        SetElemet(rareAlbum, true);
        SetElemet(epicAlbum, true);
        SetElemet(legendaryAlbum, true);

        canvasParent.enabled = false;
        // Current is null if Close runs before any Show.
        if (current != null)
        {
            current.Close();
        }
        canvas.alpha = 0;
        canvas.interactable = false;
        canvas.blocksRaycasts = false;

        GUIController.instance.RemoveFromBakcQueue();
        MenuPanel.instance.SetLockers();
        GameController.Instance.RemoveFullScreenWindow();
    }

    private void SetAlbumsPositions(CardsAlbumHideable newAlbum)
    {
        // Needs a current tab, so Show must have run first.
        current.Close();
        current = newAlbum;
        newAlbum.Show();
    }

    public void ShowCommon()
    {
        // Unlike the other tabs, this leaves the common badge on; DisableCommonNotification clears
        // it.
        SetButtons(0);
        SetAlbumsPositions(commonAlbumGroup);


    }

    public void ShowRare()
    {
        SetButtons(1);
        SetAlbumsPositions(rareAlbumGroup);

        // Opening a tab clears its notification badge.
        rareNotification.SetActive(false);
    }

    public void ShowEpic()
    {
        SetButtons(2);
        SetAlbumsPositions(epicAlbumGroup);

        epicNotification.SetActive(false);
    }

    public void ShowLegendary()
    {
        SetButtons(3);
        SetAlbumsPositions(legendaryAlbumGroup);

        legendaryNotification.SetActive(false);
    }

    public void SetCardGlowActive(bool value)
    {
        // With no current tab, nothing happens.
        if (current != null)
        {
            if (value)
            {
                current.ShowParticles();
            }
            else
            {
                current.HideParticles();
            }
        }
    }
}
