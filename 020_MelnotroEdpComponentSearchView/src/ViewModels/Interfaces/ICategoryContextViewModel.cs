/*
 * Contract for the view model of one category context. It exposes the category, its parameter
 * filters, request parameters and search source, along with managed and online flags. Its
 * operations load and apply filter settings, fetch filters asynchronously, refresh the context,
 * save grid settings and update result counts.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.View.ViewModels.Filters;
using Melnotro.Edp.ComponentSearch.View.Utils;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.ViewModels;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.Interfaces
{
    public interface ICategoryContextViewModel
    {
        CategoryViewModel CategoryViewModel { get; }

        bool IsManaged { get; }

        bool IsOnline { get; }

        ComponentSearchParameterFiltersViewModel ParameterFilters { get; }

        SearchContextViewModel SearchContextViewModel { get; }

        SearchRequestParameters SearchRequestParameters { get; }

        ISearchSource SearchSource { get; }

        /// <summary>
        /// Has a counterpart, UnfreezeContextUpdate, further down this contract.
        /// </summary>
        void FreezeContextUpdate();

        /// <summary>
        /// Returns current search source key.
        /// </summary>
        string GetCurrentSearchSourceKey();

        void LoadAndApplyFilterSettings();

        Task<SearchSourceFilters> GetFiltersAsync();

        void LoadFilterSettings();

        void RaiseActiveDocumentTypeChanged();

        Task RefreshContext();

        /// <summary>
        /// Passing true forces column settings to be inherited; the default is false.
        /// </summary>
        void SaveGridAreaSettingsForCurrentContext(bool forceInheritColumnSettings = false);

        void UnfreezeContextUpdate();

        /// <summary>
        /// Takes the category values from which result counts are updated.
        /// </summary>
        void UpdateResultCount(IEnumerable<CategoryValue> categories);

        void UpdateResultsCountWithSubcategoriesRecursive();
    }
}
