/*
 * SetConsent passes the user's consent flag to a client that IronSourceClientFactory creates once,
 * during static initialization, and that every caller shares.
 */
using GoogleMobileAds.Common.Mediation.IronSource;
using GoogleMobileAds.Mediation;

namespace GoogleMobileAds.Api.Mediation.IronSource
{
    public class IronSource
    {
        public static readonly IIronSourceClient client = GetIronSourceClient();

        public static void SetConsent(bool consent)
        {
            client.SetConsent(consent);
        }

        private static IIronSourceClient GetIronSourceClient()
        {
            return IronSourceClientFactory.IronSourceInstance();
        }
    }
}
