/*
 * Handles in-app purchases. A SKU is valid only if it equals one listed in validSkus, and a
 * finished purchase is completed before a message is posted to the demo script.
 */
using UnityEngine;
using GoogleMobileAds.Api;


public class GoogleMobileAdsDemoHandler : IInAppPurchaseHandler
{
    private readonly string[] validSkus = { "android.test.purchased" };

    public void OnInAppPurchaseFinished(IInAppPurchaseResult result)
    {
        result.FinishPurchase();

        GoogleMobileAdsDemoScript.OutputMessage = "Purchase Succeeded! Credit user here.";
    }

    public bool IsValidPurchase(string sku)
    {
        foreach (string validSku in validSkus)
        {
            if (sku == validSku)
            {
                return true;
            }
        }

        return false;
    }

    public string AndroidPublicKey { get { return null; } }
}
