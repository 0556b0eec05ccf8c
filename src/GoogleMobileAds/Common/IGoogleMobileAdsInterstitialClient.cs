using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform-specific interstitial client behind the public ad API.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        /// <summary>
        /// Determines if the interstital ad has been loaded and is ready for showing.  Note that an add can not
        /// be shown until it is loaded, and once a ad has been shown, you will need to call LoadAd() again to prepare
        /// the next Interstitial ad for showing.
        /// </summary>
        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();

        /// <summary>
        /// The listener gets purchase callbacks; the key is for Android purchase signature checks.
        /// </summary>
        void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
    }
}
