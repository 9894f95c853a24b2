/*
 * Exposes component filters and their load status from a cache passed to the constructor,
 * forwarding each status property straight to it. GetFilters looks up the filters for one
 * component type and falls back to a shared empty collection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.GenericComponents.Contracts;
using Melnotro.GenericComponents.Contracts.Filters;
using Melnotro.Edp.ComponentSearch.Interfaces.Generics;

namespace Melnotro.Edp.ComponentSearch.Plugin.Generics
{
    internal class GenericComponentsService : IGenericComponentsService
    {
        private static readonly IReadOnlyCollection<Filter> EmptyFilters = new Filter[0];
        /// <summary>
        /// This field is static, so every instance reads the cache passed to the most recently run
        /// constructor.
        /// </summary>
        private static IGenericComponentsCache cache;

        public GenericComponentsService(IGenericComponentsCache cache)
        {
            GenericComponentsService.cache = cache;
        }

        public bool IsAvailable
        {
            get
            {
                return cache.IsAvailable;
            }
        }

        public bool IsFiltersLoading
        {
            get
            {
                return cache.IsLoading;
            }
        }

        public Task FiltersLoadingTask
        {
            get
            {
                return cache.LoadingTask;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return cache.ErrorMessage;
            }
        }

        public IReadOnlyCollection<Filter> GetFilters(string componentType)
        {
            // A null type is looked up under the empty-string key, so the lookup never receives a
            // null key.
            componentType = componentType ?? string.Empty;
            var filters = cache.Filters;
            // When the cache holds no filter map, or no entry for the type, callers get the shared
            // empty array, never null.
            if (filters == null)
            {
                return EmptyFilters;
            }

            IReadOnlyCollection<Filter> result;
            if (!filters.TryGetValue(componentType, out result))
            {
                return EmptyFilters;
            }

            return result;
        }
    }
}
