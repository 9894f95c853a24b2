namespace Melnotro.VersionControl.DomainServices
{
    using Contracts.Models;
    using System.Collections.Generic;
    using System.Linq;
    using RT_ClientServerInterface;
    using RT_VcsInterfaces;

    /// <summary>
    /// Manages the providers it encapsulates
    /// </summary>
    public class VcsProviderManager : Contracts.Interfaces.IVcsProviderManager
    {
        private readonly IClient client;
        private readonly Contracts.Interfaces.IProviderLoader providerLoader;
        private readonly Contracts.Interfaces.IProviderDefinitions providerDefinitions;

        private readonly List<NativeProvider> providers = new List<NativeProvider>();

        public VcsProviderManager(IClient client, Contracts.Interfaces.IProviderLoader providerLoader, Contracts.Interfaces.IProviderDefinitions providerDefinitions)
        {
            this.client = client;
            this.providerLoader = providerLoader;
            this.providerDefinitions = providerDefinitions;
            // Providers are loaded during construction, so Count and Providers are filled before
            // first use.
            this.Initialize();
        }

        /// <summary>
        /// Providers count
        /// </summary>
        public int Count => providers.Count;

        /// <summary>
        /// Enumeration of loaded provider objectS
        /// </summary>
        public IEnumerable<IVcsProvider> LoadedProviders => providers
            .Where(x => x.Loaded)
            .Select(x => x.VcsProvider);

        public IEnumerable<NativeProvider> Providers => providers;

        /// <summary>
        /// Reload options for all providers
        /// </summary>
        public void ReloadOptions()
        {
            foreach (var provider in LoadedProviders)
            {
                provider.ReloadOptions();
            }
        }

        /// <summary>
        /// Returns a loaded provider by its type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public IVcsProvider GetProviderByType(TProviderType type)
        {
            // Returns the provider even when it is not loaded, or null when no provider of that
            // type is known.
            return providers.FirstOrDefault(x => type == x.Metadata.ProviderType)?.VcsProvider;
        }

        /// <summary>
        /// Executes a re-check for new providers in the plugins folder
        /// </summary>
        public void RefreshProviders()
        {
            Initialize(checkExisting: true);
        }

        /// <summary>
        /// Attempts to find a design vault registered to DXP that manages the files in the provided folder path
        /// </summary>
        /// <param name="folderPath">The full path to a folder to compare Design Vault paths against</param>
        /// <returns>A IVcsDesignVault interface that manages the folder, or null if one isn't found</returns>
        public IVcsDesignVault DesignVaultForFolder(string folderPath)
        {
            foreach (var definition in providerDefinitions.ProvidersMetadata
                                                          .Where(x => x.ProviderType is not TProviderType.Unknown))
            {
                IVcsDesignVault vault = GetProviderByType(definition.ProviderType)?
                                        .DesignVaultForFolder(folderPath);
                if (vault is not null)
                {
                    return vault;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Attempts to find a design vault registered to DXP matching the given criteria
        /// </summary>
        /// <param name="criteria">A function to call that returns true if the vault matches the search criteria</param>
        /// <returns>A IVcsDesignVault interface that meets the criteria, or null if one isn't found</returns>
        public IVcsDesignVault GetDesignVault(System.Func<IVcsDesignVault, bool> criteria)
        {
            // Searches all providers, loaded or not, and returns the first vault in registration
            // order that matches.
            foreach (var provider in Providers)
            {
                var count = provider.RegisteredDesignVaultCount();

                for (var i = 0; i < count; ++i)
                {
                    var vault = provider.VcsProvider.GetRegisteredDesignVault(i);
                    if (criteria(vault))
                    {
                        return vault;
                    }
                }
            }

            return null;
        }
        
        private void Initialize(bool checkExisting = false)
        {
            var pluginsRegistry = client.GetPluginsRegistry();
            if (pluginsRegistry is not null)
            {
                // The registry stays locked while it is walked so its count and items keep
                // consistent; finally ensures it is unlocked even if loading throws.
                pluginsRegistry.Lock();
                try
                {
                    for (var i = 0; i < pluginsRegistry.GetCount(); i++)
                    {
                        var pluginsRegistryItem = pluginsRegistry.GetItem(i);
                        // Only plug-ins that initialized successfully are searched for providers.
                        if (pluginsRegistryItem.GetStatus() is not TPluginsStatus.INITIALIZED_OK)
                        {
                            continue;
                        }
                        
                        var outerProviderPath = pluginsRegistryItem.GetPath();
                        AddProviders(providerLoader.LoadProvidersFromFolder(outerProviderPath, checkExisting));
                    }
                }
                finally
                {
                    pluginsRegistry.Unlock();
                }

                // The system folder is searched after all plug-in folders, so a plug-in provider
                // with the same Id takes precedence.
                var clientApi = client.GetClientAPI();
                if (clientApi is not null)
                {
                    AddProviders(providerLoader.LoadProvidersFromFolder(clientApi.SpecialFolder_MelnotroSystem(),
                        checkExisting));
                }
            }
        }

        public TProviderType GetProviderType(NativeProvider provider)
        {
            // A loaded provider's type comes from its reported name; an unloaded one falls back to
            // its metadata.
            return provider.Loaded
                ? providerDefinitions.GetProviderByName(provider.VcsProvider.GetName()).ProviderType
                : provider.Metadata.ProviderType;
        }

        private void AddProviders(List<NativeProvider> loadedProviders)
        {
            foreach (var loadedProvider in loadedProviders)
            {
                var loadedProviderName = loadedProvider.Metadata.Id;
                // Ids are compared case-sensitively, and the first provider with an Id is kept, so
                // refreshing never replaces or duplicates an existing entry.
                if (!providers.Any(x => string.Equals(x.Metadata.Id, loadedProviderName)))
                {
                    providers.Add(loadedProvider);
                }
            }
        }

    }
}
