namespace GoogleMobileAds.Common {
  using GoogleMobileAds.Api;

  /// <summary>
  /// Interface for a Google Mobile Ads Banner Client.
  /// </summary>
  internal interface IGoogleMobileAdsBannerClient {
    /// <summary>
    /// Create a banner view.
    /// </summary>
    void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

    /// <summary>
    /// Load an ad. Note: Should happen after configuring events on banner.
    /// </summary>
    void LoadAd(AdRequest request);

    /// <summary>
    /// Show the banner.
    /// </summary>
    void ShowBannerView();

    /// <summary>
    /// Hide a banner.
    /// </summary>
    void HideBannerView();

    /// <summary>
    /// Destroy a banner view.
    /// </summary>
    void DestroyBannerView();
  }
}
