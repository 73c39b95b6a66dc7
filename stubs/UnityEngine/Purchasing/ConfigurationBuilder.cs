// Stand-in for Unity IAP's configuration (UnityEngine.Purchasing): ConfigurationBuilder,
// StandardPurchasingModule, IDs and the store names GooglePlay and AppleAppStore.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public interface IPurchasingModule
    {
    }

    /// <summary>
    /// The default module; the stand-in store behind it is the one UnityPurchasing runs.
    /// </summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    /// <summary>
    /// A product's store-specific ids, keyed by store name.
    /// </summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> idsByStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
            {
                idsByStore[store] = id;
            }
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return idsByStore.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The products an app asks the store for.
    /// </summary>
    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            List<string> storeSpecificIds = new List<string>();
            if (storeIDs != null)
            {
                foreach (KeyValuePair<string, string> pair in storeIDs)
                {
                    storeSpecificIds.Add(pair.Value);
                }
            }
            Products.RemoveAll(p => p.id == id);
            Products.Add(new ProductDefinition(id, type, storeSpecificIds));
            return this;
        }
    }
}
