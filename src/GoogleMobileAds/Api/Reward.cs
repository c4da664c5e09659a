namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Represents the reward earned after a rewarded ad successfully completes.
    /// </summary>
    public class Reward : EventArgs
    {
        /// <summary>Reward type such as coins or points.</summary>
        public string Type{ get; set; }

        /// <summary>Reward amount by type such as 10 coins or 5 points.</summary>
        public double Amount { get; set; }
    }
}
