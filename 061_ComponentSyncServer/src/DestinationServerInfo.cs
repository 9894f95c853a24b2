/*
 * Immutable snapshot of a destination server's connection info, plus whether the server supports
 * the sync feature and whether the user is allowed to use it.
 */
using ComponentSync.Core.Configuration;

namespace ComponentSync.Server
{
    public class DestinationServerInfo
    {
        public DestinationServerInfo(ServerInfo serverInfo, bool isComponentSyncFeatureSupported,
            bool isComponentSyncFeatureAllowed)
        {
            // A null serverInfo is rejected at once with NullReferenceException, so ServerInfo is
            // never null afterwards.
            ServerInfo = serverInfo ?? throw new System.NullReferenceException(nameof(serverInfo));
            IsComponentSyncFeatureSupported = isComponentSyncFeatureSupported;
            IsComponentSyncFeatureAllowed = isComponentSyncFeatureAllowed;
        }

        public ServerInfo ServerInfo { get; }
        public bool IsComponentSyncFeatureSupported { get; }
        public bool IsComponentSyncFeatureAllowed { get; }
    }
}
