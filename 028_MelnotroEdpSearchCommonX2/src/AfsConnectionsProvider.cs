/*
 * Lists the installed vaults that are non-null, enabled and not hidden, and wraps each one in a
 * connection description that shares a single discovery service. GetServers returns a lazy LINQ
 * sequence, so the vaults are fetched and wrapped again each time it is enumerated.
 * GetCurrentServer applies the same filter to the enterprise vault and returns null when that
 * vault fails it.
 */
namespace Melnotro.Edp.Search.Common.X2
{
    using Melnotro.Dxp.Classes;
    using Melnotro.Edp.Search.Common.Interfaces;
    using Rt_EDMS;
    using System.Collections.Generic;
    using System.Linq;

    public class AfsConnectionsProvider : IAfsConnectionsProvider
    {
        private static bool IsAvailable(IEDMS_Vault vault)
        {
            return vault != null && vault.GetEnabled() && !vault.GetIsHidden() ;
        }

        private static IAfsConnectionInfo Convert(IEDMS_Vault vault, IEDMS_DiscoveryServiceManager discovery)
        {
            return new AfsConnectionInfo(vault, discovery);
        }

        public IEnumerable<IAfsConnectionInfo> GetServers()
        {
            var manager = EDP.Utils.GetVaultManager();
            var discovery = EDP.Utils.GetDXPServerManager().GetDiscoveryService();
            // Filtering runs before Convert, so hidden or disabled vaults are never asked for the
            // URLs and IDs that the connection constructor reads.
            return manager.GetInstalledVaultCount().GetEnumerable(i => manager.GetInstalledVault(i))
                .Where(IsAvailable)
                .Select(vault => Convert(vault, discovery));
        }

        public IAfsConnectionInfo GetCurrentServer()
        {
            var serverManager = EDP.Utils.GetDXPServerManager();
            var vault = serverManager.GetEnterpriseVault();
            var discovery = serverManager.GetDiscoveryService();
            if (IsAvailable(vault))
            {
                return Convert(vault, discovery);
            }

            return null;
        }
    }
}
