/*
 * Lets a preferences page edit the design vaults registered with version control providers as
 * Repository objects and then write them back. GetRepositories takes a snapshot of each provider's
 * registered vaults and sets aside the hidden ones in a shared list. GetModified compares an
 * edited list with what the providers hold now, and UpdateRepositoryState rewrites and saves their
 * registrations. GetRepositories must run first, because the other two read the hidden list it
 * fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using RT_VcsInterfaces;
using RT_VCSFileNames;
using RT_ClientServerInterface;
using DXP;

namespace Melnotro.VersionControl.DomainServices
{
    public class PreferencesRepositoryService : IPreferencesRepositoryService
    {
        private readonly IVcsProviderManager vcsProviderManager;
        private readonly IProviderDefinitions providerDefinitions;
        private readonly IVcsPreferences vcsPreferences;
        /// <summary>
        /// Vaults that GetRepositories leaves out of the editable list. The list is rebuilt on each
        /// call, and UpdateRepositoryState registers these vaults again so saving the edited list
        /// keeps them.
        /// </summary>
        private readonly IList<IVcsDesignVault> hiddenDesignVaults = new List<IVcsDesignVault>();

        public PreferencesRepositoryService(IVcsProviderManager vcsProviderManager, IProviderDefinitions providerDefinitions,
                                            IVcsPreferences vcsPreferences)
        {
            this.vcsPreferences = vcsPreferences;
            this.vcsProviderManager = vcsProviderManager;
            this.providerDefinitions = providerDefinitions;

        }
        /// <summary>
        /// Returns true as soon as any loaded provider differs from the list, first by count and
        /// then by matching its repositories in list order against its non-hidden registered vaults
        /// in registration order. With no loaded provider the loop never runs and baseValue is
        /// returned; any exception yields false.
        /// </summary>
        public bool GetModified(IList<Repository> repositories, bool baseValue)
        {
            try
            {
                bool result = baseValue;
                foreach (var provider in vcsProviderManager.LoadedProviders)
                {
                    // Hidden vaults count on both sides: for example, 3 registered vaults with 1
                    // hidden match 2 listed repositories of that provider.
                    if (provider.RegisteredDesignVaultCount() != GetCountDesignVaultsOfProvider(repositories, provider))
                    {
                        return true;
                    }
                    result = false;
                    // The index is shared by this provider's repositories, so each one is compared
                    // with the next non-hidden vault after the one matched before it, and a
                    // reordered list therefore counts as modified.
                    int i = 0;
                    foreach (Repository repository in repositories)
                    {
                        if (repository.GetProvider() == provider)
                        {
                            IVcsDesignVault repositoryFound = null;
                            while (i < provider.RegisteredDesignVaultCount())
                            {
                                IVcsDesignVault dv = provider.GetRegisteredDesignVault(i);
                                i++;
                                if (!IsHiddenDesignVault(dv))
                                {
                                    repositoryFound = dv;
                                    break;
                                }
                            }
                            if (repositoryFound == null || !(repository.IsEqual(repositoryFound)))
                            {
                                return true;
                            }
                        }

                    }
                }
                return result;
            }
            catch (Exception)
            {

            }
            return false;

        }
        /// <summary>
        /// Reads from every provider in Providers. Each Repository wraps a newly created vault that
        /// CopyTo fills from the registered one, not the registered instance itself.
        /// </summary>
        public IList<Repository> GetRepositories()
        {
            List<Repository> result = new List<Repository>();
            hiddenDesignVaults.Clear();
            foreach (var provider in vcsProviderManager.Providers)
            {
                var count = provider.RegisteredDesignVaultCount();
                for (int i = 0; i < count; i++)
                {
                    var dv = provider.VcsProvider.CreateDesignVault();
                    provider.VcsProvider.GetRegisteredDesignVault(i).CopyTo(dv);
                    if (IsHiddenDesignVault(dv))
                    {
                        hiddenDesignVaults.Add(dv);
                    }
                    else
                    {
                        result.Add(new Repository(dv));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Clears every loaded provider's registrations, then adds the given repositories in order,
        /// followed by the hidden vaults from the last GetRepositories call. It saves each loaded
        /// provider's options at the end.
        /// </summary>
        public void UpdateRepositoryState(IEnumerable<Repository> repositories)
        {
            foreach (var provider in vcsProviderManager.LoadedProviders)
            {
                provider.ClearRegisteredDesignVaults();
            }
            foreach (Repository repository in repositories)
            {
                IVcsDesignVault dv = repository.GetProvider().AddRegisteredDesignVault();
                repository.CopyTo(dv);
            }
            foreach (IVcsDesignVault vault in this.hiddenDesignVaults)
            {
                IVcsDesignVault dv = vault.GetProvider().AddRegisteredDesignVault();
                vault.CopyTo(dv);
            }

            foreach (var provider in vcsProviderManager.LoadedProviders)
            {
                provider.SaveOptions();
            }

        }
        private int GetCountDesignVaultsOfProvider(IList<Repository> repositories, IVcsProvider provider)
        {
            return repositories.Count(repository => repository.GetProvider() == provider) +
                (hiddenDesignVaults.Count(repository => repository.GetProvider() == provider));
        }
        /// <summary>
        /// Returns null when the manager has no provider of this type, or when the properties form
        /// for a new vault named newName returns false.
        /// </summary>
        public Repository CreateRepository(TProviderType type, IVcsFileNames names, string newName, bool createNew)
        {
            Repository result = null;
            IVcsProvider provider = vcsProviderManager.GetProviderByType(type);
            if (provider == null)
            {
                return result;
            }
            var dv = provider.CreateDesignVault();
            dv.SetName(newName);

            if (dv.RunPropertiesForm(names, createNew))
            {
                result = new Repository(dv);
            }
            return result;

        }

        /// <summary>
        /// Hidden means created for a files folder or for a project; vaults of any other create
        /// kind are listed for editing.
        /// </summary>
        private bool IsHiddenDesignVault(IVcsDesignVault designVault)
        {
            TCreateKind createKind = designVault.GetCreateKindKind();
            return createKind == TCreateKind.ckCreateDVforFilesFolder || createKind == TCreateKind.ckCreateDVforProject;
        }


        /// <summary>
        /// Keeps only metadata whose type the manager can resolve; the Where is deferred, so this
        /// check runs again each time the result is enumerated.
        /// </summary>
        public IEnumerable<ProviderMetadata> GetExistingProvidersMetadata()
        {
            var providers =
                providerDefinitions.ProvidersMetadata.Where(x => vcsProviderManager.GetProviderByType(x.ProviderType) != null);

            return providers;
        }




    }


}
