/*
 * Adds a name, repository address, default working copy and auth settings to the host vault
 * interface; the factory creates instances.
 */
using Melnotro.Vcs.Git.Contracts.Models;
using DXP;

namespace Melnotro.Vcs.Git.Contracts.Interfaces
{
    public interface IGitDesignVault : IVcsDesignVault
    {
        string Name { get; }

        string RepositoryAddress { get; set; }

        string DefaultWorkingCopy { get; set; }

        AuthSettings Auth { get; set; }
    }

    public interface IGitDesignVaultFactory
    {
        IGitDesignVault Create();
    }
}
