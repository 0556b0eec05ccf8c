using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Keeps an interstitial ad loaded for the continue prompt. Purchases from the ad go to
/// GoogleMobileAdsDemoHandler.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    // Placeholder ad unit id.
    private string adUnitId = "ca-app-pub-0000000000000000/0000000000";
    private InterstitialAd interstitial;

    public static string OutputMessage
    {
        set { Debug.Log(value); }
    }

    void Start()
    {
        interstitial = new InterstitialAd(adUnitId);
        interstitial.SetInAppPurchaseHandler(new GoogleMobileAdsDemoHandler());
        interstitial.LoadAd(new AdRequest());
    }

    public void PressForInterstitial()
    {
        // A shown ad is used up, so the next one is loaded at once.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            interstitial.LoadAd(new AdRequest());
        }
    }
}
