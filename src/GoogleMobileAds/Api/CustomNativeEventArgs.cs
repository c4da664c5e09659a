namespace GoogleMobileAds.Api
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// An event arguments class for <see cref="Api.CustomNativeTemplateAd"/>.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>Ad being loaded.</summary>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
