/*
 * Builds and refreshes the premium shop list. Init must run once after Awake. It shows the premium
 * balance and subscribes to balance changes. It then creates one perk view per perk except
 * CriticalNitro and CarChange, followed by one purchase item per normal IAP, all under listParent.
 * Show marks the shop visible and refreshes perk descriptions, buttons and store prices. Close
 * clears the flag, so perk refreshes requested while hidden are skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using MIVEFEN.Localization;

namespace MIVEFEN
{
    public class PremiumShopItemController : MenuObject
    {
        List<PerkViewController> perks;
        List<IAPItem> items;
        public static PremiumShopItemController instance;
        public GameObject purchasePrefab;
        public GameObject perkPrefab;
        public Transform listParent;
        public TextManager cash;

        /// <summary>
        /// Guards PerksDescriptionsRefresh so callers only update the perk views while the shop is
        /// open.
        /// </summary>
        bool visible;

        public override void Show()
        {
            base.Show();
            visible = true;
            PerksDescriptionsRefresh();
            RefreshIAPPrices();
            GameController.Instance.CashMultiplerItem.GetComponent<BonusCashAds>().UpdateAdsToWatch(); 
        }

        public override void Close()
        {
            visible = false;
            base.Close();
        }

        public void PerksDescriptionsRefresh() {
            if (visible)
            {
                for (int i = 0; i < perks.Count; i++)
                {
                    perks[i].SetDescription();
                    perks[i].RefreshButton();
                }
            }
        }

        void Awake() {
            instance = this;
            perks = new List<PerkViewController>();
            items = new List<IAPItem>();
        }

        void OnDestroy() {
            // Removes the handler Init added, so balance changes stop calling into this destroyed
            // object.
            PlayerAmountController.Instance.PremiumAction -= RefreshCashValue;
        }

        public void RefreshCashValue() {
            // The literal "{0}" stays in the text as a placeholder, followed by two spaces and the
            // balance, and is passed with IconIndex.Premium.
            cash.SetText(string.Format("{0}  {1}", "{0}", PlayerAmountController.Instance.PremiumAmount.GetAmount()), IconIndex.Premium);
        }

        public void Init() {
            RefreshCashValue();
            PlayerAmountController.Instance.PremiumAction += RefreshCashValue;

            InstantiatePerks();
            InstantiateIAPs();
        }

        private void InstantiateIAPs() {
            int iapsCount = IAPContainer.Instance.GetNormalIAPSCount();
            for (int i = 0; i < iapsCount; i++)
            {
                IAPData iapData = IAPContainer.Instance.GetNormalIAP(i);

                GameObject iapObject = Instantiate(purchasePrefab, listParent);
                iapObject.SetActive(true);
                IAPItem iapItem = iapObject.GetComponent<IAPItem>();

                // Item ids follow the loop index, and the title key is one-based: index 0 uses
                // premium_pack1_title and icon diamondPackIcons[0].
                iapItem.iapID = i;
                iapItem.iapName.localizationId = string.Format("premium_pack{0}_title", i + 1);
                iapItem.iapName.Refresh();
                iapItem.buttonName.RefreshExplicit(string.Format(LocalizationManager.GetText("perk_button_buy"), string.Empty));

                string amountLabel = LocalizationManager.GetText(iapData.description);
                // The localized description is a format string whose {0} takes the first entry of
                // the pack's amount list.
                amountLabel = string.Format(amountLabel, iapData.amount[0]);
                iapItem.value.SetText(amountLabel, IconIndex.Premium);

                // Prices are set only when an IAPManager exists; RefreshIAPPrices repeats this on
                // each Show, so prices missing at Init are filled once a manager is present.
                if (IAPManager.instance != null)
                {
                    iapItem.cost.SetText(IAPManager.instance.GetPrice(IAPContainer.Instance.GetNormalProductID(iapItem.iapID)));
                }

                iapItem.icon.sprite = SpriteHolder.instance.diamondPackIcons[i];

                items.Add(iapItem);
            }
        }

        private void InstantiatePerks() {
            foreach (var item in PerkManager.Instance.Perks)
            {
                // These two perk types get no view in the shop.
                if(item.Key == PerkType.CriticalNitro || item.Key == PerkType.CarChange) continue;

                GameObject perkObject = Instantiate(perkPrefab, listParent);
                perkObject.SetActive(true);
                PerkViewController perkVC = perkObject.GetComponent<PerkViewController>();
                perkVC.Init(item.Key, PerkContainer.Instance.GetPerkData(item.Key));
                perks.Add(perkVC);
            }
        }

        public void RefreshIAPPrices() {
            for (int i = 0; i < items.Count; i++)
            {
                if (IAPManager.instance != null)
                {
                    items[i].cost.SetText(IAPManager.instance.GetPrice(IAPContainer.Instance.GetNormalProductID(items[i].iapID)));
                }
            }
        }
    }
}
