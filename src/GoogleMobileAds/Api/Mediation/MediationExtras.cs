/*
 * Base for per-network mediation settings: subclasses fill the Extras string map, which the
 * constructor starts empty, and name builder classes for Android and iOS.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Api.Mediation
{
    public abstract class MediationExtras
    {
        public Dictionary<string, string> Extras { get; protected set; }

        public abstract string AndroidMediationExtraBuilderClassName { get; }
        public abstract string IOSMediationExtraBuilderClassName { get; }

        public MediationExtras()
        {
            this.Extras = new Dictionary<string, string>();
        }
    }
}
