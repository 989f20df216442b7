/*
 * Box shop menu, paid in collect currency. Awake publishes the static instance, and Init writes
 * the four box cost labels. Show subscribes to collect-amount changes, snaps the animated balance
 * to its current value and recolours the buy buttons. Each change then retargets the animator and
 * recolours the buttons again. Update writes the animated value while it moves. Close
 * unsubscribes, so Show and Close must be called in pairs; a second Show without Close adds the
 * handler twice.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardsMenuController : MenuObject
{
    public static CardsMenuController instance;

    public TextManager	ironButtonText;
    public TextManager	steelButtonText;
    public TextManager	goldenButtonText;
    public TextManager	diamondButtonText;
    public TextManager	collectText;
    public Image	ironButton;
    public Image	steelButton;
    public Image	goldButton;
    public Image	diamondButton;
    public BigNumberAnimator colectAnimator;

    void Awake()
    {
        instance = this;
    }

    public void Init()
    {
        // The doubled braces leave a literal "{0}" in front of the amount, so a cost of 50 becomes
        // "{0}50". The string and the icon index are both passed to TextManager.
        ironButtonText.SetText(string.Format("{{0}}{0}", BoxesContainer.Instance.GetBox(BoxType.Iron).collectCost.GetAmount()), IconIndex.Collect);
        steelButtonText.SetText(string.Format("{{0}}{0}", BoxesContainer.Instance.GetBox(BoxType.Steel).collectCost.GetAmount()), IconIndex.Collect);
        goldenButtonText.SetText(string.Format("{{0}}{0}", BoxesContainer.Instance.GetBox(BoxType.Golden).collectCost.GetAmount()), IconIndex.Collect);
        diamondButtonText.SetText(string.Format("{{0}}{0}", BoxesContainer.Instance.GetBox(BoxType.Diamond).collectCost.GetAmount()), IconIndex.Collect);
        collectText.SetText(string.Format ("{{0}} {0}", PlayerAmountController.Instance.CollectAmount.GetAmount()), IconIndex.Collect);
    }

    public override void Close()
    {
        // The handler is removed before closing, so changes to the balance no longer update this
        // hidden menu.
        PlayerAmountController.Instance.CollectAction -= SetCollectAmount;
        base.Close();
        colectAnimator.StopAnimation();
    }

    public override void Show()
    {
        PlayerAmountController.Instance.CollectAction += SetCollectAmount;
        base.Show();
        collectText.SetText(string.Format("{{0}} {0}", colectAnimator.SetValue(PlayerAmountController.Instance.CollectAmount)), IconIndex.Collect);
        RefreshBuyButtons();
    }


    public void RefreshBuyButtons()
    {
        // A box counts as affordable when the balance equals its cost. When it cannot be bought,
        // the button turns grey and its label uses the grey collect icon.
        if (PlayerAmountController.Instance.CollectAmount < BoxesContainer.Instance.GetBox(BoxType.Iron).collectCost)
        {
            ironButton.sprite = SpriteHolder.instance.grayButtonSprite;
            ironButtonText.SetText(string.Format("{{0}} {0}", BoxesContainer.Instance.GetBox(BoxType.Iron).collectCost.GetAmount()), IconIndex.GrayCollect);
        }
        else
        {
            ironButton.sprite = SpriteHolder.instance.greenButtonSprite;
            ironButtonText.SetText(string.Format("{{0}} {0}", BoxesContainer.Instance.GetBox(BoxType.Iron).collectCost.GetAmount()), IconIndex.Collect);
        }



        if (PlayerAmountController.Instance.CollectAmount < BoxesContainer.Instance.GetBox(BoxType.Steel).collectCost)
        {
            steelButton.sprite = SpriteHolder.instance.grayButtonSprite;
            steelButtonText.SetText(string.Format("{{0}} {0}", BoxesContainer.Instance.GetBox(BoxType.Steel).collectCost.GetAmount()), IconIndex.GrayCollect);
        }
        else
        {
            steelButton.sprite = SpriteHolder.instance.greenButtonSprite;
            steelButtonText.SetText(string.Format("{{0}} {0}", BoxesContainer.Instance.GetBox(BoxType.Steel).collectCost.GetAmount()), IconIndex.Collect);
        }


        if (PlayerAmountController.Instance.CollectAmount < BoxesContainer.Instance.GetBox(BoxType.Golden).collectCost)
        {
            goldButton.sprite = SpriteHolder.instance.grayButtonSprite;
            goldenButtonText.SetText(string.Format("{{0}} {0}", BoxesContainer.Instance.GetBox(BoxType.Golden).collectCost.GetAmount()), IconIndex.GrayCollect);
        }
        else
        {
            goldButton.sprite = SpriteHolder.instance.greenButtonSprite;
            goldenButtonText.SetText(string.Format("{{0}} {0}", BoxesContainer.Instance.GetBox(BoxType.Golden).collectCost.GetAmount()), IconIndex.Collect);
        }


        if (PlayerAmountController.Instance.CollectAmount < BoxesContainer.Instance.GetBox(BoxType.Diamond).collectCost)
        {
            diamondButton.sprite = SpriteHolder.instance.grayButtonSprite;
            diamondButtonText.SetText(string.Format("{{0}} {0}", BoxesContainer.Instance.GetBox(BoxType.Diamond).collectCost.GetAmount()), IconIndex.GrayCollect);
        }
        else
        {
            diamondButton.sprite = SpriteHolder.instance.greenButtonSprite;
            diamondButtonText.SetText(string.Format("{{0}} {0}", BoxesContainer.Instance.GetBox(BoxType.Diamond).collectCost.GetAmount()), IconIndex.Collect);
        }
    }

    public void SetCollectAmount()
    {
        // Only sets the target the counter animates toward. The visible text is written in Update.
        colectAnimator.SetDesiredNumber(PlayerAmountController.Instance.CollectAmount);
        RefreshBuyButtons();
    }

    void Update()
    {
        if (colectAnimator.IsAnimating())
        {
            collectText.SetText(string.Format("{{0}} {0}", colectAnimator.ComputedValueString()), IconIndex.Collect);
        }
    }
}
