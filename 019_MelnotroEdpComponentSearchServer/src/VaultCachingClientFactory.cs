/*
 * Builds vault caching clients for a server GUID from the stored offline connection info, and
 * wraps the base vault client so that lookups return ULB interface objects. Create succeeds only
 * when that info exists and its Id equals the GUID. Queries escape single quotes in their filters
 * and, where one item is expected, convert only the first result.
 */
using Rt_EDMS;
using Melnotro.Edp.Search.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;
using Melnotro.Edp.ComponentSearch.Interfaces.Utils;
using Melnotro.Data.Dimensional;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Services;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;
using Melnotro.Edp.Search.Common.X2;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper {
    public class VaultCachingClientFactory : IVaultCachingClientFactory {
        /// <summary>
        /// Returns false with a null client when no matching connection is stored; otherwise a new
        /// client is built on every call.
        /// </summary>
        public bool Create(String serverGuid, out IVaultCachingClientUlb client) {

            var lastConnectionInfo = GetLastConnectionInfo(serverGuid);
            if (lastConnectionInfo == null) {
                client = null;
                return false;
            }

            client = GetVaultCachingClient(lastConnectionInfo);
            return true;
        }
        static IAfsConnectionInfo GetLastConnectionInfo(string serverGuid) {

            var afsConnectionInfo = ServerSearchSourceProvider.GetOfflineConnectionInfo();
            // String inequality here is ordinal and case-sensitive, so a GUID differing only in
            // letter case counts as another server.
            if (afsConnectionInfo == null || serverGuid != afsConnectionInfo.Id) {
                return null;
            }

            return afsConnectionInfo;
        }
        static IVaultCachingClientUlb GetVaultCachingClient(IAfsConnectionInfo conn) {
            // Background caching is off with zero threads, data lives under the all-users
            // application data folder, and SessionID is set to "-1" after construction.
            return new VaultCachingClientUlb(
                Search.Common.X2.Utils.GetSpecialFolderMelnotroAllUserApplicationData(),
                conn.ServerUrl,
                conn.SearchServiceUrl,
                conn.Id,
                conn.Name,
                conn.UserGuid,
                false,
                0,
                conn) {
                SessionID = "-1"
            };
        }
    }
    class VaultCachingClientUlb : ComponentSearchVaultClient, IVaultCachingClientUlb {
        public VaultCachingClientUlb(string baseDataPath,
            string serviceUrl,
            string searchServiceUrl,
            string vaultGuid,
            string vaultName,
            string userGuid,
            bool enableBackgroundCaching,
            int backgroundCachingThreads,
            IAfsConnectionInfo connectionInfo,
            ILogger logger = null) :
            base(baseDataPath,
                serviceUrl,
                searchServiceUrl,
                vaultGuid,
                vaultName,
                userGuid,
                enableBackgroundCaching,
                backgroundCachingThreads,
                connectionInfo,
                logger) {
        }
        public string GetServerName() {
            return VaultInfo.HRID;
        }

        public IULB_ItemRevision GetItemRevisionUlb(string guid) {
            // The single GUID is sent as a one-element list; when nothing comes back,
            // FirstOrDefault yields null and ToUlb receives that null.
            return GetItemRevisions(new List<String>{ guid } , new VaultRequestOptions(VaultRequestOption.Default)).FirstOrDefault().ToUlb();
        }
        public IEnumerable<IULB_ItemRevisionLink> GetItemRevisionLinksUlb(string parentItemRevisionGuid) {
            // The escaped parent GUID is embedded in a quoted IN filter, and links are converted
            // lazily as the caller enumerates.
            return GetItemRevisionLinks($"PARENTITEMREVISIONGUID IN ('{EscapeQueryValue(parentItemRevisionGuid)}')", null).Select(UlbExtentions.ToUlb);
        }
        public IULB_LifeCycleState GetLifeCycleStateUlb(string lifeCycleStateGuid) {
            return GetLifeCycleStates(new List<String> { lifeCycleStateGuid }, null).
                FirstOrDefault().ToUlb();
        }
        public IULB_Folder GetFolderUlb(string folderGuid) {
            return GetFolders($"GUID IN ('{EscapeQueryValue(folderGuid)}')", new VaultRequestOptions(VaultRequestOption.IncludeFilePath)).FirstOrDefault().ToUlb();
        }

        public string GetRevisionFolderPath(string revisionGuid) {
            // Blocks the calling thread until the async folder path lookup finishes, passing this
            // client as its first argument.
            return AsyncHelper.RunSync(() => RevisionCachingService.GetRevisionFolderPathAsync(this, revisionGuid, null, false));
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside one quoted literal, e.g. a'b becomes
        /// a''b; null stays null.
        /// </summary>
        static string EscapeQueryValue(string value) {
            return value?.Replace("'", "''");
        }
    }
}
