/*
 * Maps each supported ModelKind to two strings: a plural label for display and a singular content
 * type name for the search index. Both extension methods handle Footprint, Symbol and
 * PartSimulation, and throw ArgumentOutOfRangeException for any other value.
 */
using System;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services
{
    internal static class ModelKindHelpers
    {
        public static string GetReadableName(this ModelKind kind)
        {
            switch (kind)
            {
                case ModelKind.Footprint:
                    return "Footprints";
                case ModelKind.Symbol:
                    return "Symbols";
                case ModelKind.PartSimulation:
                    return "Simulation Models";
                default:
                    throw new ArgumentOutOfRangeException(nameof(kind));
            }
        }

        /// <summary>
        /// This switch covers the same kinds as GetReadableName; a kind added to one but not the
        /// other makes that method throw for it.
        /// </summary>
        public static string GetSearchIndexContentType(this ModelKind kind)
        {
            switch (kind)
            {
                case ModelKind.Footprint:
                    return "Footprint";
                case ModelKind.Symbol:
                    return "Symbol";
                case ModelKind.PartSimulation:
                    return "Simulation Model";
                default:
                    throw new ArgumentOutOfRangeException(nameof(kind));
            }
        }
    }
}
