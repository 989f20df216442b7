/*
 * Yes/no popup for opening a card box of one of four types. Init stores the type, sets the
 * matching icon and fills the localized question with the box name and collect cost. BuyBox closes
 * the popup and starts the matching box rotation on GameController. Show and Close pair blur,
 * back-queue and locker changes, so every Show needs a matching Close.
 */
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

public class BuyBoxPopup : MonoBehaviour, IClose
{
    private BoxType boxType;

    public TextManager text;
    public Image boxIcon;
    public Sprite bronseIcon;
    public Sprite silverIcon;
    public Sprite goldIcon;
    public Sprite diamondIcon;

    public void Show()
    {
        GameController.Instance.addBlurOnWindow();

        gameObject.SetActive(true);
        GUIController.instance.AddToBackQueue(gameObject);
        MenuPanel.instance.lockerController.HideLockers();
    }

    public void Close()
    {
        GameController.Instance.removeBlurOnWindow();

        gameObject.SetActive(false);
        GUIController.instance.RemoveFromBakcQueue();
        MenuPanel.instance.SetLockers();
    }
    /// <summary>
    /// Besides returning the localized box name, this also sets boxIcon; an unlisted type returns
    /// an empty name and leaves the icon as it was.
    /// </summary>
    private string GetBoxTranslation()
    {
        string boxTranslation = string.Empty;
        switch (boxType)
        {
            case BoxType.Iron:
                boxTranslation = LocalizationManager.GetText("cards_pack1_name");
                boxIcon.sprite = bronseIcon;
                break;
            case BoxType.Steel:
                boxTranslation = LocalizationManager.GetText("cards_pack2_name");
                boxIcon.sprite = silverIcon;
                break;
            case BoxType.Golden:
                boxTranslation = LocalizationManager.GetText("cards_pack3_name");
                boxIcon.sprite = goldIcon;
                break;
            case BoxType.Diamond:
                boxTranslation = LocalizationManager.GetText("cards_pack4_name");
                boxIcon.sprite = diamondIcon;
                break;
            default:
                break;
        }

        return boxTranslation;
    }

    /// <summary>
    /// Must run before BuyBox, which reads the type stored here.
    /// </summary>
    public void Init(BoxType type)
    {
        boxType = type;
        string descTranslation = LocalizationManager.GetText("cards_pack_yesno_text");
        string typeTranslation = GetBoxTranslation();
        // The cost is placed after a literal {0}, which is passed on inside the formatted text to
        // SetText along with the collect icon index.
        string cost = string.Format("{0}{1}", "{0}", BoxesContainer.Instance.GetBox(boxType).collectCost.GetAmount());
        text.SetText(string.Format(descTranslation, typeTranslation, cost), IconIndex.Collect);
    }

    public void BuyBox()
    {
        // The popup closes whatever the type, even when no box was started; it closes first so
        // that the yes/no popup opened below is the top of the back queue.
        Close();
        // An unlisted type starts nothing.
        switch (boxType)
        {
            case BoxType.Iron:
                GameController.Instance.RotateIron();
                break;
            case BoxType.Steel:
                GameController.Instance.RotateSteel();
                break;
            case BoxType.Golden:
                GameController.Instance.RotateGolden();
                break;
            case BoxType.Diamond:
                GameController.Instance.RotateDiamond();
                break;
            default:
                break;
        }
    }
}
