/*
 * Turns integrated-library data into search sources. Each source is handed the manager's executor,
 * component service and placer together with the current library data reader. Register adds a
 * library by path through the reader and wraps the result. Unregister removes a library by GUID.
 * GetFileBasedSearchSource builds a file-based source over the same reader.
 */
using System.Collections.Generic;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.Classes.ComponentService;
using Melnotro.Edp.ComponentSearch.ClientWrapper.SearchSource;
using Melnotro.Edp.ComponentSearch.ClientWrapper.Utils;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.Search.Common.Interfaces;
using RT_IntegratedLibrary;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper
{
    public sealed class LocalLibraryManager
    {
        private readonly ISdkRequestExecutor executor;
        private readonly ComponentService service;
        private readonly IComponentPlacer<LocalLibraryPlacementInfo> placer;

        public LocalLibraryManager(
            ISdkRequestExecutor executor,
            ComponentService service,
            IComponentPlacer<LocalLibraryPlacementInfo> placer)
        {
            this.executor = executor;
            this.service = service;
            this.placer = placer;
        }

        public IEnumerable<ISearchSource> Register(string path)
        {
            // Registration runs at once when Register is called. Only the wrapping into sources is
            // deferred, because CreateLocalLibrary is an iterator.
            var library = LocalLibraryHelper.GetDataReader().RegisterLibrary(path);
            return CreateLocalLibrary(library);
        }

        public void Unregister(string guid)
        {
            LocalLibraryHelper.GetDataReader().UnregisterLibrary(guid);
        }

        /// <summary>
        /// Nothing runs until the result is enumerated, and each enumeration fetches the reader
        /// again and creates new source objects.
        /// </summary>
        public IEnumerable<ISearchSource> CreateLocalLibrary(ILibraryData data)
        {
            var reader = LocalLibraryHelper.GetDataReader();
            // A BOM library gets no source of its own, only sources for its sub-libraries. Any
            // other kind with two sub-libraries yields three sources.
            if (data.Kind() != TLibraryType.LT_BOMLibrary)
            {
                yield return new LocalLibrarySearchSource(executor, service, placer, reader, data);
            }

            foreach (var subLib in data.SubLibraryList().GetEnumerable<ISubLibraryData>())
            {
                // Sub-library sources also receive the parent library data.
                yield return new LocalLibrarySearchSource(executor, service, placer, reader, subLib, data);
            }
        }
        
        public IFileBasedSearchSource GetFileBasedSearchSource()
        {
            return new FileBasedSearchSource(LocalLibraryHelper.GetDataReader(), executor, service, placer);
        }
    }
}
