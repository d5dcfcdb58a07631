using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum that represents in-app purchase resolution type, which is used by developers to notify
    /// the plugin when the in-app purchase is resolved.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Named to reflect purchase failures, such as the product ID is unavailable,
        /// an invalid key or the payment method is invalid.
        /// </summary>
        Failure,

        /// <summary>
        /// Named to reflect purchase successes.
        /// </summary>
        Success,

        /// <summary>
        /// Named to reflect purchase cancellations, which happen when user decides not
        /// to complete an in-app purchase after expressing interest.
        /// </summary>
        Cancelled,

        /// <summary>
        /// Named to reflect purchase cancellations, which happen when the in-app purchase
        /// system deem the purchase to be invalid.
        /// </summary>
        InvalidProduct,
    }
}
