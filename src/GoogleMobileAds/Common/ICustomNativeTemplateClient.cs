/*
 * Declares a custom native template ad client that reads its template id and keyed text or image
 * assets, lists asset names, and reports clicks and impressions.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        void PerformClick(string assetName);

        string GetText(string key);
        void RecordImpression();
    }
}
