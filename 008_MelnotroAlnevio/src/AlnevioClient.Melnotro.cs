using System;
using System.Collections.Generic;
using Melnotro.Alnevio.Dto;
using Newtonsoft.Json;

namespace Melnotro.Alnevio
{
    /// <summary>
    /// The calls of the Melnotro part sources (search by name and features, lookups, alternatives,
    /// suggestions, categories).
    /// </summary>
    public partial class AlnevioClient
    {
        private static readonly TimeSpan ResponseCacheTime = TimeSpan.FromMinutes(10);

        public List<MelnotroManufacturerComponent> GetComponentsById(RequestComponentsByIdForMelnotro request)
        {
            return GetManufacturerComponentsByIdForMelnotroRequest(request) ?? new List<MelnotroManufacturerComponent>();
        }

        public List<List<MelnotroManufacturerComponent>> GetComponents(RequestMultipleManufacturerComponentsByPartNumberForMelnotro request, bool useCache)
        {
            return ExecuteCachedRequest(GetMultipleManufacturerComponentsByPartNumberForMelnotro, request, useCache);
        }

        public ResponseManufacturerComponentsForMelnotroEx SearchComponents(RequestComponentsForMelnotroByName request)
        {
            return ExecuteRequest<ResponseManufacturerComponentsForMelnotroEx>(request);
        }

        public ResponseManufacturerComponentsByFacetedSearchForMelnotroEx SearchByFeatures(RequestComponentsByFeaturesForMelnotro request)
        {
            return ExecuteRequest<ResponseManufacturerComponentsByFacetedSearchForMelnotroEx>(request);
        }

        public List<AlternativeManufacturerComponent> GetAlternatives(ManufacturerComponentByIdWithLimit request, bool useCache)
        {
            return ExecuteCachedRequest(ExecuteRequest<List<AlternativeManufacturerComponent>>, request, useCache);
        }

        public List<PartNumberSuggestion> GetPartNumberSuggestions(Request request)
        {
            return ExecuteRequest<List<PartNumberSuggestion>>(request);
        }

        public List<ComponentsCategory> GetComponentsCategories(RequestComponentsCategories request)
        {
            return ExecuteRequest<List<ComponentsCategory>>(request);
        }

        public List<ComponentManufactureSupplierPair> RequestComponentsBySupplierPartNumberWithWeighting(RequestComponentsWithWeighting request)
        {
            return ExecuteRequest<List<ComponentManufactureSupplierPair>>(request);
        }

        /// <summary>
        /// With useCache, an answer to the same request of the same user is taken from the cache for
        /// ten minutes.
        /// </summary>
        private TResult ExecuteCachedRequest<TRequest, TResult>(Func<TRequest, TResult> execute, TRequest request, bool useCache)
            where TResult : class
        {
            if (!useCache)
            {
                return execute(request);
            }

            var key = $"AlnevioResponse_{credentials.UserName}_{typeof(TRequest).FullName}_{JsonConvert.SerializeObject(request)}";
            if (cache.Get(key) is TResult cached)
            {
                return cached;
            }

            var result = execute(request);
            if (result != null)
            {
                cache.Set(key, result, DateTimeOffset.Now.Add(ResponseCacheTime));
            }
            return result;
        }
    }
}
