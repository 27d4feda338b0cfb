using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

/// <summary>
/// The ads, on the object "publiadmob": a banner at the bottom and a full-screen interstitial
/// whose in-app purchases go to GoogleMobileAdsDemoHandler.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour, IInAppPurchaseListener
{
    /// <summary>
    /// Set by GoogleMobileAdsDemoHandler when a purchase inside an ad is finished.
    /// </summary>
    public static string OutputMessage;

    // Placeholders, to be replaced with the game's own ad unit ids.
    private const string BannerId = "YOUR_BANNER_AD_UNIT_ID";
    private const string InterstitialId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    private readonly GoogleMobileAdsDemoHandler handler = new GoogleMobileAdsDemoHandler();
    private IGoogleMobileAdsBannerClient banner;
    private IGoogleMobileAdsInterstitialClient interstitial;

    void Awake()
    {
        // Ads are on until the "no_ads" purchase sets MuestraPubli to 0.
        if (!PlayerPrefs.HasKey("MuestraPubli")) PlayerPrefs.SetInt("MuestraPubli", 1);
        interstitial = GoogleMobileAdsClientFactory.BuildInterstitialClient();
        interstitial.CreateInterstitialAd(InterstitialId);
        interstitial.SetInAppPurchaseParams(this, handler.AndroidPublicKey);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void MuestraBanner()
    {
        if (banner == null)
        {
            banner = GoogleMobileAdsClientFactory.BuildBannerClient();
            banner.CreateBannerView(BannerId, AdSize.Banner, AdPosition.Bottom);
            banner.LoadAd(new AdRequest.Builder().Build());
        }
        banner.ShowBannerView();
    }

    public void OcultaTodos()
    {
        if (banner != null) banner.HideBannerView();
    }

    public void MuestraCompleto()
    {
        if (interstitial.IsLoaded()) interstitial.ShowInterstitial();
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    void OnDisable()
    {
        if (banner != null) banner.DestroyBannerView();
        banner = null;
        interstitial.DestroyInterstitial();
    }

    public void FireOnInAppPurchaseFinished(IInAppPurchaseResult result)
    {
        handler.OnInAppPurchaseFinished(result);
    }

    public bool FireIsValidPurchase(string sku)
    {
        return handler.IsValidPurchase(sku);
    }
}
