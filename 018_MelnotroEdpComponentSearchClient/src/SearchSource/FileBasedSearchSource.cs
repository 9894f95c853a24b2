/*
 * Runs a library-wide file search through the library data reader and turns its callbacks into
 * result enumerators and pages for the caller. ShowFileBasedSearchDialog hands the reader a
 * handler that calls HandleStart when a search begins, SearchCallback for each batch of results
 * and GetComponentInfo to build each component. HandleStart empties the running component list and
 * the inherited Cache. Each batch is then appended to both, and each library seen for the first
 * time adds its unseen key fields to FixedFields and DefaultFields. An interruptor created per
 * call lets the caller stop the search.
 */
namespace Melnotro.Edp.ComponentSearch.ClientWrapper.SearchSource
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melnotro.Dxp.Classes;
    using Melnotro.Edp.ComponentSearch.ClientWrapper.Utils;
    using Melnotro.Edp.ComponentSearch.Interfaces;
    using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
    using Melnotro.Edp.Search.Common.Interfaces;
    using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;

    using RT_CommonInterfaces;

    using RT_IntegratedLibrary;

    internal sealed class FileBasedSearchSource : BaseLocalLibrarySearchSource, IFileBasedSearchSource
    {
        /// <summary>
        /// Seeds libraryFields and DefaultFields; a library key field matching one of these names,
        /// in any letter case, is never added again.
        /// </summary>
        private static readonly IReadOnlyList<string> defaultFixedFields = new List<string>
        {
            "Design Item ID",
            "Library"
        };

        private const string LibraryQueryResultGuid = "ACA5CB31-AFF9-4E15-8535-FD0BFF322920";

        private const string LibraryQueryResultName = "File Search";

        /// <summary>
        /// Components gathered since the last search start; the enumerator handed out at start is
        /// built over this list.
        /// </summary>
        private readonly List<IComponentInfo> components = new List<IComponentInfo>();

        /// <summary>
        /// Libraries whose key fields were already merged, so each one is inspected only once.
        /// </summary>
        private readonly HashSet<ILibraryMetadata> libraries = new HashSet<ILibraryMetadata>();

        /// <summary>
        /// Every field name already known, compared case-insensitively, so a library key field
        /// "LIBRARY" counts as the default "Library".
        /// </summary>
        private readonly HashSet<string> libraryFields = new HashSet<string>(defaultFixedFields, StringComparer.OrdinalIgnoreCase);

        public FileBasedSearchSource(
            ILibraryDataReader reader,
            ISdkRequestExecutor executor,
            Melnotro.Edp.Classes.ComponentService.ComponentService service,
            IComponentPlacer<LocalLibraryPlacementInfo> placer)
            : base(
                LibraryQueryResultGuid, 
                LibraryQueryResultName,
                string.Empty,
                SearchSourceType.FileSearch,
                executor,
                reader,
                service,
                placer)
        {
            // FixedFields starts empty and grows only with key fields from libraries met in
            // results; DefaultFields begins with the two default fields ahead of those.
            this.FixedFields = new List<string>();

            this.DefaultFields = this.FixedFields.Concat(defaultFixedFields).ToList();
        }

        public bool HasFilters { get; } = false;

        public bool IsFacetCountSupported { get; } = false;

        public List<string> DefaultFields { get; }

        public List<string> FixedFields { get; }

        public bool ShowFileBasedSearchDialog(
            out IInterruptor interruptor,
            Action<ISearchResultEnumerator> searchResultHandler,
            Action<SearchResultPage> pageHandler)
        {
            // A new interruptor for each dialog, handed back to the caller so it can stop this
            // search.
            interruptor = new SearchInterruptor();

            var parameters = "Components";

            // Returns the reader's result; the handler's three callbacks drive HandleStart,
            // SearchCallback and GetComponentInfo while the search runs.
            return this.Reader.AdvancedSearchComponents(
                       ref parameters,
                       interruptor,
                       new SearchLibraryEventHandler(
                           () => this.HandleStart(searchResultHandler),
                           searchResults => this.SearchCallback(searchResults, pageHandler),
                           this.GetComponentInfo));
        }

        private IComponentInfo GetComponentInfo(
            ISearchComponentResult item,
            ILibraryMetadata library)
        {
            // Builds the component with details taken from the metadata of the library it came
            // from.
            var libraryDetails = new LibraryRelatedDetails(
                library.GUID(),
                library.Name(),
                library.FilePath(),
                LocalLibraryHelper.ConvertType(library.Kind()),
                this.Service,
                this.Placer,
                true);

            return LocalLibraryHelper.CreateComponentInfo(libraryDetails, item.ComponentData());
        }

        protected override IComponentInfo CreateComponentInfo(ISearchComponentResult item)
        {
            // Looks the library up by the item's GUID through the helper's data reader rather than
            // this.Reader.
            var library = LocalLibraryHelper.GetDataReader().GetMetadataByGUID(item.LibraryGUID());

            return this.GetComponentInfo(item, library);
        }

        private void HandleStart(Action<ISearchResultEnumerator> handler)
        {
            // Update cached search results if new search starts
            this.components.Clear();
            // Runs after components is cleared, so the Cache is left empty for the new search.
            this.RefreshCache();

            // The enumerator starts at index 0 over the components list that later batches append
            // to.
            handler?.Invoke(new LocalSearchResultEnumerator(0, this.components, this.Request));
        }

        private void RefreshCache()
        {
            if (this.Cache == null)
            {
                this.Cache = new List<IComponentInfo>();
            }

            this.Cache.Clear();

            this.Cache.AddRange(this.components);
        }

        private void AddToCache(IComponentInfo[] items)
        {
            if (this.Cache == null)
            {
                this.Cache = new List<IComponentInfo>();
            }

            this.Cache.AddRange(items);
        }

        private void SearchCallback(
            SearchLibraryResult[] searchResults,
            Action<SearchResultPage> pageHandler)
        {
            // An empty batch changes nothing and produces no page.
            if (searchResults.Length > 0)
            {
                var comps = new IComponentInfo[searchResults.Length];

                for (var i = 0; i < searchResults.Length; i++)
                {
                    // Merges this library's key fields before its component is recorded.
                    this.ProcessLibrary(searchResults[i].Library);
                    
                    comps[i] = searchResults[i].Component;
                }

                this.components.AddRange(comps);
                this.AddToCache(comps);

                pageHandler?.Invoke(new SearchResultPage(comps, this.Request, null));
            }
        }

        private void ProcessLibrary(ILibraryMetadata library)
        {
            if (!this.libraries.Contains(library))
            {
                var newFields = new List<string>();

                // Only fields not yet known are added; for example, key fields "Design Item ID"
                // and "Part Number" add just "Part Number", since the first is a default.
                foreach (var field in library.KeyFieldCount().GetEnumerable(library.GetKeyField))
                {
                    if (!this.libraryFields.Contains(field))
                    {
                        this.libraryFields.Add(field);

                        newFields.Add(field);
                    }
                }

                if (newFields.Any())
                {
                    // Both lists gain the same new fields in the same order.
                    this.FixedFields.AddRange(newFields);

                    this.DefaultFields.AddRange(newFields);
                }

                this.libraries.Add(library);
            }
        }

        private class SearchInterruptor : IInterruptor
        {
            /// <summary>
            /// Set by Interrupt and cleared by Reset; GetInterrupted only reads it.
            /// </summary>
            private bool isInterrupted;

            public bool GetInterrupted()
            {
                return this.isInterrupted;
            }

            public void Reset()
            {
                this.isInterrupted = false;
            }

            public void Interrupt()
            {
                this.isInterrupted = true;
            }
        }
    }
}
