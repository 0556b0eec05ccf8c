// Plain stand-in for the Google Mobile Ads service (no ad network here): an interstitial works through
// the client interface in src/GoogleMobileAds, with a client that loads at once and shows by writing a
// line. It never makes a purchase; only a caller of the Fire methods does.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdSize { }

    public class InterstitialAd : IInAppPurchaseListener
    {
        readonly IGoogleMobileAdsInterstitialClient client = new InterstitialClient();
        IInAppPurchaseHandler handler;

        public InterstitialAd(string adUnitId) { client.CreateInterstitialAd(adUnitId); }

        public void LoadAd(AdRequest request) { client.LoadAd(request); }

        public bool IsLoaded() { return client.IsLoaded(); }

        public void Show() { client.ShowInterstitial(); }

        public void SetInAppPurchaseHandler(IInAppPurchaseHandler handler)
        {
            this.handler = handler;
            client.SetInAppPurchaseParams(this, handler.AndroidPublicKey);
        }

        public void FireOnInAppPurchaseFinished(IInAppPurchaseResult result) { handler.OnInAppPurchaseFinished(result); }

        public bool FireIsValidPurchase(string sku) { return handler.IsValidPurchase(sku); }
    }
}

namespace GoogleMobileAds.Common
{
    class InterstitialClient : IGoogleMobileAdsInterstitialClient
    {
        string adUnitId;
        bool loaded;

        public void CreateInterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(GoogleMobileAds.Api.AdRequest request) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        public void ShowInterstitial()
        {
            loaded = false;
            Console.WriteLine("interstitial ad shows (" + adUnitId + ")");
        }

        public void DestroyInterstitial() { loaded = false; }

        public void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey) { }
    }
}
