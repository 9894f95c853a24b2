namespace Melnotro.Edp.ComponentSearch.ClientWrapper.SearchSource
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melnotro.Edp.Search.Common.Interfaces;

    using RT_IntegratedLibrary;

    internal sealed partial class LocalLibrarySearchSource
    {
        /// <summary>
        /// A source over a whole library, keyed by the library's key fields.
        /// </summary>
        public LocalLibrarySearchSource(
            ISdkRequestExecutor executor,
            Melnotro.Edp.Classes.ComponentService.ComponentService service,
            IComponentPlacer<LocalLibraryPlacementInfo> placer,
            ILibraryDataReader reader,
            ILibraryData library)
            : this(executor, service, placer, reader, library.GUID(), library.Name(), library.FilePath(), library.Kind(),
                  KeyFieldsOf(library.KeyFieldCount(), library.GetKeyField))
        {
        }

        /// <summary>
        /// A source over one sub-library (e.g. a table of a database library); it is found in the
        /// file of its library and keyed by its own key fields.
        /// </summary>
        public LocalLibrarySearchSource(
            ISdkRequestExecutor executor,
            Melnotro.Edp.Classes.ComponentService.ComponentService service,
            IComponentPlacer<LocalLibraryPlacementInfo> placer,
            ILibraryDataReader reader,
            ISubLibraryData subLibrary,
            ILibraryData library)
            : this(executor, service, placer, reader, subLibrary.GUID(), subLibrary.Name(), library.FilePath(), library.Kind(),
                  KeyFieldsOf(subLibrary.KeyFieldCount(), subLibrary.GetKeyField))
        {
        }

        private static List<string> KeyFieldsOf(int count, Func<int, string> keyField)
        {
            return Enumerable.Range(0, count).Select(keyField).ToList();
        }
    }
}
