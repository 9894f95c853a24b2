using System;
using System.Linq;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents
{
    /// <summary>
    /// Provides methods to support footprint parameter selection for different search source types.
    /// </summary>
    static class FootprintHelper
    {
        private const string DbLibFootprintField = "Footprint Ref";

        /// <summary>
        /// Gets the footprint parameter data based on the search source type.
        /// </summary>
        /// <param name="componentViewModel">The component view model.</param>
        /// <returns>The footprint parameter data for the specified component view model.</returns>
        public static ComponentParameter GetFootprintParameter(ComponentViewModel componentViewModel)
        {
            ComponentParameter component;
            if (IsPcbSource(componentViewModel.Component.SourceType))
            {
                component = componentViewModel.ComponentParameters.FirstOrDefault(x => x.Name.Equals("Name"));
            }
            else
            {
                component = componentViewModel.ComponentParameters.FirstOrDefault(x => x.Name.Equals("Footprint"));
                // ComponentParameter is compared with its default value, so it is treated as a
                // value type here; an absent "Footprint" parameter gives the default instead of
                // null.
                if (component.Equals(default(ComponentParameter)))
                {
                    // When no "Footprint" parameter exists, an id starting with "FootprintName" or
                    // a name starting with the DBLib field name is accepted instead, and the first
                    // such match wins.
                    component = componentViewModel.ComponentParameters.FirstOrDefault(x =>
                        x.Id.StartsWith("FootprintName") || x.Name.StartsWith(DbLibFootprintField));
                }
            }

            // A parameter that is missing for the source type never reaches the caller; the caller
            // always gets either a found parameter or the default one below.
            if (!component.Equals(default(ComponentParameter)))
            {
                return component;
            }

            return CreateDefaultFootprintParameter();
        }

        /// <summary>
        /// Gets the value indicating whether the specified search source type supports the footprint selection.
        /// </summary>
        /// <param name="type">The search source type.</param>
        /// <returns>True if the specified search source type supports the footprint selection; otherwise false.</returns>
        public static bool IsPcbSource(SearchSourceType type)
        {
            // Only LocalPcb counts as a PCB source, and for it the footprint is read from the
            // "Name" parameter.
            return type == SearchSourceType.LocalPcb;
        }

        /// <summary>
        /// Gets the name of the parameter that contains the footprint data.
        /// </summary>
        public static string GetDefaultFootprintParameterName()
        {
            return "FootprintName1";
        }

        /// <summary>
        /// Gets the unmanaged footprint parameter name.
        /// </summary>
        /// <returns>The unmanaged footprint parameter name.</returns>
        public static string GetUnmanagedFootprintParameterName()
        {
            return "Footprint";
        }

        /// <summary>
        /// Gets the footprint parameter name.
        /// </summary>
        /// <returns>The footprint parameter name.</returns>
        public static string GetDbLibFootprintParameterName() => DbLibFootprintField;


        /// <summary>
        /// Gets the footprint parameter name.
        /// </summary>
        /// <returns>The footprint parameter name.</returns>
        public static string GetPcbFootprintParameterName()
        {
            return "Name";
        }

        /// <summary>
        /// Gets the name of the group that contains the footprint data.
        /// </summary>
        public static string GetDefaultFootprintGroupId()
        {
            return ParameterUtils.EncodeVaultParamName("FootprintName1", "");
        }

        /// <summary>
        /// Gets the name of the group that contains the unmanaged footprint data.
        /// </summary>
        public static string GetUnmanagedFootprintGroupId()
        {
            return ParameterUtils.EncodeVaultParamName("Footprint", "");
        }

        /// <summary>
        /// Gets the name of the group that contains the DBLib footprint data.
        /// </summary>
        public static string GetDbLibFootprintGroupId()
        {
            return ParameterUtils.EncodeVaultParamName(DbLibFootprintField, "");
        }

        /// <summary>
        /// Gets the name of the group that contains the PCB footprint data.
        /// </summary>
        public static string GetPcbFootprintGroupId()
        {
            return ParameterUtils.EncodeVaultParamName("Name", "");
        }

        /// <summary>
        /// The fallback parameter is named "Footprint" but carries the managed group id built from
        /// "FootprintName1", and it has an empty value and no unit.
        /// </summary>
        private static ComponentParameter CreateDefaultFootprintParameter()
        {
            string footprintParameterGroupId = GetDefaultFootprintGroupId();

            return new ComponentParameter("Footprint", footprintParameterGroupId, string.Empty,
                unit: null);
        }

        /// <summary>
        /// Maps each source type to the group id and parameter name that hold its footprint. Both
        /// values in a pair are always built from the same name, so the two stay in step.
        /// </summary>
        public static (string GroupId, string ParameterName) GetFootprintGroupData(SearchSourceType sourceType)
        {
            string groupId;
            string parameterName;
            switch (sourceType)
            {
                case SearchSourceType.MelnotroLive:
                case SearchSourceType.Supply:
                    groupId = GetDefaultFootprintGroupId();
                    parameterName = GetDefaultFootprintParameterName();
                    break;
                case SearchSourceType.OracleDb:
                case SearchSourceType.MicrosoftSqlServer:
                case SearchSourceType.PostgresSqlDb:
                    groupId = GetUnmanagedFootprintGroupId();
                    parameterName = GetUnmanagedFootprintParameterName();
                    break;
                case SearchSourceType.ExternalDbLib:
                    groupId = GetDbLibFootprintGroupId();
                    parameterName = GetDbLibFootprintParameterName();
                    break;
                case SearchSourceType.LocalPcb:
                    groupId = GetPcbFootprintGroupId();
                    parameterName = GetPcbFootprintParameterName();
                    break;
                // A similar-search source wraps another source, so callers must pass that origin
                // type (OriginSourceType) instead of SimilarSearch.
                case SearchSourceType.SimilarSearch:
                    throw new NotSupportedException("SearchSourceType.SimilarSearch is not supported under similar search.");
                // A new SearchSourceType has to be added here, or this method throws for it.
                default:
                    throw new ArgumentOutOfRangeException(nameof(sourceType), sourceType, null);
            }

            return (groupId, parameterName);
        }
    }
}
