/*
 * Builds and serves a shared cache of generic component templates and per-category filters for the
 * current server search source. When the source changes, OnSearchSourceUpdated creates a new vault
 * client and marks the cache available or not. If the source is online, it also starts LoadAsync
 * without awaiting it. LoadAsync runs the template and filter loads in parallel, each writing its
 * own field, then hands both results to the cache or reports the exception.
 * GetAllGenericComponentTemplatesAsync awaits that same task before reading the templates field,
 * so callers only see results once a load has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Data.Dimensional;
using Melnotro.Edp.ComponentSearch.Interfaces.Generics;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.Interfaces.Utils;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Services;
using Melnotro.Edp.Search.Common.AFS;
using Melnotro.Edp.Search.Common.AFS.ComponentTemplates;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.GenericComponents.Contracts;
using Melnotro.GenericComponents.Contracts.Filters;
using FilterValue = Melnotro.GenericComponents.Contracts.FilterValue;
using Melnotro.Sdk.DxpAppServer;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Generics
{
    internal class GenericComponentsInternalService : IGenericComponentsInternalService
    {
        private readonly GenericComponentsCache cache;
        private readonly IAfsComponentService componentService;

        private IServerSearchSource serverSearchSource;
        private VaultClient vaultClient;
        /// <summary>
        /// Null until an online search source has been set; each online update replaces it, while
        /// an offline update leaves the previous task in place.
        /// </summary>
        private Task loadingTask;

        private IReadOnlyDictionary<string, IReadOnlyCollection<Filter>> filtersCache;
        private IReadOnlyCollection<IGenericComponentTemplateInfo> templatesCache;

        public GenericComponentsInternalService(IGenericComponentsCache cache, IAfsComponentService componentService)
        {
            // The cache is stored as the concrete type, so passing any other
            // IGenericComponentsCache implementation throws InvalidCastException here.
            this.cache = (GenericComponentsCache) cache;
            this.componentService = componentService;
        }

        public void OnSearchSourceUpdated(IServerSearchSource newServerSearchSource)
        {
            serverSearchSource = newServerSearchSource;
            // Every update builds a client bound to the new server URL and session, so later loads
            // use the new connection.
            vaultClient = new VaultClient(serverSearchSource.ConnectionInfo.ServerUrl);
            vaultClient.SessionID = serverSearchSource.ConnectionInfo.GetSessionId();

            var available = !serverSearchSource.IsOffline;
            cache.SetAvailable(available);

            if (available)
            {
                // The task is kept in the field so template requests can await it, while this
                // method returns without waiting.
                loadingTask = LoadAsync();
                loadingTask.FireAndForget();
            }
        }

        public Task<IReadOnlyCollection<IGenericComponentTemplateInfo>> GetAllGenericComponentTemplatesAsync()
        {
            // Before any online load has started there is nothing to await, so an empty array is
            // returned at once.
            if (loadingTask == null)
                return Task.FromResult((IReadOnlyCollection<IGenericComponentTemplateInfo>) new IGenericComponentTemplateInfo[0]);

            return LoadThenReturn();

            async Task<IReadOnlyCollection<IGenericComponentTemplateInfo>> LoadThenReturn()
            {
                // LoadAsync catches its own exceptions, so this await does not throw, and the
                // field holds whatever LoadTemplatesAsync last assigned.
                await loadingTask.ConfigureAwait(false);
                return templatesCache;
            }
        }

        /// <summary>
        /// Each field filter group becomes one contract Filter, and the dictionary keys are
        /// dropped.
        /// </summary>
        private static IReadOnlyCollection<Filter> ConvertFilters(SearchSourceFilters filters) =>
            filters.FieldFilters.Values
                .Select(ConvertFilter)
                .ToList();

        private static Filter ConvertFilter(FilterGroup filter)
        {
            var unitId = filter.ValueDescriptor.Unit?.Id;
            var values = filter.Values
                .OfType<ParameterFilterValue>()
                .Select(fv => new FilterValue(fv.Value, fv.NormalizedValue, GetDimValue(fv.Value)))
                .ToList();
            // Range groups become numeric range filters, and every other group becomes a string
            // list.
            var filterType = filter.IsRange ? FilterType.NumberRange : FilterType.StringList;

            return new Filter(filter.Name, filterType, values);

            string GetDimValue(string value)
            {
                // Values without a unit, or that double.TryParse cannot read with the current
                // culture, get an empty display string.
                if (unitId == null || !double.TryParse(value, out var normValue))
                    return string.Empty;

                var dimValue = new DimValue(normValue, unitId.Value);
                // Durations are shown in the standard unit. Other dimensions get a unit chosen
                // automatically within the value's own unit system, written in invariant format.
                return unitId.Value.Dimension == Dimension.Duration
                    ? dimValue.ToStandardUnit().ToString()
                    : dimValue.AutoSelectUnit(dimValue.DimUnit.System)
                        .ToInvariantAsIsString();
            }
        }

        /// <summary>
        /// A template qualifies only when at least one model link has the first data type id and a
        /// non-empty default value.
        /// </summary>
        private static bool IsGenericComponentTemplate(ComponentTemplate template) =>
            template.ModelLinks != null
            && template.ModelLinks.Any(ml => 
                ml.DataType == "CB22DA24-E317-11DF-B822-12313F0024A2"
                && !string.IsNullOrEmpty(ml.DefaultValue));

        private static IGenericComponentTemplateInfo Convert(ComponentTemplate source)
        {
            var revisionGuid = source.RevisionGUID;
            var vaultGuid = source.VaultGUID;
            // First cannot fail here, because Convert only receives templates that passed
            // IsGenericComponentTemplate.
            var modelText = source.ModelLinks.First(ml =>
                    ml.DataType == "CB22DA24-E317-11DF-B822-12313F0024A2")
                .DefaultValue;
            // The second data type id is optional, and modelGuid is null when no link has it.
            var modelGuid = source.ModelLinks.FirstOrDefault(ml =>
                    ml.DataType == "CB09A478-E317-11DF-B822-12313F0024A2")
                ?.DefaultValue;
            // ToDictionary throws ArgumentException on duplicate parameter names; a missing
            // default value becomes an empty string.
            var parameters = source.Parameters
                .ToDictionary(p => p.Name, p => p.DefaultValue?.ParameterValue ?? string.Empty);

            // The component type name is added as a parameter and overwrites any parameter already
            // named Component Type.
            if (!string.IsNullOrEmpty(source.ComponentTypeName))
                parameters["Component Type"] = source.ComponentTypeName;

            return new GenericComponentTemplateInfo(vaultGuid, revisionGuid, source.ComponentTypeGuid,
                source.ComponentTypeName,
                source.Name, modelText, modelGuid, parameters);
        }

        private async Task LoadAsync()
        {
            try
            {
                // FinishLoading runs only after both loads finish. If either load fails, its
                // exception goes to ErrorLoading instead and neither result is published.
                cache.StartLoading();
                await Task.WhenAll(LoadTemplatesAsync(), LoadFiltersAsync())
                    .ConfigureAwait(false);
                cache.FinishLoading(templatesCache, filtersCache);
            }
            catch (Exception e)
            {
                cache.ErrorLoading(e);
            }
        }

        private async Task LoadTemplatesAsync()
        {
            var templateDescriptors = await componentService.SearchComponentTemplateGuidsAsync(vaultClient)
                .ConfigureAwait(false);
            var templates = await componentService.DownloadComponentTemplatesAsync(vaultClient, templateDescriptors)
                .ConfigureAwait(false);

            // Only generic templates are converted; the rest of the downloaded set is discarded.
            templatesCache = templates
                .Where(IsGenericComponentTemplate)
                .Select(Convert)
                .ToList();
        }

        private async Task LoadFiltersAsync()
        {
            var categories = await serverSearchSource.GetCategoriesAsync().ConfigureAwait(false);
            var result = new Dictionary<string, IReadOnlyCollection<Filter>>();

            var getFiltersForCategories = categories
                .Select(GetFiltersForCategory)
                .ToList();
            // An extra request with no category is added. GetFiltersForCategory turns it into an
            // empty category list stored under the empty-string key.
            getFiltersForCategories.Add(GetFiltersForCategory(null));

            var filters = await Task.WhenAll(getFiltersForCategories).ConfigureAwait(false);
            foreach (var filter in filters)
            {
                // Categories with no filters are omitted, and a repeated category name overwrites
                // the earlier entry instead of throwing.
                if (filter.Value.Any())
                    result[filter.Key] = filter.Value;
            }

            filtersCache = result;
        }

        private async Task<KeyValuePair<string, IReadOnlyCollection<Filter>>> GetFiltersForCategory(
            CategoryValue categoryValue)
        {
            // A category that is not a ParameterFilterValue also maps to the empty-string key, the
            // same key used by the no-category request.
            var categoryName = (categoryValue as ParameterFilterValue)?.Value ?? string.Empty;
            var productTypeCategory = categoryValue != null
                ? new[] {categoryValue}
                : new CategoryValue[0];

            // A source that is not a filter provider returns an empty filter set for the category,
            // which is then left out of the map.
            if (!(serverSearchSource is IFiltersProvider filtersProvider))
                return new KeyValuePair<string, IReadOnlyCollection<Filter>>(categoryName, new Filter[0]);

            var fieldFilters = await filtersProvider
                .GetAvailableFiltersByCategoriesAsync(productTypeCategory, true)
                .ConfigureAwait(false);

            return new KeyValuePair<string, IReadOnlyCollection<Filter>>(categoryName,
                ConvertFilters(fieldFilters));
        }
    }
}
