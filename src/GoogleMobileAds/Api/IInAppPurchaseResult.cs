namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the results of an MV Expanded Interstitial in-app purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Broadcasts to the ad network that the purchase was completed, if so desired.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Gets the SKU for the product that was purchased.
        /// </summary>
        /// <value>The product ID.</value>
        string ProductId { get; }
    }
}
