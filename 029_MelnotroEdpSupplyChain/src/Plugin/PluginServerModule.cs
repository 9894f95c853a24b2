/*
 * Server module that runs supply chain setup, merges theme resources when a UI is present, and
 * routes host notifications to SupplyChainEntry. ReceiveNotification tries the view, system, EDM
 * and portal handlers in that order and stops at the first that claims the notification. The
 * system and portal handlers do nothing until a view notification with code 6 sets the startup
 * flag, which also reports provider statistics. On portal connection changes the stored address is
 * compared and forwarded when it differs, before the connection state is reported.
 */
#nullable disable
using System.Windows;
using Melnotro.Edp.SupplyChain.Contracts;
using RT_ClientServerInterface;
using RT_SupplyChain;
using DXP;
using Melnotro.Controls.Wpf.Themes;


namespace Melnotro.Edp.SupplyChain.Plugin
{
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    internal sealed class PluginServerModule : ServerModule, ISupplyChainServer
    {
        public const string ServerModuleName = "Melnotro.Edp.SupplyChain";

        /// <summary>
        /// Set by the view notification with code 6 and never cleared, and it gates the system and
        /// portal handlers.
        /// </summary>
        private bool isStartupCompleted;
        /// <summary>
        /// The last portal address seen, kept so that an address update is forwarded only when the
        /// address changes.
        /// </summary>
        private string portalAddress;

        public PluginServerModule(IClient client) : base(ServerModuleName)
        {
            // Run returns early once it has completed, so a second module does not set up the
            // supply chain again.
            SupplyChainInitialization.Run();
            portalAddress = GlobalVars.Portal.GetServerAddress();
            // Theme resources are merged unless the product reports support for the NoGUI UI
            // feature.
            if (!client.ProductInfo().SupportsUIFeature("NoGUI", false))
            {
                ThemeManager.MergedDictionary(GetResourceDictionaryByAssembly());
            }
        }

        protected override IServerDocument NewDocumentInstance(string kind, string fileName)
        {
            // Returns null for every kind and file name, so this module creates no documents.
            return null;
        }

        public override void ReceiveNotification(INotification notification)
        {
            if (notification == null)
            {
                return;
            }

            // The first handler that returns true ends dispatch, and the result of the portal
            // handler, which runs last, is ignored.
            if (ProcessViewNotification(notification))
            {
                return;
            }

            if (ProcessSystemNotification(notification))
            {
                return;
            }

            if (ProcessEdmNotification(notification))
            {
                return;
            }

            ProcessMelnotroPortalNotification(notification);
        }

        private static void OnVaultsUpdated()
        {
            SupplyChainEntry.OnVaultsUpdated();
        }

        private static ResourceDictionary GetResourceDictionaryByAssembly()
        {
            var res = new ResourceDictionary();
            // Both dictionaries are merged from the named assembly, and the default theme is added
            // last, so its keys win on lookup.
            res.MergedDictionaries.Add(ThemeManager.GetAssemblyDictionary("/Melnotro.Edp.SupplyChain.MelreRen;component/Resources.xaml"));
            res.MergedDictionaries.Add(ThemeManager.GetAssemblyDictionary("/Melnotro.Edp.SupplyChain.MelreRen;component/Themes/Default.xaml"));
            return res;
        }

        private bool ProcessViewNotification(INotification notification)
        {
            // Only code 6 is handled here, and until it arrives, system and portal notifications
            // fall through unhandled.
            if (notification is IViewNotification viewNotification &&
                viewNotification.GetCode() == 6)
            {
                isStartupCompleted = true;
                SupplyChainEntry.ReportStatistics();
                return true;
            }

            return false;
        }

        private bool ProcessEdmNotification(INotification notification)
        {
            // EDM code 1 triggers a vault update whether or not startup has completed.
            if (notification is IEDM_Notification edmNotification && edmNotification.GetCode() == 1)
            {
                OnVaultsUpdated();
                return true;
            }

            return false;
        }

        private bool ProcessSystemNotification(INotification notification)
        {
            if (!isStartupCompleted || !(notification is ISystemNotification systemNotification))
            {
                return false;
            }

            // Codes 24 and 25 both trigger a vault update, while other codes return false.
            switch (systemNotification.GetCode())
            {
                case 24:
                    OnVaultsUpdated();
                    return true;

                case 25:
                    OnVaultsUpdated();
                    return true;
            }

            return false;
        }

        private bool ProcessMelnotroPortalNotification(INotification notification)
        {
            if (!isStartupCompleted || !(notification is IMelnotroPortalNotification melnotroPortalNotification))
            {
                return false;
            }

            // Code 0 reports connected, code 1 reports disconnected, and code 20 triggers a vault
            // update.
            switch (melnotroPortalNotification.GetCode())
            {
                case 0:
                    OnPortalConnectionNotification(true);
                    return true;

                case 1:
                    OnPortalConnectionNotification(false);
                    return true;

                case 20:
                    OnVaultsUpdated();
                    return true;
            }

            return false;
        }

        private void OnPortalConnectionNotification(bool isConnected)
        {
            // Example: with A stored and B read back, B is stored and forwarded first, and then
            // the connection state follows.
            var newPortalAddress = GlobalVars.Portal.GetServerAddress();
            if (portalAddress != newPortalAddress)
            {
                portalAddress = newPortalAddress;
                SupplyChainEntry.OnPortalAddressUpdated(newPortalAddress);
            }

            SupplyChainEntry.OnPortalConnectionUpdated(isConnected);
        }

        public ISupplyChainManager GetSupplyChainManager()
        {
            // Each call wraps the entry's current part manager in a new SupplyChainManager.
            return new SupplyChainManager(SupplyChainEntry.Instance.PartManager);
        }
    }
}
