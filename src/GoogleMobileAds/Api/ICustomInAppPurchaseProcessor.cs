namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for IOS custom InAppPurchase object. When used with UnityGoogleMobileAds, can
    /// be used to process native in-app purchase products.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Developer must implement this to process in-app purchases.
        /// </summary>
        /// <param name="purchase">Custom In-App Purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
