/*
 * Caches the schematic server module, looked up by the name "SCH" through the DXP client, and
 * exposes it both as the schematic server interface and as the target for dispatched
 * notifications. Either cached field stays null, and is looked up again on each read, until its
 * lookup succeeds.
 */
using DXP.Classes.Document;
using RT_ClientServerInterface;
using Rt_Schematic;

namespace SCH
{
    public static class GlobalVars
    {
        public static ISch_ServerInterface SchServer
        {
            get { return schServer ?? (schServer = GetSchServer()); }
        }

        private static IServerModule SchServerModule
        {
            get { return schServerModule ?? (schServerModule = GetSchServerModule()); }
        }

        public static void DispatchNotification(INotification notification)
        {
            if (DXP.GlobalVars.Client == null || SchServerModule == null)
            {
                return;
            }

            DXP.GlobalVars.Client.DispatchNotification(SchServerModule, notification);
        }

        /// <summary>
        /// Public and uncached: each call queries the client again, unlike the SchServerModule
        /// property.
        /// </summary>
        public static IServerModule GetSchServerModule()
        {
            return DXP.GlobalVars.Client != null
                ? DXP.GlobalVars.Client.GetServerModuleByName("SCH")
                : null;
        }

        private static ISch_ServerInterface GetSchServer()
        {
            return SchServerModule as ISch_ServerInterface;
        }

        private static IServerModule schServerModule;
        private static ISch_ServerInterface schServer;
    }
}
