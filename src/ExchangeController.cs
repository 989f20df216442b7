/*
 * Lets the player sell copies of one card. Show stores the card type and id, sets the slider range
 * from 0 to CardManager's count for that card and resets the text. Add, Sub and SetSellCount
 * recompute the price as the tier price times the count. SellCards sells the slider value if it is
 * positive, then closes. The album's card glow is off while the popup is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExchangeController : MonoBehaviour, IClose
{
    /// <summary>
    /// Passed as a format argument, so the literal {0} survives into the text given to
    /// TextManager.SetText with IconIndex.Collect.
    /// </summary>
    private const string iconString = "{0}";

    private CardType cardType;
    private int cardID;

    public Text maxCards;
    public TextManager countCards;
    public Slider slider;
    public CardAlbumController albumController;

    public void Show(CardType type, int id)
    {
        GUIController.instance.AddToBackQueue(gameObject);
        gameObject.SetActive(true);
        // Runs before cardType is stored and relies on BigNumber's implicit conversion from int
        // for the zero price.
        SetInfo(0, 0);
        maxCards.text = CardManager.Instance.GetCardsOnLevel(type, id).ToString();
        slider.maxValue = CardManager.Instance.GetCardsOnLevel(type, id);
        slider.minValue = 0;
        slider.value = 0;
        cardType = type;
        cardID = id;
        albumController.SetCardGlowActive(false);
    }

    private void SetInfo(int value, BigNumber price)
    {
        string amountTemplate = MIVEFEN.Localization.LocalizationManager.GetText("cards_exchange_popup_amount");
        string priceTemplate = MIVEFEN.Localization.LocalizationManager.GetText("cards_exchange_popup_price");

        string amount = string.Format(amountTemplate, value.ToString());
        string totalPrice = string.Format(priceTemplate, price.GetAmount());
        string result = string.Format("{0}\n{1} {2}", amount, totalPrice, iconString);

        countCards.SetText(result, IconIndex.Collect);
    }

    public void SetSellCount()
    {
        int count = (int)slider.value;
        BigNumber price = CardTiersContainer.Instance.GetPrice(cardType);
        // Example: tier price 25 and count 4 give a total of 100.
        price *= count;
        SetInfo(count, price);
    }

    public void Close()
    {
        GUIController.instance.RemoveFromBakcQueue();
        gameObject.SetActive(false);
        albumController.SetCardGlowActive(true);
    }

    public int GetSliderValue()
    {
        return (int)slider.value;
    }

    public void SellCards()
    {
        // A value of zero sells nothing, but the popup still closes.
        if ((int)slider.value > 0)
        {
            CardManager.Instance.SellCards(cardType, cardID, (int)slider.value);
        }

        Close();
    }

    public void Add()
    {
        int val = (int)slider.value;
        // Caps at maxValue: at maximum 3 and value 3, val stays 3 and the text is redrawn
        // unchanged.
        if (slider.maxValue > val)
        {
            val++;
        }
        slider.value = val;

        BigNumber price = CardTiersContainer.Instance.GetPrice(cardType);
        price *= val;
        SetInfo(val, price);
    }

    public void Sub()
    {
        int val = (int)slider.value;
        // Same clamping as Add, at minValue.
        if (slider.minValue < val)
        {
            val--;
        }
        slider.value = val;

        BigNumber price = CardTiersContainer.Instance.GetPrice(cardType);
        price *= val;
        SetInfo(val, price);
    }
}
