/*
 * Lazily fetches the PCB server interface by the module name "PCB" through the DXP client, then
 * caches it for later reads.
 */
using DXP.Classes.Document;
using RT_ClientServerInterface;
using RT_PCB;

namespace PCB
{
    public static class GlobalVars
    {
        private static IPCB_ServerInterface pcbServer;

        public static IPCB_ServerInterface PCBServer
        {
            // A null result is not cached, so later reads retry the lookup until a client and
            // module exist.
            get { return pcbServer ?? (pcbServer = GetPcbServer()); }
        }

        private static IPCB_ServerInterface GetPcbServer()
        {
            if (DXP.GlobalVars.Client == null)
                return null;
            IServerModule serverModule = DXP.GlobalVars.Client.GetServerModuleByName("PCB");
            if (serverModule == null)
                return null;

            return serverModule as IPCB_ServerInterface;
        }
    }
}
