namespace GoogleMobileAds.Common {
  using GoogleMobileAds.Api;

  /// <summary>
  /// Interface for a Google Mobile Ads Interstitial Client.
  /// </summary>
  internal interface IGoogleMobileAdsInterstitialClient {
    /// <summary>
    /// Create an instance of the interstitial ad.
    /// </summary>
    void CreateInterstitialAd(string adUnitId);

    /// <summary>
    /// Load an ad. Call after setting all desired event fired chains.
    /// </summary>
    void LoadAd(AdRequest request);

    /// <summary>
    /// Call to check whether the ad is loaded.
    /// </summary>
    bool IsLoaded();

    /// <summary>
    /// Call to actually show the ad when it is ready.
    /// </summary>
    void ShowInterstitial();

    /// <summary>
    /// Destroy the current interstitial instance.
    /// </summary>
    void DestroyInterstitial();

    /// <summary>
    /// Set the in app purchase parameters.
    /// </summary>
    void SetInAppPurchaseParams(
        IInAppPurchaseListener listener,
        string androidPublicKey);
  }
}
