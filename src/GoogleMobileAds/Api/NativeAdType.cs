using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum that represents native ad types. Currently CustomTemplate is the only available type.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The sole member, so its underlying value is 0.
        /// </summary>
        CustomTemplate
    }
} // namespace GoogleMobileAds.Api
