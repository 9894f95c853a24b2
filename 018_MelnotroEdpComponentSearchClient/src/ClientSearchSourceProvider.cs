/*
 * Builds and caches the search sources for every local library that
 * ComponentService.GetLocalLibraries reports, using LocalLibraryManager.CreateLocalLibrary for
 * each one. When the options rule out local libraries, the cached list is empty. ClearMemoryCache
 * drops the cache so the next GetSearchSources call rebuilds it. With refreshData set, it first
 * sends the refresh command to the integrated library module and then reloads the shared library
 * data reader.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.Classes.ComponentService;
using Melnotro.Edp.ComponentSearch.ClientWrapper.Utils;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSourceProviders;
using IntegratedLibrary;


namespace Melnotro.Edp.ComponentSearch.ClientWrapper
{
    internal sealed class ClientSearchSourceProvider : IClientSearchSourceProvider
    {
        /// <summary>
        /// Null means the list has not been built yet or was dropped by ClearMemoryCache.
        /// </summary>
        private List<ISearchSource> searchSources;
        private readonly LocalLibraryManager localLibraryManager;
        private readonly IInternalOptions internalOptions;

        public ClientSearchSourceProvider(LocalLibraryManager localLibraryManager, IInternalOptions internalOptions)
        {
            this.localLibraryManager = localLibraryManager;
            this.internalOptions = internalOptions;
        }

        public IEnumerable<ISearchSource> GetSearchSources()
        {
            if (searchSources == null)
            {
                // The lazy sequence from CreateLocalLibrary is copied into a list here, so the
                // sources are created once. Later calls return this same list until the cache is
                // cleared.
                searchSources = new List<ISearchSource>(IsLocalLibrariesAllowed
                    ? ComponentService.GetLocalLibraries().SelectMany(l => localLibraryManager.CreateLocalLibrary(l.LibraryData))
                    : Enumerable.Empty<ISearchSource>());
            }

            return searchSources;
        }

        /// <summary>
        /// When local libraries are not allowed, the library data is not refreshed, but the cached
        /// list is still dropped.
        /// </summary>
        public void ClearMemoryCache(bool refreshData)
        {
            if (IsLocalLibrariesAllowed && refreshData)
            {
                // The module command is sent before the data reader is refreshed, so the reader
                // reloads after the module has been asked to update.
                DXP.Utils.MessageRouterSendCommandToModule("IntegratedLibrary:RefreshSVNDBLibraries", string.Empty, DXP.GlobalVars.Client.GetCurrentView());
                GlobalVars.LibraryDataReader?.Refresh();
            }

            searchSources = null;
        }

        /// <summary>
        /// True only when legacy libraries are supported and sources are not limited to managed
        /// ones. For example, legacy support with managed-only still yields false.
        /// </summary>
        private bool IsLocalLibrariesAllowed => internalOptions.IsLegacyLibrarySupported && !internalOptions.IsOnlyManagedSources;
    }
}
