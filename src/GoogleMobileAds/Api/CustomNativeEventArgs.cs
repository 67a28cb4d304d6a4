using System;

namespace GoogleMobileAds.Api
{
    /// <summary> Event arguments passed when an native custom Ad is received. </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// The received ad; null unless set.
        /// </summary>
        public CustomNativeTemplateAd nativeAd { get; set;}
    }
}
