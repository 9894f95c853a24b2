/*
 * Builds the filter view models for a find-similar search from one component. Name, Description
 * and Footprint become text filters, the lifecycle value a state filter, the category a category
 * filter, and the remaining parameters technical filters. Technical parameters are matched to
 * facet groups by id for managed components and otherwise by name, then get a search accuracy from
 * saved settings or from rules on range support, management and facet match. The text and state
 * factories return null when the component lacks the parameter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.Search.Common.View.ViewModels;
using JetBrains.Annotations;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents
{
    public static class FilterViewModelFactory
    {
        public static TextFilterViewModel CreateDescriptionFilter([NotNull] ComponentViewModel componentViewModel)
        {
            // The plain name is the lookup key in Parameters, while the filter id is its encoded
            // form; the name also serves as display name and hrid, and no value list is passed.
            const string paramName = "Description";
            if (!componentViewModel.Parameters.TryGetValue(paramName, out var paramValue))
            {
                return null;
            }
            return new TextFilterViewModel(paramName.EncodeVaultParamName(), paramName, paramName, paramValue, null);
        }

        [NotNull, ItemCanBeNull]
        public static async Task<TextFilterViewModel> CreateFootprintFilterAsync([NotNull] ComponentViewModel componentViewModel)
        {
            var footprintParameter = FootprintHelper.GetFootprintParameter(componentViewModel);
            // A parameter equal to the default value means the component has no footprint, so no
            // filter is made.
            if (footprintParameter.Equals(default(ComponentParameter)))
            {
                return null;
            }

            // Previews are refreshed before IsLoaded is read; if footprint previews are not
            // loaded, the names come from the component's models fetched asynchronously, otherwise
            // from the loaded previews.
            componentViewModel.ComponentDetailsViewModel.UpdateModelPreviews();
            List<string> footprintFilterValues;
            if (!componentViewModel.PreviewSource.Footprints.IsLoaded)
            {
                var models = await componentViewModel.Component.GetModelsAsync();
                footprintFilterValues = models.Footprints.Select(x => x.Name).ToList();
            }
            else
            {
                footprintFilterValues = componentViewModel.PreviewSource.Footprints.Footprints.Select(x => x.Name).ToList();
            }
            
            var id = footprintParameter.Id;
            var name = footprintParameter.Name;
            var value = footprintParameter.Value;
            var filterHrid = "Footprint";
            // The footprint names become the filter's value list, while id, name and current value
            // come from the footprint parameter and the hrid is fixed.
            return new TextFilterViewModel(id, name, filterHrid, value, footprintFilterValues);
        }

        public static TextFilterViewModel CreateNameFilter([NotNull] ComponentViewModel componentViewModel)
        {
            const string paramName = "Name";
            if (!componentViewModel.Parameters.TryGetValue(paramName, out var paramValue))
            {
                return null;
            }
            return new TextFilterViewModel(paramName.EncodeVaultParamName(), paramName, paramName, paramValue, null);
        }

        [NotNull]
        public static ParameterFilterViewModel CreateParameterFilter([NotNull] ComponentParameter parameter, [NotNull] FilterGroup filterGroup,
            bool hasFacetGroup)
        {
            var value = parameter.Value;
            return new ParameterFilterViewModel(parameter.Name, value, filterGroup, hasFacetGroup);
        }

        [CanBeNull]
        public static ParameterFilterViewModel CreateRevisionStateFilter(Dictionary<string, FilterGroup> filterGroupsById,  
            [NotNull] ComponentViewModel componentViewModel)
        {
            // The parameter is looked up by the lifecycle display name, but the filter id is the
            // encoded raw key.
            var name = ParameterUtils.GetDisplayName("LifeCycle");
            if (!componentViewModel.Parameters.TryGetValue(name, out var value))
            {
                return null;
            }

            var id = "LifeCycle".EncodeVaultParamName();
            // With a matching facet group the state filter uses it; otherwise a one-value group
            // holding just the current state is built and the filter is marked as having no facet
            // group.
            return filterGroupsById.TryGetValue(id, out var filterGroup) 
                ? new ParameterFilterViewModel("State", value, filterGroup, true) 
                : new ParameterFilterViewModel("State", value,
                    new FilterGroup(id, name, name, false, new[] { new ParameterFilterValue(value, value) },
                        ValueDescriptor.Default), false);
        }

        public static List<ParameterFilterViewModel> CreateTechnicalFilters(Dictionary<string, FilterGroup> facetGroupsById, [NotNull] ComponentViewModel componentViewModel)
        {
            var res = new List<ParameterFilterViewModel>();

            // Excluded names are skipped ignoring case, and the result keeps the order of
            // ComponentParameters.
            foreach (var componentParameter in componentViewModel.ComponentParameters.Where(param => !ExcludedParameterNames.Contains(param.Name)))
            {
                var filter = CreateFilterViewModel(componentParameter, componentViewModel, facetGroupsById);
                SetupParameterFilter(filter, componentViewModel);
                res.Add(filter);
            }

            return res;
        }

        [NotNull]
        private static ParameterFilterViewModel CreateFilterViewModel([NotNull] ComponentParameter parameter, [NotNull] ComponentViewModel component,
            [NotNull] Dictionary<string, FilterGroup> facetGroupsById)
        {            
            // Managed components try an id match first; unmanaged ones, or managed ones without an
            // id match, take the first group whose hrid equals the parameter name ignoring case.
            if (!component.IsManaged || !facetGroupsById.TryGetValue(parameter.Id, out var facetGroup))
            {
                facetGroup = facetGroupsById.Values.FirstOrDefault(x => x.Hrid != null && x.Hrid.Equals(parameter.Name, System.StringComparison.InvariantCultureIgnoreCase));
            }
            // With no matching group the filter gets a standalone single-value group and no facet
            // flag.
            return facetGroup.Equals(default(FilterGroup))
                ? CreateParameterFilter(parameter)
                : CreateParameterFilter(parameter, facetGroup, true);
        }

        private static void SetupParameterFilter(ParameterFilterViewModel filter, ComponentViewModel componentViewModel)
        {
            // A saved accuracy for this parameter name and category wins over every default below.
            var accuracy = FindSimilarSettings.GetParameterSearchAccuracy(filter.Name, componentViewModel.CategoryId);
            if (accuracy != null)
            {
                filter.SearchAccuracy = (SearchAccuracy)accuracy;
                return;
            }

            // default filter options:
            if (filter.IsRangeSupported)
            {
                // A range-capable filter searches Similar; otherwise managed components start at
                // Any, unmanaged ones with a facet group at Same and the rest at Any. For example,
                // an unmanaged component's non-range parameter matched to a facet group starts at
                // Same.
                filter.SearchAccuracy = SearchAccuracy.Similar;
            }
            else if (componentViewModel.IsManaged)
            {
                filter.SearchAccuracy = SearchAccuracy.Any;
            }
            else if (filter.HasFacetGroup)
            {
                filter.SearchAccuracy =
                    SearchAccuracy
                        .Same;
            }
            else
            {
                filter.SearchAccuracy = SearchAccuracy.Any;
            }
        }

        private static ParameterFilterViewModel CreateParameterFilter(ComponentParameter parameter)
        {
            // An empty parameter id falls back to the name, which then serves as group id and as
            // the single value's first field; name and hrid are both the parameter name.
            var filterId = string.IsNullOrEmpty(parameter.Id) ? parameter.Name : parameter.Id;
            var parameterValue = new ParameterFilterValue(filterId, parameter.Value, EqualityCondition.Exact);
            var availableFilterGroup = new FilterGroup(filterId, parameter.Name, parameter.Name, false, new[] { parameterValue },
                ValueDescriptor.Default);
            return CreateParameterFilter(parameter, availableFilterGroup, false);
        }

        [NotNull]
        public static CategoryFilterViewModel CreateCategoryFilter([NotNull] ComponentViewModel componentViewModel, [NotNull] SearchSourcesViewModel searchSourcesViewModel)
        {
            // Only a managed component with no category id is treated as uncategorized.
            var shouldBeUncategorized = string.IsNullOrEmpty(componentViewModel.CategoryId) && componentViewModel.IsManaged;
            // The category tree is flattened so an id match can be found at any depth, compared as
            // strings ignoring case.
            var allCategories = searchSourcesViewModel.CategoriesPanel.CategoriesCollection.RootScopeCategories
                                                      .GetFlatListFromTree(x => x.SubCategories).ToList();
            var category = string.IsNullOrEmpty(componentViewModel.CategoryId)
                ? null
                : allCategories.FirstOrDefault(x => string.Equals(x.Id.ToString(), componentViewModel.CategoryId, System.StringComparison.InvariantCultureIgnoreCase));
            // Root categories other than the one named SimilarComponentsSearchSource.DefaultName
            // form the scope the filter offers.
            var nonManagedCategories
                = searchSourcesViewModel.CategoriesPanel.CategoriesCollection.RootScopeCategories
                                        .Where(x => x.DisplayValue != SimilarComponentsSearchSource.DefaultName).ToList();
            // Without an id match, uncategorized managed components take the Uncategorized
            // category, other managed ones the all-categories entry, and unmanaged ones the root
            // category whose id equals their SourceGuid; any of these can still give null.
            if(category == null)
            {
                if (shouldBeUncategorized)
                {
                    category = allCategories.FirstOrDefault(x => x.Id.Equals(CategoryValue.Uncategorized.Id));
                }
                else if (componentViewModel.IsManaged)
                {
                    category = allCategories.FirstOrDefault(x => x.IsAllCategory);
                }
                else
                {
                    category = nonManagedCategories.FirstOrDefault(x => x.Id.ToString() == componentViewModel.SourceGuid);
                }
            }
            return new CategoryFilterViewModel(category, nonManagedCategories);
        }

        /// <summary>
        /// Display names skipped by CreateTechnicalFilters, compared ignoring case; Description and
        /// LifeCycle have their own factories above.
        /// </summary>
        private static readonly HashSet<string> ExcludedParameterNames = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
            {
                ParameterUtils.GetDisplayName("ComponentType"),
                ParameterUtils.GetDisplayName("LifeCycle"),
                ParameterUtils.GetDisplayName("Comment"),
                ParameterUtils.GetDisplayName("Description"),
            };
    }
}
