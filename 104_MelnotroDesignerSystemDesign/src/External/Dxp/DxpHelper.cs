/*
 * Thin static access to the DXP client: each member reads the global client and yields null or
 * false when no client is present instead of throwing.
 */
using RT_ClientServerInterface;

namespace Melnotro.Designer.SystemDesign.External.Dxp
{
	internal static class DxpHelper
	{
		internal static IClient Client
		{
			get { return DXP.GlobalVars.Client; }
		}

		internal static IDXPWorkSpace Workspace
		{
			get { return Client?.GetDXPWorkspace(); }
		}

		internal static IServerModule GetServerModuleByName(string moduleName)
		{
			return Client?.GetServerModuleByName(moduleName);
		}

		internal static bool StartServer(string moduleName)
		{
			return Client?.StartServer(moduleName) ?? false;
		}

		internal static bool SendCommandToModule(string module, string command, string paratemets)
		{
			// Handlers are addressed as module and command joined by a colon, so "SCH" and "Run"
			// give "SCH:Run"; the command is sent only when the router reports it enabled.
			string messageHandlerName = module + ":" + command;
			if (DXP.Utils.MessageRouterGetCommandEnabled(messageHandlerName, paratemets, null))
			{
				DXP.Utils.MessageRouterSendCommandToModule(messageHandlerName, ref paratemets, null);
				return true;
			}

			return false;
		}
	}
}
