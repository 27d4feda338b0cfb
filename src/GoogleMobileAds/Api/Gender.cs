namespace GoogleMobileAds.Api {
  /// <summary>
  /// Represents an ad targeting gender value.
  /// </summary>
  public enum Gender {
    /// <summary>
    /// Indicates that a gender value was not set for the ad request.
    /// </summary>
    Unknown,

    /// <summary>
    /// Indicates that the AdRequest object contains a gender value of male. The
    /// other possible option is Female.
    /// </summary>
    Male,

    /// <summary>
    /// Indicates that the AdRequest object contains a gender value of female.
    /// The other possible option is Male.
    /// </summary>
    Female
  }
}
