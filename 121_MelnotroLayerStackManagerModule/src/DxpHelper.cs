/*
 * Thin static wrappers over the global DXP client. Each member forwards to that client and returns
 * null or false when no client is set. SendCommandToModule sends a routed command only after the
 * router reports it enabled.
 */
namespace Melnotro.LayerStackManager.Module
{
    internal static class DxpHelper
    {
        internal static RT_ClientServerInterface.IClient Client
            => DXP.GlobalVars.Client;

        internal static RT_ClientServerInterface.IDXPWorkSpace Workspace
            => Client?.GetDXPWorkspace();

        internal static RT_ClientServerInterface.IServerModule GetServerModuleByName(string moduleName)
            => Client?.GetServerModuleByName(moduleName);

        internal static bool StartServer(string moduleName)
            => Client?.StartServer(moduleName) ?? false;

        internal static bool SendCommandToModule(string module, string command, string paratemets)
        {
            // The router addresses commands as one "module:command" string, so module X and
            // command Y become "X:Y".
            var moduleAndCommand = module + ":" + command;

            if (!DXP.Utils.MessageRouterGetCommandEnabled(moduleAndCommand, paratemets, null))
            {
                return false;
            }

            DXP.Utils.MessageRouterSendCommandToModule(moduleAndCommand, ref paratemets, null);

            return true;
        }
    }
}
