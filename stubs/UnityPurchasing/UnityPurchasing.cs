// Stand-in for Unity IAP's UnityEngine.Purchasing.UnityPurchasing and the store controller behind it:
// Initialize answers on a later frame with the products the ConfigurationBuilder holds. Billing stays
// in force: every purchase answers unpaid (OnPurchaseFailed, UserCancelled) on a later frame, unless a
// test's own call has set StandInBilling.NextPurchasePaid; then ProcessPurchase is called instead. No
// receipt, transaction id or key is ever made.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = builder.products.ConvertAll(d => new Product { definition = d });
            EngineHost.Post(() => listener.OnInitialized(new StoreController(listener, products), new ExtensionProvider()));
        }

        private class StoreController : IStoreController
        {
            private readonly IStoreListener listener;

            public StoreController(IStoreListener listener, List<Product> products)
            {
                this.listener = listener;
                this.products = new ProductCollection(products);
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(Product product)
            {
                bool paid = StandInBilling.NextPurchasePaid;
                StandInBilling.NextPurchasePaid = false;
                EngineHost.Post(() =>
                {
                    if (paid)
                    {
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                    else
                    {
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                    }
                });
            }
        }

        private class ExtensionProvider : IExtensionProvider, IAppleExtensions
        {
            public T GetExtension<T>() where T : IStoreExtension
            {
                return (T)(object)this;
            }

            /// <summary>Nothing was ever bought here, so there is nothing to restore.</summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                EngineHost.Post(() => callback(true));
            }
        }
    }

    /// <summary>Stand-in only: a switch a test's own call sets so that the next purchase is paid.</summary>
    public static class StandInBilling
    {
        public static bool NextPurchasePaid;
    }
}
