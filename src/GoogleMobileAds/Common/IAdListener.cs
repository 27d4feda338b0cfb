namespace GoogleMobileAds.Common {
  /// <summary>
  /// Implemented by clients interested in receiving ad state change events.
  /// </summary>
  internal interface IAdListener {
    /// <summary>
    /// One method for each ad state change; only the failure carries a message.
    /// </summary>
    void FireAdLoaded();

    void FireAdFailedToLoad(string message);

    void FireAdOpened();

    void FireAdClosing();

    void FireAdClosed();

    void FireAdLeftApplication();
  }
}
