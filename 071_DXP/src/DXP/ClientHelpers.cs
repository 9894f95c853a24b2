using RT_ClientServerInterface;

// Helpers of the host SDK that the plug-ins call on the host's client.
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

        /// <summary>The view of that name among the views of the servers the client runs; null if none.</summary>
        public static IServerView GetServerViewFromName(RT_ClientServerInterface.IClient client, string name)
        {
            for (int i = 0; client != null && i < client.GetCount(); i++)
            {
                var module = client.GetServerModule(i);
                for (int j = 0; module != null && j < module.GetViewCount(); j++)
                {
                    var view = module.GetViews(j);
                    if (view != null && view.GetViewName() == name)
                        return view;
                }
            }
            return null;
        }

                /// <summary>Opens (or finds) the document of that kind; null without a client or document.</summary>
        public static IServerDocument OpenDocument(RT_ClientServerInterface.IClient client, string kind, string fileName)
        {
            return client == null || string.IsNullOrEmpty(fileName) ? null : client.OpenDocument(kind, fileName);
        }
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
}
