using System;

namespace GoogleMobileAds.Api
{
    /// <summary> Event arguments passed when an adview fails to load. </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Text describing why the load failed; null unless set.
        /// </summary>
        public string Message { get; set; }
    }
}
