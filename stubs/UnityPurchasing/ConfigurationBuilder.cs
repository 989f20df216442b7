// Stand-in for Unity IAP's UnityEngine.Purchasing.ConfigurationBuilder, IPurchasingModule,
// StandardPurchasingModule, IDs and GooglePlay: the builder holds the products the game adds.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    /// <summary>The store-specific ids; no store is reached here, so they are not kept.</summary>
    public class IDs
    {
        public void Add(string id, params string[] stores)
        {
        }
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }
}
