/*
 * A confirmation popup for a sale priced in premium and ascend currency. SetInfo greys out and
 * disables the button and shows the cost in red when the premium cost exceeds the balance;
 * otherwise the button is green and clickable. The caller supplies the confirm action through
 * yesButtonAction, and Close clears it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MIVEFEN
{
    public class SellPopupController : MonoBehaviour, IClose
    {
        public Action yesButtonAction;

        public TextManager premiumValue;
        public TextManager ascendValue;

        public Image button;


        public void SetInfo(BigNumber premium, BigNumber ascend)
        {
            // Equal cost and balance count as affordable.
            if(premium > PlayerAmountController.Instance.PremiumAmount)
            {
                button.sprite = SpriteHolder.instance.grayButtonSprite;
                button.raycastTarget = false;
                premiumValue.SetText(string.Format("{0}{1}", "{0}", premium.GetAmount()), new Color(255, 0, 0), IconIndex.Premium);
            }
            else
            {
                button.sprite = SpriteHolder.instance.greenButtonSprite;
                button.raycastTarget = true;
                premiumValue.SetText(string.Format("{0}{1}", "{0}", premium.GetAmount()), new Color(255, 255, 255), IconIndex.Premium);
            }
            ascendValue.SetText(string.Format("{0}{1}", "{0}", ascend.GetAmount()), IconIndex.Ascend);
        }

        public void Show()
        {
            gameObject.SetActive(true);
            GUIController.instance.AddToBackQueue(gameObject);
            MenuPanel.instance.lockerController.HideLockers();
        }

        public void Close()
        {
            yesButtonAction = null;
            gameObject.SetActive(false);
            GUIController.instance.RemoveFromBakcQueue();
            MenuPanel.instance.SetLockers();
        }

        public void YesButtonAction()
        {
            // The caller must assign yesButtonAction before the button is pressed; invoking a null
            // delegate throws a NullReferenceException.
            yesButtonAction();
        }
    }
}
