using RT_ClientServerInterface;
using RT_VcsInterfaces;

// Helpers of the host SDK that the VCS providers call on host objects.
namespace DXP
{
    public static class IVcsBackgroundThreadHelper
    {
        /// <summary>Reports a file's status to the thread the lookup runs on, as the host takes it.</summary>
        public static void ReportStatus(IVcsBackgroundThread thread, IVcsProject project, string fileName, RT_VcsInterfaces.TVCSStatusSet status)
        {
            thread?.ReportStatus(project, fileName, Melnotro.Vcs.Common.Classes.AbstractVcsProject.ToHostStatus(status));
        }
    }

    public static class IVcsProjectHelper
    {
        public static IDXPProject GetProject(IVcsProject project) => project?.GetProject();
    }
}

namespace Melnotro.Vcs.Common.Interfaces
{
    /// <summary>Where a design repository is: a local folder or a remote server.</summary>
    public enum ERepositoryType
    {
        Local = 0,
        Remote = 1
    }
}

namespace DXP
{
    public static class VcsUtils
    {
        /// <summary>The host's version control manager (the VersionControl server), if it runs.</summary>
        public static bool GetVcsManager(ref IVcsManager vcsManager)
        {
            vcsManager = GlobalVars.Client?.GetServerModuleByName("VersionControl") as IVcsManager;
            return vcsManager != null;
        }
    }
}
