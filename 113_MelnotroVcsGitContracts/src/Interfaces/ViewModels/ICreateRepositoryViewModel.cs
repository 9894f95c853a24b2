/*
 * Holds a vault name and a selected repository folder as settable strings.
 */
namespace Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels
{
    public interface ICreateRepositoryViewModel
    {
        string VaultName { get; set; }

        string SelectedRepositoryFolder { get; set; }
    }
}
