/*
 * An immutable bundle of what a local library's components need: GUID, name, path, source type,
 * the shared component service and the local placer. Every property is set only in a constructor.
 */
using Melnotro.Edp.ComponentSearch.Interfaces;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper
{
    using Classes.ComponentService;
    using Search.Common.Interfaces;

    internal sealed class LibraryRelatedDetails
    {
        /// <summary>
        /// This shorter constructor leaves FileBasedSearch at its default of false.
        /// </summary>
        public LibraryRelatedDetails(string libraryGuid, string name, string path, SearchSourceType type,
            ComponentService service, IComponentPlacer<LocalLibraryPlacementInfo> placer)
        {
            LibraryGuid = libraryGuid;
            Name = name;
            Path = path;
            Type = type;
            Placer = placer;
            Service = service;
        }

        /// <summary>
        /// The only way to create details with FileBasedSearch set to true.
        /// </summary>
        public LibraryRelatedDetails(string libraryGuid, string name, string path, SearchSourceType type,
            ComponentService service, IComponentPlacer<LocalLibraryPlacementInfo> placer,
            bool fileBasedSearch)
        {
            LibraryGuid = libraryGuid;
            Name = name;
            Path = path;
            Type = type;
            Placer = placer;
            Service = service;
            FileBasedSearch = fileBasedSearch;
        }

        public SearchSourceType Type { get; }
        public string LibraryGuid { get; }
        public string Name { get; }
        public string Path { get; }
        public IComponentPlacer<LocalLibraryPlacementInfo> Placer { get; }
        public ComponentService Service { get; }
        /// <summary>
        /// False unless the second constructor was given true.
        /// </summary>
        public bool FileBasedSearch { get; }
    }
}
