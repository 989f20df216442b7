/*
 * Base for the starter pack windows. Show activates the window, pushes it on the back queue, adds
 * blur and loads the pack's IAP data by index. It then calls the overridable SetBonuses, starts
 * the countdown, hides lockers and fills price and title; Close undoes the window steps. Buy
 * purchases the loaded iapID after connectivity and Google login checks. Subclasses override
 * SetBonuses and SetTitle and read data.amount, which is filled only once Show has loaded it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StarterPackWindowController : MonoBehaviour
{
    private DateTime starterpackEndTime;
    /// <summary>
    /// Set only by Show; windows filled by another controller without Show pass their id to
    /// SetPrice instead.
    /// </summary>
    protected string iapID;
    //UI
    public Image headerImage;
    public Text timeText;

    //Data
    public IAPData data;
    public StarterPackBonusView[] bonuses;
    public StarterPackPerkBonusView perksBonuses;
    public Text priceText;
    public Text worthPriceText;
	public Text title;

    public virtual void Show(int index)
    {
        gameObject.SetActive(true);
        GUIController.instance.AddToBackQueue(gameObject);
        GameController.Instance.addBlurOnWindow();
        StarterPackData starterPack = StarterPackContainer.Instance.GetStarterPack(index);
        if (starterPack != null)
        {
            // If no pack exists for the index, iapID and data keep their previous values.
            iapID = starterPack.iapID;
            data = IAPContainer.Instance.GetIAP(starterPack.iapID);
        }
        // SetBonuses must come after data is loaded, since the subclasses read data.amount.
        SetBonuses();
        StartTimeCounter(index);
        MenuPanel.instance.lockerController.HideLockers();
        SetPrice();
		SetTitle();
    }

    public virtual void Close()
    {
        GameController.Instance.removeBlurOnWindow();
        // Pops the back queue, pairing with AddToBackQueue in Show.
        GUIController.instance.RemoveFromBakcQueue();
        gameObject.SetActive(false);
        MenuPanel.instance.SetLockers();
    }

    public void Buy()
    {
        if (!ConnectivityManager.Instance.IsInternetConnected())
        {
            GUIController.instance.noInternetPopup.Show();
            return;
        }

        // After starting the login the method returns, so the purchase needs another press once
        // logged in.
        if (!SocialMedia.IsLoggedToGoogle())
        {
            SocialMedia.LoginToGoogle();
            return;
        }
        if (IAPManager.instance != null)
        {
            IAPManager.instance.BuyProduct(iapID);
        }
    }

    public virtual void SetBonuses() { }

    public void SetPrice()
    {
        if (priceText != null && IAPManager.instance != null)
        {
            priceText.text = IAPManager.instance.GetPrice(iapID);
        }

        if (worthPriceText != null && IAPManager.instance != null)
        {
            // The worth label doubles the decimal price and appends the currency code, so 4.99 in
            // USD shows " 9.98 USD".
            worthPriceText.text = " " + (IAPManager.instance.GetPriceDecimal(iapID)*2).ToString("F2") + " " +IAPManager.instance.GetCurrencyCode(iapID);
        }
    }

    /// <summary>
    /// Same as SetPrice() but for an explicit id, for windows whose iapID field was never set.
    /// </summary>
    public void SetPrice(string iapId)
    {
        if (priceText != null && IAPManager.instance != null)
        {
            priceText.text = IAPManager.instance.GetPrice(iapId);
        }

        if (worthPriceText != null && IAPManager.instance != null)
        {
            worthPriceText.text = " " + (IAPManager.instance.GetPriceDecimal(iapId)*2).ToString("F2") + " " + IAPManager.instance.GetCurrencyCode(iapId);
        }
    }

    private void StartTimeCounter(int index)
    {
        int time = StarterPackContainer.Instance.GetStarterPack(index).activeTime;
        starterpackEndTime = GameController.Instance.starterPackManager.starterPackStartTime.AddSeconds(time);
        // Unity stops this coroutine when Close deactivates the object, so each Show starts a
        // fresh countdown.
        StartCoroutine("TimeCoroutine");
    }

    private IEnumerator TimeCoroutine()
    {
        TimeSpan t = starterpackEndTime - PlayfabManager.Instance.ServerTime;
        while (t > TimeSpan.Zero)
        {
            t = starterpackEndTime - PlayfabManager.Instance.ServerTime;
            // Uses the same hh:mm:ss formatting as the offer button, but the window stays open
            // when the time reaches zero.
            timeText.text = string.Format("{0}:{1}:{2}", t.Hours.ToString("D2"), t.Minutes.ToString("D2"), t.Seconds.ToString("D2"));
            yield return new WaitForSeconds(1.0f);
        }
    }
	
	 protected virtual void SetTitle() { }
}
