/*
 * Helpers for System.Version that fill in missing components and map versions to release numbers;
 * Max and IsSameFamily build on Expand and ToMelmeliaRelease.
 */
namespace MELMELIA.Common
{
    using System;

    public static class VersionExtensions
    {
        public static Version Max(this Version a, Version b)
        {
            // Both are expanded first because Version treats an undefined component as lower than
            // 0, so 1.2 would otherwise sort below 1.2.0; the expanded form is what is returned.
            var aex = a.Expand();
            var bex = b.Expand();
            return aex.CompareTo(bex) >= 0 ? aex : bex;
        }

        public static Version Expand(this Version version)
        {
            if (version.Build == -1)
            {
                return new Version(version.Major, version.Minor, 0, 0);
            }

            if (version.Revision == -1)
            {
                return new Version(version.Major, version.Minor, version.Build, 0);
            }

            return version;
        }

        public static Version OfLength(this Version version, int parts)
        {
            if (parts < 2 || parts > 4)
            {
                throw new ArgumentOutOfRangeException(nameof(parts));
            }

            switch (parts)
            {
                case 2: return new Version(version.Major, version.Minor);
                case 3: return new Version(version.Major, version.Minor, version.Build == -1 ? 0 : version.Build);
                default: return version.Expand();
            }
        }

        /// <summary>
        /// Convert a Melmelia version into a Melmelia release version.
        /// 2.10.x -> 2.10.x
        /// 2.9.x ->  2.9.x
        /// 2.100.x ->  3.0.0 (If version overflows then there must be a new release)
        /// 2.18.100 -> 2.19.0 (If version overflows then there must be a new release)
        /// </summary>
        public static Version ToMelmeliaRelease(this Version version)
        {
            // Minor is checked before Build, so 2.100.150 gives 3.0.0; the revision is always
            // dropped, and a missing build becomes 0.
            if (version.Minor >= 100)
            {
                return new Version(version.Major + 1, 0, 0);
            }

            if (version.Build >= 100)
            {
                return new Version(version.Major, version.Minor + 1, 0);
            }

            if (version.Build >= 0)
            {
                return new Version(version.Major, version.Minor, version.Build);
            }

            return new Version(version.Major, version.Minor, 0);
        }

        public static bool IsSameFamily(this Version thisVersion, Version otherVersion)
        {
            var thisRelease = thisVersion.ToMelmeliaRelease();
            var otherRelease = otherVersion.ToMelmeliaRelease();

            // Example: 2.18.100 maps to 2.19.0, so it is in the same family as 2.19.3.
            return thisRelease.Major == otherRelease.Major && thisRelease.Minor == otherRelease.Minor;
        }
    }
}
