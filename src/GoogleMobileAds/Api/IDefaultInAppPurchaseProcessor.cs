namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Provides callbacks for default in-app purchases supported by GoogleMobileAds.
    /// If your nativeExpressAdView provides an product Id matching with the IsValidPurchase
    /// method, GoogleMobileAds will call the ProcessCompletedInAppPurchase method once the
    /// purchase is completed. Developers are to call the FinishPurchase method on the
    /// InAppPurchaseResult object received in ProcessCompletedInAppPurchase for a
    /// successful purchase and to trigger onSucceededDelivery cross-promotion installs on the
    /// publisher's side, or have InAppPurchaseResult.InvalidPurchase() to
    /// trigger onFailedDelivery which is intended to notify us of any phantom clicks detected
    /// on the publisher's end, and to clear up the promo backend if any issues were detected
    /// with (and possibly absence of) the buyer's account.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary> The public key for Android in-app purchase verification. </summary>
        string AndroidPublicKey { get; }

        /// <summary>
        /// Event for the processing of completed in-app purchases made on the ad view.
        /// </summary>
        /// <param name="result">User In-App Purchase.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Checks if the intent item is a valid purchase done on the cross promotional ad.
        /// </summary>
        /// <returns><c>true</c>, if valid purchase item was passed to this method, <c>false</c>
        /// otherwise.</returns>
        /// <param name="sku">A product identifier to test.</param>
        bool IsValidPurchase(string sku);
    }
}
