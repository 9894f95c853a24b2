using RT_VcsInterfaces;
using Melnotro.VersionControl.Contracts.Models.Cache;

namespace Melnotro.VersionControl.DomainServices.Background
{
    public partial class VcsBackgroundService
    {
        /// <summary>
        /// Returns the cached entry; a status not known yet is read now, or in background mode
        /// queued (for thread-safe providers) and filled in when the queued update runs.
        /// </summary>
        private VcsProjectMetadata GetOrUpdateStatus(IVcsProject vcsProject, string filePath, bool background)
        {
            VcsProjectMetadata metadata = Get(filePath);

            if (NeedUpdateStatus(metadata))
            {
                if (background && vcsProject.IsThreadSafe())
                {
                    getStatusBlock.Post(System.Tuple.Create(vcsProject, filePath));
                }
                else
                {
                    UpdateStatus(vcsProject, filePath);
                    metadata = Get(filePath);
                }
            }

            return metadata;
        }

        private void SetRevisions(string path, IVcsRevisions revisions)
        {
            VcsProjectMetadata metadata = Get(path);
            metadata.Revisions = revisions;
            cache.AddOrUpdate(metadata);
        }
    }
}
