// Stand-in for the parts of the Google Mobile Ads plugin that src/GoogleMobileAds uses and does not
// hold. The ad networks are services and are not rebuilt: each mediation client keeps the consent it
// is given and logs it.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>A custom native template ad; CustomNativeEventArgs only carries it.</summary>
    public class CustomNativeTemplateAd { }
}

namespace GoogleMobileAds.Common.Mediation.IronSource
{
    public interface IIronSourceClient
    {
        void SetConsent(bool consent);
    }
}

namespace GoogleMobileAds.Common.Mediation.UnityAds
{
    public interface IUnityAdsClient
    {
        void SetGDPRConsentMetaData(bool consent);
    }
}

namespace GoogleMobileAds.Mediation
{
    using GoogleMobileAds.Common.Mediation.IronSource;
    using GoogleMobileAds.Common.Mediation.UnityAds;

    public class IronSourceClientFactory
    {
        public static IIronSourceClient IronSourceInstance() => new IronSourceClient();
    }

    public class UnityAdsClientFactory
    {
        public static IUnityAdsClient UnityAdsInstance() => new UnityAdsClient();
    }

    public class IronSourceClient : IIronSourceClient
    {
        public bool consent;

        public void SetConsent(bool consent)
        {
            this.consent = consent;
            Debug.Log("IronSource consent: " + consent);
        }
    }

    public class UnityAdsClient : IUnityAdsClient
    {
        public bool consent;

        public void SetGDPRConsentMetaData(bool consent)
        {
            this.consent = consent;
            Debug.Log("UnityAds GDPR consent: " + consent);
        }
    }
}
