/*
 * Builds SearchRequest objects from a search context, the categories panel and stored request
 * parameters. Create measures a page size from the context unless one is given. It then combines
 * the keyword, the sort descriptions, the show-filters and find-similar flags and the filter set.
 * Parameter filters merge visible and hidden groups by Id. Category filters come either from the
 * panel's selection or from the root category of a similar-search source.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.ViewModels;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
  internal class SearchRequestFactory
  {
    private readonly SearchContextViewModel contextSearchViewModel;
    private readonly CategoriesPanelViewModel categoriesPanel;
    private readonly SearchRequestParameters searchRequestParameters;

    public SearchRequestFactory(SearchContextViewModel contextSearchViewModel, CategoriesPanelViewModel categoriesPanel, SearchRequestParameters searchRequestParameters)
    {
      this.contextSearchViewModel = contextSearchViewModel;
      this.categoriesPanel = categoriesPanel;
      this.searchRequestParameters = searchRequestParameters;
    }

    private FiltersToApply GetFiltersToApply()
    {
      var parameterFilters = GetParameterFilters();
      var categoryFilters = GetCategoryFilters();

      return new FiltersToApply(parameterFilters, categoryFilters, contextSearchViewModel.IsOnlyLatest);
    }

    private List<FilterGroup> GetParameterFilters()
    {
      // Groups are copied so the request doesn't share filter objects with the stored parameters;
      // ToDictionary throws if two groups in one list have the same Id.
      var hiddenParameterFilters = searchRequestParameters.HiddenParameterFilters.Select(x => x.Copy()).ToDictionary(x => x.Id);
      var parameterFilters = searchRequestParameters.ParameterFilters.Select(x => x.Copy()).ToDictionary(x => x.Id);

      var result = new List<FilterGroup>();
      // A hidden group is added only when no visible group has its Id, so visible groups win.
      // Example: hidden {A, B} and visible {B, C} give A, then the visible B and C.
      foreach (var parameterFilter in hiddenParameterFilters)
      {
        if (!parameterFilters.ContainsKey(parameterFilter.Key))
        {
          result.Add(parameterFilter.Value);
        }
      }

      result.AddRange(parameterFilters.Values);

      return result;
    }

    private List<CategoryValue> GetCategoryFilters()
    {
      var similarSearchSource = contextSearchViewModel.SearchSource as ISimilarSearchSource;
      // A similar-search source ignores the panel selection and searches only its own root
      // category.
      return similarSearchSource == null ? categoriesPanel.GetSelectedRecursively() : new List<CategoryValue>{similarSearchSource.RootCategory};
    }

    internal SearchRequest Create()
    {
      var pageSize = contextSearchViewModel.MeasurePageSize();
      return Create(pageSize);
    }

    internal SearchRequest Create(int pageSize)
    {
      var filters = GetFiltersToApply();
      var keyword = searchRequestParameters.Keyword;
      var sortDescriptions = searchRequestParameters.SortDescriptions;
      var showFilters = contextSearchViewModel.ShowFilters;
      // Counts of collection filters are requested only in find-similar mode.
      var needCountCollectionsFilters = contextSearchViewModel.IsFindSimilarSearchMode;
      // The final flag is always false for requests built here.
      return new SearchRequest(keyword, pageSize, filters, showFilters, sortDescriptions, needCountCollectionsFilters, false);
    }
  }
}
