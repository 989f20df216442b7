using PlayFab.ClientModels;
using System;
using System.Collections.Generic;
using MIVEFEN.PlayFabPhotonPlugin;
using UnityEngine;
using UnityEngine.Purchasing;
using MIVEFEN;
#if UNITY_IOS
using Unity.Notifications.iOS;
#endif

public class IAPManager : MonoBehaviour, IStoreListener
{
    private static IStoreController storeController;
    private static IExtensionProvider storeExtensionProvider;
    public bool initialize;
    public static IAPManager instance;

    List<PurchaseEventArgs> currentArgs;

    public void Init()
    {
        if (storeController == null)
        {
            currentArgs = new List<PurchaseEventArgs>();
            InitializePurchasing();
        }
        instance = this;
    }

    public void InitializePurchasing()
    {
        if (IsInitialized()) return;
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        List<IAPBundleData> bundles = IAPBundleContainer.Instance.Bundles;
        for (int i = 0; i < bundles.Count; i++)
        {
            IDs ids = new IDs();

            ids.Add(bundles[i].androidBundle, GooglePlay.Name);
            builder.AddProduct(bundles[i].iapID, bundles[i].Type, ids);

        }
        UnityPurchasing.Initialize(this, builder);
        initialize = true;
    }

    private bool IsInitialized()
    {
        return storeController != null && storeExtensionProvider != null;
    }
    public decimal GetPriceDecimal(string iapID)
    {
        if (storeController != null)
        {
            var product = storeController.products.WithID(iapID);
            return product.metadata.localizedPrice;
        }
        else
        {
            return 0;
        }
    }
    public string GetPrice(string iapID)
    {
        if (storeController != null)
        {
            var product = storeController.products.WithID(iapID);
            return $"{product.metadata.localizedPrice.ToString()} {product.metadata.isoCurrencyCode}";
        }
        else
        {
            return string.Empty;
        }
    }
    public string GetCurrencyCode(string iapID)
    {
        if (storeController != null)
        {
            var product = storeController.products.WithID(iapID);
            return product.metadata.isoCurrencyCode;
        }
        else
        {
            return string.Empty;
        }
    }

    public void BuyProduct(string productId)
    {
        if (!SocialMedia.IsLoggedToGoogle())
        {
            SocialMedia.LoginToGoogle();
            return;
        }
        if (IsInitialized())
        {
            Product product = storeController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                storeController.InitiatePurchase(product);
            }
            else
            {
            }
        }
        else
        {
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
             return;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            var apple = storeExtensionProvider.GetExtension<IAppleExtensions>();

            apple.RestoreTransactions((result) =>
            {
            });
        }
        else
        {
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        storeExtensionProvider = extensions;

        PremiumShopItemController premiumShopItemController = MenuPanel.instance.premiumShop.GetComponent<PremiumShopItemController>();
        premiumShopItemController.RefreshIAPPrices();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        currentArgs.Add(args);

        if (PlayFabAuthentication.LoggedIn)
        {
            PlayFabPurchase.ProcessPurchase(args, ValidatePurchaseSuccess, ValidatePurchaseFail);
        }
        else
        {
            if (currentArgs != null)
            {
                AddReward(args.purchasedProduct.definition.id);
                currentArgs.Remove(args);
            }
            else
            {

            }
        }

        return PurchaseProcessingResult.Complete;
    }
    private void AddRewardedFromCurrentArgs()
    {
        if (currentArgs != null)
        {
            for (int i = 0; i < currentArgs.Count; i++)
            {
                if (currentArgs[i] != null)
                {
                    AddReward(currentArgs[i].purchasedProduct.definition.id);
                    currentArgs[i] = null;
                }
            }
            ClearCurrentArgs();
        }
    }
    private void ClearCurrentArgs()
    {
        bool clear = true;
        for (int i = 0; i < currentArgs.Count; i++)
        {
            if (currentArgs[i] != null)
            {
                clear = false;
                break;
            }
        }
        if (clear)
        {
            currentArgs.Clear();
        }
    }


    private void ValidatePurchaseSuccess(ValidateGooglePlayPurchaseResult obj)
    {
        AddRewardedFromCurrentArgs();
    }

    private void ValidatePurchaseFail(ErrorType errorType, string msg)
    {
        if(errorType == ErrorType.ReceiptAlreadyUsed)
        {
            AddRewardedFromCurrentArgs();
        }
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        if (product.hasReceipt)
        {
            PlayFabPurchase.ProcessPurchase(product.receipt, product.transactionID,ValidatePurchaseSuccess,ValidatePurchaseFail);
        }
        else
        {

        }
    }

    private void AddReward(string id)
    {
        PlayerDataController.purchaseTime = PlayfabManager.Instance.ServerTime;
        IAPData data = IAPContainer.Instance.GetIAP(id);
        if(data != null)
        {
            data.AddReward();
            PlayerPrefsController.SetBool(id+"_bougth", true);
            if (IAPContainer.Instance.IsStarterPack(id))
            {
                PlayerDataController.starterPackPurchaseTime = PlayfabManager.Instance.ServerTime;
                StarterPackManager.BuyStarterPack(id);
                //close all
                GUIController.instance.starterPackController.carStarterPackWindowController.Close();
                GUIController.instance.starterPackController.currencyPremiumCollectStarterPackWindowController.Close();
                GUIController.instance.starterPackController.doubleStarterPackController.Close();
                GUIController.instance.starterPackButton.Hide();
            }
        }
        else
        {

        }
    }



}
