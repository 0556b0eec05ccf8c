using System.Linq;
using UnityEngine;

using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The interface for downstream in app purchase handlers, which require:
    /// 1. Check whether a SKU is purchasable.
    /// 2. Provide a purchase success callback to the ad network.
    /// 3. Provide an Android public key for signature verification of purchase data (Android only).
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Invoked by the mediated ad network SDK when the user purchases an item from a mediated ad
        /// network.
        /// </summary>
        /// <param name="result">The attributes associated with a successful purchase.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Whether or not this SKU is, in fact, purchasable from the mediating publisher's store.
        /// </summary>
        /// <returns>True if this SKU can be purchased from this native client.</returns>
        /// <param name="sku">The SKU.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// The Android public key for signature verification of purchase data.
        /// </summary>
        /// <value>The Android public key.</value>
        string AndroidPublicKey { get; }
    }
}
