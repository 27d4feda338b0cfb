// Stand-in for the Google Mobile Ads plugin's requests and its platform client (not the plugin):
// the ad network is not reached; what is created, loaded, shown, hidden and destroyed is logged.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        public override string ToString() => "320x50";
    }
}

namespace GoogleMobileAds
{
    // Hands out the client of the platform the game runs on; here, the stand-in.
    internal static class GoogleMobileAdsClientFactory
    {
        internal static IGoogleMobileAdsBannerClient BuildBannerClient() => new AdClient();
        internal static IGoogleMobileAdsInterstitialClient BuildInterstitialClient() => AdClient.interstitial = new AdClient();
    }

    public class AdPurchaseResult : IInAppPurchaseResult
    {
        public string ProductId { get; set; }
        public bool Finished { get; private set; }
        public void FinishPurchase() { Finished = true; Debug.Log("Ad purchase finished: " + ProductId); }
    }

    public class AdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        internal static AdClient interstitial;
        string unit;
        bool loaded;
        IInAppPurchaseListener listener;

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            unit = adUnitId;
            Debug.Log("Ad: banner " + unit + " " + adSize + " created at " + position);
        }

        public void CreateInterstitialAd(string adUnitId) { unit = adUnitId; Debug.Log("Ad: interstitial " + unit + " created"); }
        public void LoadAd(AdRequest request) { loaded = true; Debug.Log("Ad: " + unit + " loaded"); }
        public bool IsLoaded() => loaded;
        public void ShowBannerView() => Debug.Log("Ad: " + unit + " shown");
        public void HideBannerView() => Debug.Log("Ad: " + unit + " hidden");
        public void DestroyBannerView() => Debug.Log("Ad: " + unit + " destroyed");
        public void ShowInterstitial() { loaded = false; Debug.Log("Ad: " + unit + " shown full screen"); }
        public void DestroyInterstitial() { loaded = false; Debug.Log("Ad: " + unit + " destroyed"); }
        void IGoogleMobileAdsInterstitialClient.SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey) => this.listener = listener;

        // For tests only: a purchase of sku made inside the loaded interstitial. Returns the
        // finished result, or null when nothing is loaded or the listener refuses the SKU.
        public static AdPurchaseResult PurchaseForTest(string sku)
        {
            if (interstitial == null || !interstitial.loaded || !interstitial.listener.FireIsValidPurchase(sku)) return null;
            var result = new AdPurchaseResult { ProductId = sku };
            interstitial.listener.FireOnInAppPurchaseFinished(result);
            return result;
        }
    }
}
