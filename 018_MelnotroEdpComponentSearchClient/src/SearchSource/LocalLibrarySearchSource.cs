/*
 * Describes a search source for one local library and decides whether it holds simulation models.
 * A library counts as a simulation source when its type is Simulation, when its path ends in one
 * of three simulation library extensions, or when it is an integrated library whose path lies
 * under the Mixed Simulation library folder of the extensions directory. The constructor derives
 * the fixed and default field lists from the library's key fields.
 */
namespace Melnotro.Edp.ComponentSearch.ClientWrapper.SearchSource
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melnotro.Edp.ComponentSearch.ClientWrapper.Utils;
    using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
    using Melnotro.Edp.Search.Common.Interfaces;

    using RT_IntegratedLibrary;

    internal sealed partial class LocalLibrarySearchSource : BaseLocalLibrarySearchSource, ILocalLibrarySearchSource
    {
        /// <summary>
        /// Appended after the fixed fields to form DefaultFields.
        /// </summary>
        private static readonly IReadOnlyList<string> defaultNonKeyFields = new List<string> { "Description", "Footprint", "Value" };

        /// <summary>
        /// Each entry is a dot followed by a library type name, matched against the end of Path.
        /// </summary>
        private static readonly IReadOnlyList<string> simulationLibPatterns = new List<string>
                                                                              {
                                                                                  "." + Consts.cLibraryTypeName[TLibraryType.INTLIB_LIBRARY_TYPE_MIXEDSIM],
                                                                                  "." + Consts.cLibraryTypeName[TLibraryType.INTLIB_LIBRARY_TYPE_POWERSIM],
                                                                                  "." + Consts.cLibraryTypeName[TLibraryType.INTLIB_LIBRARY_TYPE_SIMULATION],
                                                                              };

        public bool HasFilters { get; } = false;

        public bool IsFacetCountSupported { get; } = false;

        public List<string> DefaultFields { get; }

        public List<string> FixedFields { get; }

        public List<string> KeyFields { get; }

        public bool IsSimulationLibrarySource
        {
            get
            {
                if (this.Type == Interfaces.SearchSourceType.Simulation)
                {
                    return true;
                }
                
                return this.IsSimulationModelsLibraryPath();
            }
        }

        private bool IsSimulationModelsLibraryPath()
        {
            // Case-insensitive suffix test against the three patterns.
            var isSimulationLibrary = simulationLibPatterns.Any(p => this.Path.EndsWith(p, StringComparison.InvariantCultureIgnoreCase));

            if (isSimulationLibrary)
            {
                return true;
            }

            // If the variable is unset, the interpolation below yields just "Mixed
            // Simulation\Library"; otherwise its value is joined with no separator added.
            var extensions = Environment.GetEnvironmentVariable("MELNOTRO_EXTENSIONS");

            var mixedModeSimulationPath = $@"{extensions}Mixed Simulation\Library";

            var isIntegratedLibrary = this.Type == Interfaces.SearchSourceType.IntegratedLibrary;

            // Contains is an ordinal, case-sensitive test, unlike the suffix check above.
            var isMixedModeSimulationPath = this.Path.Contains(mixedModeSimulationPath);

            if (isIntegratedLibrary && isMixedModeSimulationPath)
            {
                return true;
            }

            return false;
        }

        private LocalLibrarySearchSource(
            ISdkRequestExecutor executor,
            Melnotro.Edp.Classes.ComponentService.ComponentService service,
            IComponentPlacer<LocalLibraryPlacementInfo> placer,
            ILibraryDataReader reader,
            string guid,
            string name,
            string path,
            TLibraryType kind,
            List<string> keyFields,
            string[] additionalKeyFields = null)
            : base(guid, name, path, LocalLibraryHelper.ConvertType(kind), executor, reader, service, placer)
        {
            this.KeyFields = keyFields;

            // Without additional fields FixedFields is the very same list as KeyFields; with them
            // it is a new list, for example keys ["Design Item ID"] plus ["Library Ref"] gives
            // both in that order.
            this.FixedFields = additionalKeyFields != null ? keyFields.Concat(additionalKeyFields).ToList() : keyFields;

            // DefaultFields is a new list: the fixed fields followed by Description, Footprint and
            // Value.
            this.DefaultFields = this.FixedFields.Concat(defaultNonKeyFields).ToList();
        }
    }
}
