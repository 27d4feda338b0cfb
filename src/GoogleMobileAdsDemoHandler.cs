using GoogleMobileAds.Api;

/// <summary>
/// Demo handler implementing IInAppPurchaseHandler.
/// </summary>
public class GoogleMobileAdsDemoHandler : IInAppPurchaseHandler
{
    /// <summary>
    /// Public key for Google Play Billing; none is supplied.
    /// </summary>
    public string AndroidPublicKey
    {
        // No Play Billing public key is supplied, so callers receive null.
        get { return null; }
    }

    /// <summary>
    /// Valid purchases for this app.
    /// </summary>
    private readonly string[] validSkus = { "android.test.purchased" };
    
    
    /// <summary>
    /// To be called when an in app purchase is finished.
    /// </summary>
    public void OnInAppPurchaseFinished(IInAppPurchaseResult result)
    {
        result.FinishPurchase();
        // This only sets the on-screen message. No credit is granted in this method.
        GoogleMobileAdsDemoScript.OutputMessage = "Purchase Succeeded! Credit user here.";
    }
    
    /// <summary>
    /// Function to check if purchase is valid
    /// </summary>
    public bool IsValidPurchase(string sku)
    {
        // An exact, case-sensitive match against validSkus is required. A null or unlisted sku
        // returns false.
        foreach (string validSku in this.validSkus)
        {
            if (sku == validSku)
            {
                return true;
            }
        }

        return false;
    }
}
