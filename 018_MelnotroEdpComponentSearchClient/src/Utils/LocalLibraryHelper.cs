/*
 * Maps integrated-library kinds onto component-search source types and builds the matching
 * component info for a library entry. ConvertType folds the three simulation-related kinds into
 * SimulationLibrary and sends unknown kinds to InvalidLibraryType. CreateComponentInfo switches on
 * the library's SearchSourceType to choose the info class. GetDataReader takes the reader from the
 * global integrated library server and returns null when no server is set.
 */
using System;
using Melnotro.Edp.ComponentSearch.Interfaces;
using RT_IntegratedLibrary;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper.Utils
{
    internal static class LocalLibraryHelper
    {
        internal static SearchSourceType ConvertType(TLibraryType kind)
        {
            switch (kind)
            {
                case TLibraryType.LibraryTypeDatabase:
                    return SearchSourceType.Database;
                case TLibraryType.LibraryTypeDatafile:
                    return SearchSourceType.Datafile;
                case TLibraryType.LibraryTypeIntegrated:
                    return SearchSourceType.IntegratedLibrary;
                case TLibraryType.LibraryTypeSource:
                    return SearchSourceType.SourceLibrary;
                case TLibraryType.LibraryTypeSimulation:
                // Simulation, simulation-source and component libraries all become one search
                // source type.
                case TLibraryType.LibraryTypeSimulationSource:
                case TLibraryType.LibraryTypeComponent:
                    return SearchSourceType.SimulationLibrary;
                default:
                    return SearchSourceType.InvalidLibraryType;
            }
        }

        internal static IComponentInfo CreateComponentInfo(LibraryRelatedDetails libraryDetails, RT_IntegratedLibrary.ILibraryComponentData componentData)
        {
            switch (libraryDetails.Type)
            {
                case SearchSourceType.Database:
                    return new DatabaseComponentInfo(libraryDetails, componentData);
                case SearchSourceType.Datafile:
                    return new DatafileComponentInfo(libraryDetails, componentData);
                case SearchSourceType.IntegratedLibrary:
                    return new IntegratedComponentInfo(libraryDetails, componentData);
                case SearchSourceType.SourceLibrary:
                    return new SourceComponentInfo(libraryDetails, componentData);
                case SearchSourceType.SimulationLibrary:
                    return new SimulationComponentInfo(libraryDetails, componentData);
                default:
                    // Reached for InvalidLibraryType or any value without an info class, such as a
                    // library whose kind ConvertType mapped to InvalidLibraryType.
                    throw new ArgumentException($"Invalid component type {libraryDetails.Type}");
            }
        }

        internal static ILibraryDataReader GetDataReader()
        {
            var integratedLibraryServer = IntegratedLibrary.GlobalVars.IntegratedLibraryServer;
            return integratedLibraryServer?.GetDataReader();
        }
    }
}
