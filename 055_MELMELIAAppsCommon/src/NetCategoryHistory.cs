using System;
using System.Linq;
using System.Security.Cryptography;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Recognises net categories whose regex still matches a built-in filter pattern shipped by an
    /// older version.
    /// </summary>
    internal static class NetCategoryHistory
    {
        /// <summary>
        /// Find out if a NetCategory was saved by a previous version of the app.
        /// We can use the hash of a category's regex to figure out if this was a category
        /// which used to be one of the internal ground net, power net or term ref net filters.
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public static bool IsFromPreviousVersion(NetCategory category)
        {
            // Only the three suggested category names have stored hashes; any other name gets an
            // empty list and never matches.
            var previousHashes = GetPreviousHashes(category.DisplayName);
            var categoryHash = CalculateRegexHash(category);
            // Hex digests are compared ignoring case, so upper-case stored values match a
            // lower-case result.
            var isMatch = previousHashes.Contains(categoryHash, StringComparer.OrdinalIgnoreCase);

            return isMatch;
        }

        internal static string CalculateRegexHash(NetCategory category)
        {
            // The pattern is trimmed and CRLF becomes LF before hashing, so line-ending or
            // edge-whitespace changes do not alter the hash; a null pattern hashes as an empty
            // string.
            var regex = category.RegExp?.Trim()?.Replace("\r\n", "\n") ?? "";
            var hash = IChecksumExtensions.CalculateFromString(Checksum.Sha256, regex);
            return hash;
        }

        /// <summary>
        /// These names must match the default category names in NetFiltersCollection exactly, or
        /// detection stops working.
        /// </summary>
        private static string[] GetPreviousHashes(string categoryName)
        {
            return categoryName switch
            {
                "Suggested Ground Nets" => PreviousGroundNetHashes,
                "Suggested Power Nets" => PreviousPowerNetHashes,
                "Suggested Termination Reference Nets" => PreviousTermRefNetHashes,
                _ => Array.Empty<string>(),
            };
        }

        // Store hashes of the calculated regex pattern from older versions.
        // This is how this method determines whether a category was used by
        // an older version of net tester's internal filters.
        private static readonly string[] PreviousGroundNetHashes =
        {
            "5C0C753B521E161FBD887B84FEE632B473241005883D73A85653605605A8BE92",
            "56A0D01C03254D93BDA5448A9F0F7D0493990DFB4059C429238BA9B670F92AE5",
            "539626FCB36D7F7A5ED78A84A9CC86DB91880C98C5A281D4115AA10816EFE0B0",
            "22E430CA8DB2199C1C03CD8BC87E96621C173858A4B00AB0147F6DB629B35A44",
            "CA3D536553379579C045ED090BB0D769D7F5A86A988BF7D4D21A640022C69C01"
        };

        /// <summary>
        /// Each array holds SHA-256 hex digests of normalised patterns; adding a new built-in
        /// pattern version means adding its hash here.
        /// </summary>
        private static readonly string[] PreviousPowerNetHashes =
        {
            "80B7F167B0081D42F83E40599EE0FEB8BF879FC27A51F6117ED35D64260C63C3",
            "376E47ED0E3D38A0715E7C3B82E2C4EC79EAA9D779DE39AC8B68D9633B7B4855",
            "C7D1EEAB74C8165911403C4C1042CA1211E4BBF535E584D9D79B7ECA858A8CF8",
            "9C68EC3845681825B1302B39D2907B55A097CAE5C2DFE9BAD0997A563314D004",
            "BD97B470C8EC1036CCD30664ED1F100AB9E30DE968042AB401555BB1C8DAF626"
        };

        private static readonly string[] PreviousTermRefNetHashes =
        {
            "AFF0E71AE21631324AFB64447E741BA306E5A92D9A046811163FD9D668BCA064",
            "DF233B25A76E7D82E0D7A0AECC01924053B3337C0CE0773009D33C2BF166EB7F",
            "F46445A88A0C71025704027713B0B04580D18C8B3AC4FBC5E2B400E59E2C02A7",
            "1B053473D7F6A349FE171E794DA6993D244A54D5AC6BA7E7074059D26AFBA38D",
            "B1A39D32B75BB6B28518597DCF0D7051327EDD39611465AC2B1C003E00F7EE35",
            "BE14ADE66003AEF7D684DCBA3D97505EC99D0DED50797A03A4DC5E1293CDEF1D",
            "7E00ED76B66AFEDFC231E87C87EE8D0CA280B02746E195C81B8505F9A5A871D0",
            "6020A6329B0B627B46E46387801D13594611E66E4461A3A9FC95A773CBF3ED7D",
            "1D75FA283FC7A5C58534B01B1D5230C7B509CB09D0EF9F712D871AA76A3FBBC7"
        };
    }
}
