using RT_ClientServerInterface;
using RT_VcsInterfaces;

// Helpers of the host SDK that the VCS providers call on host objects.
namespace DXP
{
    public static class IClientHelper
    {
        public static IOptionsManager GetOptionsManager(RT_ClientServerInterface.IClient client) => client?.GetOptionsManager();

        public static IProductInfo ProductInfo(RT_ClientServerInterface.IClient client) => client?.ProductInfo();

        public static IDXPMelnotroPortal GetDXPMelnotroPortal(RT_ClientServerInterface.IClient client) => client?.GetDXPMelnotroPortal();

        public static IServerWindowKind GetWindowKindByName(RT_ClientServerInterface.IClient client, string documentKind) => client?.GetWindowKindByName(documentKind);

        public static IServerModule GetServerModuleByName(RT_ClientServerInterface.IClient client, string name) => client?.GetServerModuleByName(name);

        public static IDXPWorkSpace GetDXPWorkspace(RT_ClientServerInterface.IClient client) => client?.GetDXPWorkspace();

        public static IGUIManager GetGUIManager(RT_ClientServerInterface.IClient client) => client?.GetGUIManager();

        public static RT_ClientServerInterface.IClientAPI_Interface GetClientAPI(RT_ClientServerInterface.IClient client) => client?.GetClientAPI();
    }

    public static class IClientAPI_InterfaceHelper
    {
        public static RT_LoggerInterfaces.ILogManager GetLogManager(RT_ClientServerInterface.IClientAPI_Interface clientApi) => clientApi?.GetLogManager();
    }

    public static class IOptionsManagerHelper
    {
        public static IOptionsReader GetOptionsReader(IOptionsManager manager, string serverName, string fileName) => manager?.GetOptionsReader(serverName, fileName);

        public static IOptionsWriter GetOptionsWriter(IOptionsManager manager, string serverName) => manager?.GetOptionsWriter(serverName);
    }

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
