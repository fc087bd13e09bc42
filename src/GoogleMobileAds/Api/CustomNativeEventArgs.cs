/*
 * Event data that hands over a loaded custom native template ad.
 */
namespace GoogleMobileAds.Api
{
    using System;

    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
