// Stand-in for the player's store account behind Unity IAP (UnityEngine.Purchasing), for tests
// only: by default the player never pays and owns nothing. Only a test's own call changes that.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class TestStore
    {
        private static readonly object gate = new object();
        private static int approvedPurchases = 0;
        private static readonly List<string> owned = new List<string>();
        private static bool failInitialization = false;

        /// <summary>
        /// When true, UnityPurchasing.Initialize answers OnInitializeFailed(NoProductsAvailable).
        /// </summary>
        public static bool FailInitialization
        {
            get { lock (gate) { return failInitialization; } }
            set { lock (gate) { failInitialization = value; } }
        }

        /// <summary>
        /// The next purchase of an available product is paid and goes through ProcessPurchase;
        /// each call approves one purchase.
        /// </summary>
        public static void ApproveNextPurchase()
        {
            lock (gate)
            {
                approvedPurchases++;
            }
        }

        /// <summary>
        /// The player owns that product: RestoreTransactions hands it to ProcessPurchase. A paid
        /// non-consumable is marked owned the same way.
        /// </summary>
        public static void MarkOwned(string productId)
        {
            lock (gate)
            {
                if (!owned.Contains(productId))
                {
                    owned.Add(productId);
                }
            }
        }

        /// <summary>
        /// Back to the default: no approved purchase, nothing owned, initialization succeeds.
        /// </summary>
        public static void Reset()
        {
            lock (gate)
            {
                approvedPurchases = 0;
                owned.Clear();
                failInitialization = false;
            }
        }

        internal static bool TakeApproval()
        {
            lock (gate)
            {
                if (approvedPurchases <= 0)
                {
                    return false;
                }
                approvedPurchases--;
                return true;
            }
        }

        internal static List<string> OwnedProductIds()
        {
            lock (gate)
            {
                return new List<string>(owned);
            }
        }
    }
}
