/*
 * Maps search source types for the view: only ServerManaged counts as managed, managed types
 * become Folder categories, and every other type becomes UnmanagedRoot.
 */
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;

namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    public static class SearchSourceTypeExtensions
    {
        public static bool IsManaged(this SearchSourceType type)
        {
            return type == SearchSourceType.ServerManaged;
        }

        public static CategoryType ToCategoryType(this SearchSourceType type)
        {
            return type.IsManaged() ? CategoryType.Folder : CategoryType.UnmanagedRoot;
        }
    }
}
