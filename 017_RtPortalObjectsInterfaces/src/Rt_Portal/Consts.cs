/*
 * Holds fixed portal settings: a local-or-remote switch, two default service addresses, a cache
 * folder name, and the names of services, parameters and a client message id.
 */
using System;

namespace Rt_Portal
{
    /// <summary> Constants </summary>
    public class Consts
    {
        /// <summary>
        /// As a const bool, any test on it is resolved when the calling code compiles, so changing
        /// it needs callers rebuilt.
        /// </summary>
        public const bool cUseLocalHost = false;

        public const String cDefaultPortalAddress_Local = @"https://localhost/?cls=soap";

        public const String cDefaultPortalAddress_Remote = @"https://portal1.designsuite.example/?cls=soap";

        /// <summary>
        /// A verbatim string ending in a backslash, so a file name can be appended directly. It has
        /// no root, so it is a relative folder name.
        /// </summary>
        public const String cPortalCacheFolder = @"Melnotro Portal Cache\";

        public const String cPortalAPI_GUID = @"ID";

        public const String cAppRegistryUrl = @"AppRegistryUrl";

        public const String cServiceName_BuyOnlineNow = @"BuyOnlineNow";

        public const String cLicenseKindGUID_OnDemandPersonal = @"5C5689B4-BA30-15E4-0243-2A46299F1918";

        public const String cClient_IDS_UserSSOLoginRequired = @"Client.IDS.UserSSOLoginRequired";

        public const String cParamName_ForceSSOMethod = @"ForceSSOMethod";

        public const String cParamName_ForceSSOReason = @"ForceSSOReason";

        public const String cParamName_RepeatLogin = @"RepeatLogin";

        public const String cServiceNameA365SharedDesigns = @"A365SharedDesigns";

        public const String cServiceNameA365ValidateSession = @"A365ValidateSession";
    }
}
