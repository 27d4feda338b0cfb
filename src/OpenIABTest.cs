/*
 * Runs in-app purchases through OpenIAB for the SKUs listed in SKU_ITEMS. Start maps each SKU to
 * itself for the Google store and starts billing, and the billingSupportedEvent handler then sets
 * _isInitialized, which CompraItem needs before it does anything. Handlers are attached in
 * OnEnable and removed in OnDisable, so results arrive only while the component is enabled. A
 * successful purchase is stored in PlayerPrefs, and the object named interface is then asked to
 * run ChequeaPeces.
 */
using UnityEngine;
using OnePF;

public class OpenIABTest : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before Start, which reads Length and maps every entry to a store SKU of the
    /// same name.
    /// </summary>
    public string[] SKU_ITEMS;

    /// <summary>
    /// Set only by billingSupportedEvent and never cleared; it gates both Inicializa and
    /// CompraItem.
    /// </summary>
    private bool _isInitialized;
    /// <summary>
    /// Overwritten by the handlers with the latest inventory text, error or purchase message.
    /// </summary>
    private string _label = string.Empty;

    /// <summary>
    /// Each subscription here has a matching removal in OnDisable, so disabling and re-enabling the
    /// component does not attach a handler twice.
    /// </summary>
    private void OnEnable()
    {
        OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;

        OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;

        OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    private void OnDisable()
    {
        OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;

        OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;

        OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    // Use this for initialization
    void Start()
    {
        // Each SKU is mapped before Inicializa is called, so every item is mapped before billing
        // starts.
        for (int i = 0; i < SKU_ITEMS.Length; i++)
      {
            OpenIAB.mapSku(SKU_ITEMS[i], OpenIAB_Android.STORE_GOOGLE, SKU_ITEMS[i]);
        }

        // Normally false here, because the flag turns true only when the asynchronous
        // billingSupportedEvent arrives.
        if (!_isInitialized)
        {
            Inicializa();
        }
    }

    public void CompraItem(string cual)
    {
        Debug.Log("Intentando comprar ... "+cual);

        // A request made before billing reports support is dropped, not queued.
        if (!_isInitialized)
        {
            return;
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so an item never bought goes through; a
        // success stores 2 under the SKU, which blocks later attempts here.
        if (PlayerPrefs.GetInt(cual) == 0)
        {
            // These three calls return nothing, and their outcomes come back only through the
            // event handlers.
            OpenIAB.queryInventory(new string[] {cual});
            
            OpenIAB.consumeProduct(Purchase.CreateFromSku(cual));
            OpenIAB.purchaseProduct(cual, string.Empty);
        }

    }

    public void Inicializa()
    {
		string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        // Until billing reports support, each call runs init again; afterwards calls return at
        // once.
        if (_isInitialized)
        {
            return;
        }
        Options opt = new Options();
        // Timeouts are in milliseconds, 20 and 10 seconds; only the Google store is preferred,
        // available and given publicKey.
        opt.checkInventoryTimeoutMs = 20000;
        opt.discoveryTimeoutMs = 10000;
        opt.checkInventory = false;
        opt.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
        opt.prefferedStoreNames = new [] {OpenIAB_Android.STORE_GOOGLE};
        opt.availableStoreNames = new [] {OpenIAB_Android.STORE_GOOGLE};
        opt.storeKeys = new System.Collections.Generic.Dictionary<string, string> {
            { OpenIAB_Android.STORE_GOOGLE, publicKey}
        };
        opt.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;

        // The result arrives later as billingSupportedEvent or billingNotSupportedEvent.
        OpenIAB.init(opt);
    }

    private void billingSupportedEvent()
    {
        _isInitialized = true;
        Debug.Log("billingSupportedEvent");
    }

    private void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
    }

    private void queryInventorySucceededEvent(Inventory inventory)
    {
        Debug.Log("queryInventorySucceededEvent: " + inventory);
        if (inventory != null)
            _label = inventory.ToString();
    }

    private void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
        _label = error;
    }

    private void purchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase.Sku);
        _label = "purchaseSucceededEvent: " + purchase.Sku;

        // Buying no_ads sets MuestraPubli to 0, which stops portada.Jugar from showing its
        // full-screen ad; any other SKU is marked as bought with 2.
        if (purchase.Sku == "no_ads")
        {
            PlayerPrefs.SetInt("MuestraPubli", 0);
        }
        else
        {
            PlayerPrefs.SetInt(purchase.Sku, 2);
        }

        // Needs an active object named interface that carries InterfacePrin, or the call chain
        // throws.
        PlayerPrefs.Save();
        GameObject.Find("interface").GetComponent<InterfacePrin>().SendMessage("ChequeaPeces");

    }

    private void purchaseFailedEvent(int errorCode, string errorMessage)
    {
        Debug.Log("purchaseFailedEvent: " + errorMessage);
        _label = errorMessage;
    }

    private void consumePurchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase.Sku);
        _label = "consumePurchaseSucceededEvent: " + purchase.Sku;
    }

    private void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
        _label = "Consume Failed: " + error;
    }
}
