/*
 * Offline connection that makes no server call. It hands out a constant session ID, has no
 * projects service and is never a content vault.
 */
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.Interfaces;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services
{
    public class OfflineConnectionInfo : IAfsConnectionInfo
    {
        /// <summary>
        /// Returned by both session getters, so every offline session uses this same value.
        /// </summary>
        private const string OfflineSessionId = "-1";

        public OfflineConnectionInfo(string serverUrl, string searchServiceUrl, string id, string serverName, string userGuid)
        {
            this.ServerUrl = serverUrl;
            this.SearchServiceUrl = searchServiceUrl;
            this.Id = id;
            this.Name = serverName;
            this.UserGuid = userGuid;
        }

        public string ServerUrl { get; }

        public string SearchServiceUrl { get; }

        public string ProjectsServiceUrl => string.Empty;

        public string Id { get; }

        public string Name { get; }

        public string UserGuid { get; }

        /// <summary>
        /// Only this one feature name counts as supported; any other name returns false.
        /// </summary>
        public bool IsFeatureSupported(string featureName) => featureName == "RestSearchSupport";

        public bool IsContentVault => false;

        public string GetSessionId() => OfflineSessionId;

        /// <summary>
        /// Already completed, so callers that await it finish without waiting.
        /// </summary>
        public Task<string> GetSessionIdAsync() => Task.FromResult(this.GetSessionId());

        public bool IsOffline => true;
    }
}
