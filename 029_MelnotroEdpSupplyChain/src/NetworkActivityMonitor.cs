/*
 * Adapts the client's network-activity monitor to the plugin's INetworkActivityMonitor. Each
 * NetworkArea is translated to the client's area enum before asking whether that area is allowed
 * in preferences.
 */
using System;
using Melnotro.Edp.SupplyChain.Contracts.EdpInteraction;
using RT_NetworkActivityMonitor.Common;

namespace Melnotro.Edp.SupplyChain
{
    public class NetworkActivityMonitor : INetworkActivityMonitor
    {
        private readonly Lazy<RT_NetworkActivityMonitor.INetworkActivityMonitor> monitor;

        public NetworkActivityMonitor()
        {
            // Lazy defers fetching the client monitor until the first query and then reuses it;
            // the default Lazy mode makes that first fetch thread-safe.
            this.monitor = new Lazy<RT_NetworkActivityMonitor.INetworkActivityMonitor>(GetMonitor);
        }

        public bool IsAllowedInPreferences(NetworkArea area, bool isSilent)
        {
            return monitor.Value.AllowedInPreferences(Convert(area), isSilent);
        }

        private static TAllowedNetworkArea Convert(NetworkArea networkArea)
        {
            switch (networkArea)
            {
                case NetworkArea.Unknown:
                    return TAllowedNetworkArea._TAN_UNABLE;
                case NetworkArea.SearchNetworkComponent:
                    return TAllowedNetworkArea._TAN_SEARCH_PARAMETRIC_PART;
                case NetworkArea.Portal:
                    return TAllowedNetworkArea.eAllowedNetworkAreaMelnotroPortal;
                default:
                    // Any NetworkArea value beyond the three mapped ones throws instead of falling
                    // back to a default area.
                    throw new ArgumentOutOfRangeException(nameof(networkArea));
            }
        }

        private static RT_NetworkActivityMonitor.INetworkActivityMonitor GetMonitor()
        {
            return DXP.GlobalVars.ClientApi.GetNetworkActivityMonitor();
        }
    }
}
