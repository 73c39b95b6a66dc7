// Stand-in for Unity IAP's products (UnityEngine.Purchasing): Product, ProductDefinition,
// ProductMetadata and ProductCollection, as the store reports them.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public readonly string id;

        internal readonly ProductType type;
        internal readonly List<string> storeSpecificIds;

        internal ProductDefinition(string id, ProductType type, List<string> storeSpecificIds)
        {
            this.id = id;
            this.type = type;
            this.storeSpecificIds = storeSpecificIds;
        }
    }

    /// <summary>
    /// The store's localized data for a product: zero and empty when the store does not sell it.
    /// </summary>
    public class ProductMetadata
    {
        public readonly decimal localizedPrice;
        public readonly string isoCurrencyCode;
        public readonly string localizedPriceString;

        internal ProductMetadata(decimal localizedPrice, string isoCurrencyCode, string localizedPriceString)
        {
            this.localizedPrice = localizedPrice;
            this.isoCurrencyCode = isoCurrencyCode;
            this.localizedPriceString = localizedPriceString;
        }
    }

    public class Product
    {
        public readonly ProductDefinition definition;
        public readonly ProductMetadata metadata;
        public readonly bool availableToPurchase;

        internal Product(ProductDefinition definition, ProductMetadata metadata, bool availableToPurchase)
        {
            this.definition = definition;
            this.metadata = metadata;
            this.availableToPurchase = availableToPurchase;
        }
    }

    /// <summary>
    /// Every product the app configured, available or not.
    /// </summary>
    public class ProductCollection
    {
        private readonly List<Product> products;

        internal ProductCollection(List<Product> products)
        {
            this.products = products;
        }

        /// <summary>
        /// The product with that id; null when none was configured.
        /// </summary>
        public Product WithID(string id)
        {
            foreach (Product product in products)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            return null;
        }
    }
}
