// Stand-in for the OpenIAB billing plugin and the store behind it (not the plugin): billing is
// supported, and every purchase answers unpaid unless a test's own call has set the store to pay.
using System;
using System.Collections.Generic;

namespace OnePF
{
    public enum OptionsVerifyMode { VERIFY_EVERYTHING }

    public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

    public class Options
    {
        public int checkInventoryTimeoutMs, discoveryTimeoutMs;
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public string[] prefferedStoreNames, availableStoreNames;
        public Dictionary<string, string> storeKeys;
        public SearchStrategy storeSearchStrategy;
    }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "google";
    }

    public class Purchase
    {
        public string Sku { get; private set; }
        public static Purchase CreateFromSku(string sku) => new Purchase { Sku = sku };
    }

    public class Inventory
    {
        readonly List<string> owned;
        public Inventory(List<string> owned) { this.owned = owned; }
        public override string ToString() => "owned: " + string.Join(", ", owned);
    }

    public static class OpenIABEventManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, consumePurchaseFailedEvent;
        public static Action<Inventory> queryInventorySucceededEvent;
        public static Action<Purchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
        public static Action<int, string> purchaseFailedEvent;
    }

    public static class OpenIAB
    {
        static readonly Dictionary<string, string> storeSkus = new Dictionary<string, string>();
        static readonly HashSet<string> owned = new HashSet<string>();
        static bool pays;

        // For tests only: makes the store take the payment of the purchases that follow.
        public static void SetPaysForTest(bool value) => pays = value;

        public static void mapSku(string sku, string storeName, string storeSku) => storeSkus[sku] = storeName + "/" + storeSku;

        /// <summary>
        /// init ignores its options and raises billingSupportedEvent before it returns; the OpenIAB
        /// plugin reports billing support later, through its events.
        /// </summary>
        public static void init(Options options) => OpenIABEventManager.billingSupportedEvent?.Invoke();

        public static void queryInventory(string[] skus)
        {
            var found = new List<string>(Array.FindAll(skus, owned.Contains));
            OpenIABEventManager.queryInventorySucceededEvent?.Invoke(new Inventory(found));
        }

        public static void consumeProduct(Purchase purchase)
        {
            if (owned.Remove(purchase.Sku)) OpenIABEventManager.consumePurchaseSucceededEvent?.Invoke(purchase);
            else OpenIABEventManager.consumePurchaseFailedEvent?.Invoke(purchase.Sku + " is not owned");
        }

        /// <summary>
        /// No store dialog opens, unlike the plugin: the result event fires before this returns. It
        /// fails unless the SKU is mapped and SetPaysForTest(true) was called.
        /// </summary>
        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (!storeSkus.ContainsKey(sku)) OpenIABEventManager.purchaseFailedEvent?.Invoke(-1, sku + " is not mapped");
            else if (!pays) OpenIABEventManager.purchaseFailedEvent?.Invoke(1, "unpaid: " + storeSkus[sku]);
            else
            {
                owned.Add(sku);
                OpenIABEventManager.purchaseSucceededEvent?.Invoke(Purchase.CreateFromSku(sku));
            }
        }
    }
}
