/*
 * Contract for a local cache of revision files: resolve one or many revisions to folder paths,
 * optionally on a given scheduler and with priority, and test whether a revision is cached.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Sdk.DxpAppServer;

namespace Melnotro.Edp.Search.Common.AFS
{
    public interface IRevisionCachingService
    {
        Task<string> GetRevisionFolderPathAsync(VaultClient vaultClient, string revisionId,
            TaskScheduler scheduler = null, bool highPriority = false);

        Task<IEnumerable<string>> GetRevisionsFolderPathAsync(VaultClient vaultClient, IEnumerable<string> revisionId,
            TaskScheduler scheduler = null, bool highPriority = false);

        bool IsRevisionCacheExists(string serverGuid, string revisionGuid);
    }
}
