/*
 * Shop entry whose Buy checks for an internet connection first and then for a Google login. With
 * both present, it asks IAPManager to buy the normal product mapped from iapID.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using MIVEFEN.Localization;
using UnityEngine.UI;

public class IAPItem : MonoBehaviour
{
    public int iapID;
    public LocalizedLabel iapName;
    public TextManager value;
    public TextManager cost;
    public Image icon;
    public LocalizedLabel buttonName;

    public void Refresh()
    {
    }

    public void Buy()
    {
        // Without internet, only the no-internet popup is shown.
        if (ConnectivityManager.Instance.IsInternetConnected())
        {
            if (SocialMedia.IsLoggedToGoogle())
            {
                IAPManager.instance.BuyProduct(IAPContainer.Instance.GetNormalProductID(iapID));
            }
            else
            {
                // When not logged in, this starts the Google login instead of buying. The player
                // has to press Buy again after logging in.
                SocialMedia.LoginToGoogle();
            }
        }
        else
        {
            GUIController.instance.noInternetPopup.Show();
        }
    }
}
