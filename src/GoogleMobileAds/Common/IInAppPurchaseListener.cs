namespace GoogleMobileAds.Common {
  using GoogleMobileAds.Api;

  /// <summary>
  /// Implemented by clients interested in receiving in-app purchase events.
  /// </summary>
  internal interface IInAppPurchaseListener {
    /// <summary>
    /// Fire an event that informs about a finished purchase.
    /// </summary>
    void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

    /// <summary>
    /// Fire an event that asks whether a purchase is valid.
    /// </summary>
    bool FireIsValidPurchase(string sku);
  }
}
