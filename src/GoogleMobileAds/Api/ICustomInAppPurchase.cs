namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An in-app purchase object providing information about custom in-app product purchased
    /// within your application. If you are using the default in-app provided by GoogleMobileAds,
    /// use IInAppPurchaseResult interface.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the purchased inventory's product ID.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }

        /// <summary>
        /// Communicate with the plugin that the OnProcessInAppPurchaseResult has either
        /// resolved to success, failure, cancelled or invalid product.
        /// <remarks>
        /// This would allow the developer to notify us when the in-app purchase process
        /// handled by the developer has come to a conclusion.
        /// Calling this method with PurchaseResolutionType.Failure indicates failure and will
        /// execute the onFailedDelivery action, and is equivalent to calling other methods like
        /// IInAppPurchaseResult.InvalidPurchase.
        /// </remarks>
        /// </summary>
        /// <param name="resolution">Resolution type.</param>
        void RecordResolution(PurchaseResolutionType resolution);

    }
}
