namespace GoogleMobileAds.Api {
  /// <summary>
  /// Contains data associated with an in-app purchase.
  /// </summary>
  public interface IInAppPurchaseResult {
    /// <summary>
    /// Return the product ID of the purchase.
    /// </summary>
    string ProductId { get; }

    /// <summary>
    /// Call FinishPurchase() from the OnInAppPurchaseFinished IInAppPurchaseHandler
    /// method to finish the purchase.
    /// </summary>
    void FinishPurchase();
  }
}
