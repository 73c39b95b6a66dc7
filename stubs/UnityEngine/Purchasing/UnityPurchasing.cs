// Stand-in for Unity IAP's UnityPurchasing (UnityEngine.Purchasing) and the store behind it: the
// store's catalogue and prices come from catalog.json next to this file; every purchase is
// declined as unpaid and a restore finds nothing, unless a test's own call to TestStore says so.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        /// <summary>
        /// Answers synchronously: OnInitialized when the store sells at least one configured
        /// product, OnInitializeFailed(NoProductsAvailable) otherwise.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (TestStore.FailInitialization)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }

            StoreCatalog catalog = StoreCatalog.Load();
            List<Product> products = new List<Product>();
            bool anyAvailable = false;
            foreach (ProductDefinition definition in builder.Products)
            {
                StoreCatalog.Entry entry = catalog.Find(definition);
                if (entry != null)
                {
                    anyAvailable = true;
                    products.Add(new Product(definition,
                        new ProductMetadata(entry.Price, catalog.Currency, entry.PriceString), true));
                }
                else
                {
                    products.Add(new Product(definition, new ProductMetadata(0m, "", ""), false));
                }
            }

            if (!anyAvailable)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }

            StandInStore store = new StandInStore(listener, new ProductCollection(products));
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>
    /// The store once initialized: it is its own controller and its own Apple extension.
    /// </summary>
    internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly IStoreListener listener;
        private readonly ProductCollection collection;

        internal StandInStore(IStoreListener listener, ProductCollection collection)
        {
            this.listener = listener;
            this.collection = collection;
        }

        public ProductCollection products
        {
            get { return collection; }
        }

        public void InitiatePurchase(Product product)
        {
            Product known = product != null ? collection.WithID(product.definition.id) : null;
            if (known == null || !known.availableToPurchase)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (!TestStore.TakeApproval())
            {
                listener.OnPurchaseFailed(known, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            if (known.definition.type == ProductType.NonConsumable)
            {
                TestStore.MarkOwned(known.definition.id);
            }
            listener.ProcessPurchase(new PurchaseEventArgs(known));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            if (this is T extension)
            {
                return extension;
            }
            return default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            foreach (string productId in TestStore.OwnedProductIds())
            {
                Product owned = collection.WithID(productId);
                if (owned != null && owned.availableToPurchase)
                {
                    listener.ProcessPurchase(new PurchaseEventArgs(owned));
                }
            }
            if (callback != null)
            {
                callback(true);
            }
        }
    }

    /// <summary>
    /// The store's own data, read from catalog.json: one currency and a price per product id.
    /// </summary>
    internal class StoreCatalog
    {
        internal class Entry
        {
            internal string Id;
            internal decimal Price;
            internal string PriceString;
        }

        internal string Currency = "";
        internal readonly List<Entry> Entries = new List<Entry>();

        internal static string FilePath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "stubs", "UnityEngine", "Purchasing", "catalog.json"); }
        }

        /// <summary>
        /// A missing file is an empty catalogue (nothing for sale); the reason goes to standard
        /// error.
        /// </summary>
        internal static StoreCatalog Load()
        {
            StoreCatalog catalog = new StoreCatalog();
            string path = FilePath;
            if (!File.Exists(path))
            {
                Console.Error.WriteLine("[stub] billing catalogue not found: " + path);
                return catalog;
            }

            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
            {
                JsonElement root = document.RootElement;
                catalog.Currency = root.GetProperty("isoCurrencyCode").GetString();
                foreach (JsonElement item in root.GetProperty("products").EnumerateArray())
                {
                    Entry entry = new Entry();
                    entry.Id = item.GetProperty("id").GetString();
                    entry.Price = item.GetProperty("localizedPrice").GetDecimal();
                    entry.PriceString = item.GetProperty("localizedPriceString").GetString();
                    catalog.Entries.Add(entry);
                }
            }
            return catalog;
        }

        /// <summary>
        /// The entry for the product's id or one of its store-specific ids; null when the store
        /// does not sell it.
        /// </summary>
        internal Entry Find(ProductDefinition definition)
        {
            foreach (Entry entry in Entries)
            {
                if (entry.Id == definition.id || definition.storeSpecificIds.Contains(entry.Id))
                {
                    return entry;
                }
            }
            return null;
        }
    }
}
