/*
 * Builds a string key that identifies a component within its search source, and reports whether a
 * source defines key fields. Server sources, and any source that is not a local library, use the
 * component's Guid. A DbLibrary local source joins the displayed values of its key fields in
 * order. Other local library sources use the first key field's value, or "Design Item ID" when
 * there are no key fields. A parameter that is not displayed counts as null.
 */
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.Search.Common.View.ViewModels;
using System.Linq;

namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    public static class ComponentKeyBuilder
    {
        /// <summary>
        /// Appended after every key field value, including the last one, so a DbLibrary key always
        /// ends with this delimiter.
        /// </summary>
        const string DbFieldsDelimiter= "//";
        public static string BuildComponentUniqueKey(
            this IComponentInfo component, ISearchSource searchSource)
        {
            if (searchSource.Type == SearchSourceType.Server)
                return component.Guid;
            else if (searchSource is ILocalLibrarySearchSource localLibrarySource)
            {
                string key = string.Empty;
                // Example with key fields A and B whose values are "X" and "Y": the DbLibrary
                // branch gives "X//Y//". A missing field adds only "//" because concatenating null
                // adds nothing. Other local sources return the single field value, which may be
                // null.
                if (searchSource.Type == SearchSourceType.DbLibrary)
                {
                    localLibrarySource.KeyFields.ForEach(f => key += component.GetParameterValue(f) + DbFieldsDelimiter);
                }
                else return component.GetParameterValue(localLibrarySource.KeyFields.Any() ? localLibrarySource.KeyFields.First() : "Design Item ID");
                return key;
            }
            else
                return component.Guid;
        }

        /// <summary>
        /// Only local library sources can have key fields, so every other source type gives false.
        /// </summary>
        public static bool HasLocalLibraryKeyFields(ISearchSource searchSource)
        {
            if(searchSource is ILocalLibrarySearchSource localLibrarySource)
                return localLibrarySource.KeyFields.Any();
            else
                return false;
        }

        /// <summary>
        /// Checks the key before indexing, so a missing parameter returns null instead of throwing
        /// KeyNotFoundException.
        /// </summary>
        private static string GetParameterValue(this IComponentInfo component, string parameterName)
        {
            if (component.DisplayedParametersValuesByName.ContainsKey(parameterName))
                return component.DisplayedParametersValuesByName[parameterName];
            else
                return null;
        }
    }
}
