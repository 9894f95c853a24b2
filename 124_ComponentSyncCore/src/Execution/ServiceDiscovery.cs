/*
 * Resolves service endpoints for one server URL. Discover calls the SOAP discovery service under
 * that URL and caches the returned list, and each property returns the first cached endpoint of
 * one service kind, or null if there is none. Until Discover succeeds the list is empty, so every
 * property returns null.
 */
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.ServiceDiscoveryProxy;
using System;
using System.Linq;

namespace ComponentSync.Core.Execution
{
    /// <summary>
    /// Wrapper class for EndPointInfo array.
    /// </summary>
    public class ServiceDiscovery
    {
        private const string VaultServiceKind = "VAULT";
        private const string EisServiceKind = "EIS";
        private const string IdsServiceKind = "IDS";
        private const string EdsServiceKind = "EDS";
        private const string PlmSyncServiceKind = "PLMSYNC";

        private const string ServiceDiscoverySuffix = "/servicediscovery/servicediscovery.asmx";

        private readonly string serverUrl;

        /// <summary>
        /// Starts empty rather than null, so the lookups work before Discover.
        /// </summary>
        private EndPointInfo[] endPointInfos = new EndPointInfo[0];

        public ServiceDiscovery(string serverUrl)
        {
            this.serverUrl = serverUrl;
        }

        public void Discover()
        {
            var serverSource = new Uri(serverUrl + ServiceDiscoverySuffix);

            // Only the binding from this call is used. The address and service name outputs are
            // ignored, and the endpoint address is built from serverSource.
            ClientUtils.GetClientBaseConfiguration(new Uri(serverUrl + ServiceDiscoverySuffix),
                out var discoveryBinding,
                out var discoveryAddress,
                out var discoveryServiceName);
            var serviceDiscoveryClient = new ServiceDiscoverySoapClient(discoveryBinding, new System.ServiceModel.EndpointAddress(serverSource));

            // Each call replaces the cached list.
            endPointInfos = serviceDiscoveryClient.GetServicesEndPoints(string.Empty);
        }

        /// <summary>
        /// Kinds are matched exactly and case-sensitively against ServiceKind.
        /// </summary>
        public EndPointInfo Vault
        {
            get
            {
                return endPointInfos.FirstOrDefault(e => e.ServiceKind == VaultServiceKind);
            }
        }

        public EndPointInfo Eis
        {
            get
            {
                return endPointInfos.FirstOrDefault(e => e.ServiceKind == EisServiceKind);
            }
        }

        public EndPointInfo Ids
        {
            get
            {
                return endPointInfos.FirstOrDefault(e => e.ServiceKind == IdsServiceKind);
            }
        }

        public EndPointInfo Eds
        {
            get
            {
                return endPointInfos.FirstOrDefault(e => e.ServiceKind == EdsServiceKind);
            }
        }

        public EndPointInfo PlmSync
        {
            get
            {
                // Rewrites ServiceUrl on the cached endpoint object itself, so
                // ...plm/PlmSyncService.svc becomes ...plm. A later call finds no marker and
                // leaves the URL as it is.
                var res = endPointInfos.FirstOrDefault(e => e.ServiceKind == PlmSyncServiceKind);
                if (res != null)
                {
                    res.ServiceUrl = TrimStringRight(res.ServiceUrl, "/PlmSyncService.svc");
                }
                return res;
            }
        }

        /// <summary>
        /// Cuts at the last occurrence, dropping it and everything after it, and returns the string
        /// unchanged when the substring is absent. The comparison is ordinal, so case must match.
        /// </summary>
        private string TrimStringRight(string str, string subStr)
        {
            var pos = str.LastIndexOf(subStr, StringComparison.Ordinal);
            if (pos < 0)
            {
                return str;
            }

            return str.Substring(0, pos);
        }
    }
}
