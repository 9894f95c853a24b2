/*
 * Holds the parameter names for the revert-to-revision command: the project GUID and the VCS
 * revision.
 */
namespace Melnotro.VersionControl.DomainServices.Constants
{
    public static class VcsCommandDefinitions
    {
        public static class Parameters
        {
            public const string RevertToRevisionUrlProjectGUID = "ProjectGUID";
            public const string RevertToRevisionUrlVcsRevision = "VcsRevision";
        }
    }
}
