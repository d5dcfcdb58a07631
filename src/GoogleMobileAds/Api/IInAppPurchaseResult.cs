namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An in-app purchase object providing information about the purchased
    /// item inventory within the user's nativeExpressAdView .
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the purchased inventory's product ID.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }

        /// <summary>
        /// Call this method on a successful in-app purchase to cause purchased item to be
        /// downloaded and installed from the Google cross-promotion tool network.
        /// </summary>
        void FinishPurchase();
    }
}
