/*
 * Holds constant folder names for the SVNDBlib cache and working folder.
 */
namespace Melnotro.VersionControl.DomainServices.Constants
{
    internal class VcsPreferenceDefaults
    {
        public const string SVNDBLibCacheFolderName = @"SVNDBlib Cache";
        public const string SVNDBLibWorkingFolderName = @"SVNDBlib Working Folder";
    }
}
