using System;

namespace GoogleMobileAds.Api
{
    /// <summary> Event arguments passed when an ad has been rewarded. </summary>
    public class Reward : EventArgs
    {
        // Type of the reward.
        public string Type { get; set; }

        // Amount of the reward.
        public double Amount { get; set; }
    }
}
