/*
 * SetGDPRConsentMetaData passes the consent flag to a client that UnityAdsClientFactory creates
 * once, during static initialization, and that every caller shares.
 */
using GoogleMobileAds.Common.Mediation.UnityAds;
using GoogleMobileAds.Mediation;

namespace GoogleMobileAds.Api.Mediation.UnityAds
{
    public class UnityAds
    {
        public static readonly IUnityAdsClient client = GetUnityAdsClient();

        public static void SetGDPRConsentMetaData(bool consent)
        {
            client.SetGDPRConsentMetaData(consent);
        }

        private static IUnityAdsClient GetUnityAdsClient()
        {
            return UnityAdsClientFactory.UnityAdsInstance();
        }
    }
}
