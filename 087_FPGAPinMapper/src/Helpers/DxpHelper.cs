/*
 * Thin wrappers over the global client: workspace access, server module lookup with an optional
 * start, notification broadcast, and opening documents by path. Most members return null or false
 * when no client exists, while OpenDocument calls the client directly.
 */
using RT_ClientServerInterface;

namespace FPGA.PinMapper.Helpers
{
    internal static class DxpHelper
    {
        internal static IClient Client => DXP.GlobalVars.Client;

        internal static IDXPWorkSpace Workspace => Client?.GetDXPWorkspace();

        private static IServerModule GetServerModule(string moduleName)
        {
            return Client?.GetServerModuleByName(moduleName);
        }

        /// <summary>
        /// With forceStart, a missing module is started and then looked up a second time; if the
        /// start fails, the result stays null.
        /// </summary>
        internal static IServerModule GetServerModule(string moduleName, bool forceStart)
        {
            var serverModule = GetServerModule(moduleName);
            if (serverModule == null && forceStart)
            {
                if (StartServer(moduleName))
                    serverModule = GetServerModule(moduleName);
            }
            return serverModule;
        }

        internal static bool IsServerLoaded(string moduleName)
        {
            return GetServerModule(moduleName) != null;
        }

        internal static bool StartServer(string moduleName)
        {
            return Client?.StartServer(moduleName) ?? false;
        }

        internal static void BroadcastNotification(INotification notification)
        {
            Client?.BroadcastNotification(notification);
        }

        internal static IServerDocument OpenDocument(string documentPath)
        {
            // The document kind is derived from the path first, because opening a document needs
            // both the kind and the path.
            var documentKind = Client.GetDocumentKindFromDocumentPath(documentPath);
            return Client.OpenDocument(documentKind, documentPath);
        }
    }
}
