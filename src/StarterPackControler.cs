/*
 * Opens a starter pack window by pack index. It defers until the tutorial is finished, polling
 * every two seconds, then resolves the pack's IAP data and picks one of three window controllers
 * by the IAP's type. Types with no window open nothing. The sprite fields are also read by other
 * pack windows for their headers.
 */
using UnityEngine;
using System.Collections;

public class StarterPackControler : MonoBehaviour {
    public CarStarterPackWindowController carStarterPackWindowController;
    public CurrencyPremiumCollectStarterPackWindowController currencyPremiumCollectStarterPackWindowController;
    public DoubleStarterPackController doubleStarterPackController;
	public Sprite ascendSprite;
	public Sprite cardSprite;
	public Sprite gamgSprite;
	public Sprite premiumSprite;
    public void ShowStarterPack(int index)
    {
        // Calls made during the tutorial are deferred rather than dropped; the coroutine calls
        // back into this method once the step reaches Finish.
        if (TutorialController.GetStep() != TutorialStep.Finish)
        {
            // Started by name so the int index is passed as the coroutine's single argument.
            StartCoroutine("WaitForTutorialEnd", index);
            return;
        }
        GUIController.instance.starterPackButton.ActiveParticles(false);
        GUIController.instance.tournamentButton.SetParticleActive(false);
        StarterPackData sp = StarterPackContainer.Instance.GetStarterPack(index);
        // An index with no pack, or an IAP type with no window, opens nothing.
        if (sp != null)
        {
            IAPData data = IAPContainer.Instance.GetIAP(sp.iapID);
            StarterPackWindowController window = SelestStarterPackWindow(data);
            if (window != null)
            {
                window.Show(index);
            }
        }
    }

   
    private IEnumerator WaitForTutorialEnd(int index)
    {
        while (TutorialController.GetStep() != TutorialStep.Finish)
        {
            yield return new WaitForSeconds(2.0f);
        }
        ShowStarterPack(index);
    }

    private StarterPackWindowController SelestStarterPackWindow(IAPData data)
    {
        StarterPackWindowController window = null;
        // None, CurrencyPremium and MixedGuild map to no window and return null, which
        // ShowStarterPack skips.
        switch (data.type)
        {
            case  IAPType.None:
                break;
            case IAPType.CurrencyPremium:
                break;
            case IAPType.MixedCar:
                window = carStarterPackWindowController;
                break;
            case IAPType.CurrencyPremiumCollect:
                window = currencyPremiumCollectStarterPackWindowController;
                window.headerImage.sprite = premiumSprite;
                break;
            case IAPType.MixedGuild:
                break;
            case IAPType.DoublePack:
                window = doubleStarterPackController;
                break;
        }
        return window;
    }
}
