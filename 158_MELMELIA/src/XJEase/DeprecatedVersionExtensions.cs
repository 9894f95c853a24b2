/*
 * Marks which DeprecatedVersion values are emitted: those at or below the current version, v3_13.
 */
#nullable enable


namespace MELMELIA.XJEase
{
    internal static class DeprecatedVersionExtensions
    {
        public const DeprecatedVersion CurrentDeprecatedVersion = DeprecatedVersion.v3_13;

        public static bool ShouldEmit(this DeprecatedVersion version) =>
            version <= CurrentDeprecatedVersion;
    }
}
