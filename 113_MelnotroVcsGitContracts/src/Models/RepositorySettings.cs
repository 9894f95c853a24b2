/*
 * Plain settings for a repository: vault name, location and default working copy.
 */
namespace Melnotro.Vcs.Git.Contracts.Models
{
    public class RepositorySettings
    {
        public string VaultName { get; set; }
        public string RepositoryLocation { get; set; }
        public string DefaultWorkingCopy { get; set; }
    }
}
