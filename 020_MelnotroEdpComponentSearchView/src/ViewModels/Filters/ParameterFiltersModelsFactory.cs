/*
 * Caches one component-search filter view model per key string, each created on first request with
 * fresh request parameters. The same key returns the same instance until DisposeFiltersView
 * removes it, and the next request after that builds a new one.
 */
using System.Collections.Generic;
using Melnotro.Edp.ComponentSearch.Interfaces;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.Filters
{
    public static class ParameterFiltersModelsFactory
    {
        private static readonly Dictionary<string, ComponentSearchParameterFiltersViewModel> existingViewModels = new Dictionary<string, ComponentSearchParameterFiltersViewModel>();

        public static ComponentSearchParameterFiltersViewModel GetFiltersViewModel(string baseModelGuid)
        {
            if (!existingViewModels.ContainsKey(baseModelGuid))
            {
                existingViewModels[baseModelGuid] = new ComponentSearchParameterFiltersViewModel(new SearchRequestParameters());
            }
            return existingViewModels[baseModelGuid];
        }

        public static void DisposeFiltersView(string baseModelGuid)
        {
            // Removing a key that is not in the cache does nothing.
            existingViewModels.Remove(baseModelGuid);
        }
    }
}
