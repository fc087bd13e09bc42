using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        #region Native Template Ad loader events handlers

        // Occurs when an adLoader delivers a Custom Native Template Ad.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        #endregion
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// The method returns nothing, so success or failure is reported only through the events
        /// above.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
