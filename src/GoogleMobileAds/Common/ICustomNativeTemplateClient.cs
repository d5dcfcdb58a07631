using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // This interface specifies the way custom native ads communicate with their platform-specific
    // representations.
    internal interface ICustomNativeTemplateClient
    {
        string GetTemplateId();
        /// <summary>
        /// Images come back as raw bytes, looked up by asset key.
        /// </summary>
        byte[] GetImageByteArray(string key);
        List<string> GetAvailableAssetNames();
        string GetText(string key);
        void PerformClick(string assetName);
        void RecordImpression();
    }
}
