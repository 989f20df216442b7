// Stand-in for Unity IAP's UnityEngine.Purchasing.Product, ProductDefinition, ProductMetadata,
// ProductCollection and ProductType: a product is always available, priced plainly (0.99 USD), and
// never has a receipt.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }

        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; } = 0.99m;

        public string isoCurrencyCode { get; } = "USD";
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }

        public ProductMetadata metadata { get; } = new ProductMetadata();

        public bool availableToPurchase
        {
            get { return true; }
        }

        public bool hasReceipt
        {
            get { return false; }
        }

        public string receipt
        {
            get { return null; }
        }

        public string transactionID
        {
            get { return null; }
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> products;

        internal ProductCollection(List<Product> products)
        {
            this.products = products;
        }

        /// <summary>
        /// Only the store-independent id is matched; Unity's WithID also tries store-specific ids.
        /// </summary>
        public Product WithID(string id)
        {
            return products.Find(p => p.definition.id == id);
        }
    }
}
