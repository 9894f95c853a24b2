/*
 * Holds the string names of the version-control preference sections. There is one constant per
 * section, and the SVN value's casing differs from its member name.
 */
namespace Melnotro.VersionControl.DomainServices.Constants
{
    public static class VcsPreferenceSections
    {
        public const string DesignVaults = "DesignVaults";
        public const string LocalHistory = "LocalHistory";
        public const string StorageManager = "StorageManager";
        public const string SvnDbLib = "SVNDbLib";
        public const string Providers = "Providers";
    }
}
