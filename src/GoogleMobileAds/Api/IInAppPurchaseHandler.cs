namespace GoogleMobileAds.Api {

  /// <summary>
  /// An interface that allows the user to handle in-app purchases.
  /// </summary>
  public interface IInAppPurchaseHandler {
    /// <summary>
    /// Handles the result of an in-app purchase. Call the FinishPurchase method
    /// of the result to finish the purchase.
    /// </summary>
    void OnInAppPurchaseFinished(IInAppPurchaseResult result);

    /// <summary>
    /// Validates the product id of the purchase.
    /// </summary>
    bool IsValidPurchase(string sku);

    /// <summary>
    /// Returns your app's Android public key. This is used to verify the
    /// purchase signature.
    /// </summary>
    string AndroidPublicKey { get; }
  }
}
